/*
 * Spawns and tracks shield-hit markers for one shield visual. Awake gives this manager's
 * SpriteMask a sorting range taken from a static counter that increments each time a manager
 * wakes. damageShieldFromPosition instantiates a marker as a child, passes it this manager and the
 * mask's front order, and records it. damageShieldFromAngle turns an angle into a direction and
 * reuses that path. Markers remove themselves from the list when they are destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShieldGeneratorShield_Visual_DamageEffectFromPosition_Manager : MonoBehaviour
{
    [SerializeField] ShieldGeneratorShield_Visual_DamageEffectFromPosition_Circle prefab_damageCircle;

    [SerializeField]
    ShieldGeneratorShield_ShieldVisual shieldGeneratorShield_ShieldVisual;


    [SerializeField] SpriteMask spriteMask;


    List<ShieldGeneratorShield_Visual_DamageEffectFromPosition_Circle> list_prefab_damageCircle;

    /// <summary>
    /// Shared by every manager and never reset in this code, so each shield wakes with the next
    /// value.
    /// </summary>
    private static int STATIC_MASK_LAYER_COUNTER = 20;

    void Awake()
    {
        list_prefab_damageCircle = new List<ShieldGeneratorShield_Visual_DamageEffectFromPosition_Circle>();
        setMaskSortingOrder();

    }

    void setMaskSortingOrder()
    {
        spriteMask.frontSortingOrder = STATIC_MASK_LAYER_COUNTER;
        spriteMask.backSortingOrder = STATIC_MASK_LAYER_COUNTER - 1;
        // Example: the first manager gets front 20 and back 19, and the second gets front 21 and
        // back 20.
        STATIC_MASK_LAYER_COUNTER++;
    }


    public void damageShieldFromPosition(float damage_negativeNumber, Vector2 takingDamageFromPosition)
    {

        ShieldGeneratorShield_Visual_DamageEffectFromPosition_Circle _damageEffect_object = Instantiate(prefab_damageCircle, new Vector2(transform.position.x, transform.position.y) + takingDamageFromPosition, Quaternion.identity, transform);

        // Markers use the mask's front order so they sort together with this manager's mask.
        _damageEffect_object.init(this, damage_negativeNumber, takingDamageFromPosition, spriteMask.frontSortingOrder);
        list_prefab_damageCircle.Add(_damageEffect_object);
     
      
    }

    public void damageShieldFromAngle(float damage_negativeNumber, float takingDamageFromAngle)
    {
        // rotate (x=1, y=0) around the z axis through the given angle

        Vector2 position = StaticMethods.rotateVector(new Vector2(1, 0), takingDamageFromAngle);

        damageShieldFromPosition(damage_negativeNumber, position);
    }



    public void destroyAllEffects()
    {

        // Iterates backwards because destroySelf removes the entry from this same list during the
        // loop. A forward loop would skip elements.
        for (int i = list_prefab_damageCircle.Count - 1; i >= 0; i--)
        {
            // Unity's null check also catches markers whose GameObject was already destroyed
            // without being removed.
            if (list_prefab_damageCircle[i] != null)
            {
                list_prefab_damageCircle[i].destroySelf();
            }

        }

    }



    public void remove_damageCircle_from_list(ShieldGeneratorShield_Visual_DamageEffectFromPosition_Circle damageCircle)
    {
        list_prefab_damageCircle.Remove(damageCircle);

    }

    public ShieldGeneratorShield_ShieldVisual getShieldGeneratorShield_ShieldVisual()
    {
        return shieldGeneratorShield_ShieldVisual;
    }
}
