/*
 * Takes the value of a counter shared by all instances in Awake, stores it as this ship body's
 * mask sorting order and increments the counter. Explosion effects are then spawned as child
 * sprites that use that stored order. All child sprites can have their sorting order reset
 * together, or all children can be destroyed.
 */
using UnityEngine;

public class ShipBody_MaskedSpritesManager : MonoBehaviour
{

    public static int STATIC_SHIPBODY_MASK_SORTING_ORDER = 20;


    [SerializeField] private ShipBody shipBody;
    [SerializeField] private SpriteRenderer prefab_MaskedVisualEffect_ShipBody_Explosion1;

    private int _shipBody_sprite_mask_sortingOrder;
    private void Awake()
    {
        set_shipBody_spriteMask_sortingOrder(STATIC_SHIPBODY_MASK_SORTING_ORDER);
        // Incrementing gives the next instance the following order, so the first gets 20 and the
        // second gets 21.
        STATIC_SHIPBODY_MASK_SORTING_ORDER++;
    }

    public void set_shipBody_spriteMask_sortingOrder(int sortingOrder)
    {
        _shipBody_sprite_mask_sortingOrder = sortingOrder;
    }

    public void set_sprites_sorting_order(int sortingOrder)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            var child = transform.GetChild(i);
            // Every child must carry a SpriteRenderer.
            child.GetComponent<SpriteRenderer>().sortingOrder = sortingOrder;
        }
    }

    // overlayEffects
    public void createEffect_Explosion1(Vector2 localPosition, Vector2 scale)
    {
        // clone the prefab
        var effect = Instantiate(prefab_MaskedVisualEffect_ShipBody_Explosion1, transform);

        // set the position and rotation
        effect.transform.localPosition = localPosition;
        effect.transform.localScale = scale;
        // Spins the effect to a random angle of 0 to 360 degrees about the z axis.
        effect.transform.Rotate(Vector3.forward * Random.Range(0f, 360f));

        // set the sorting order
        effect.sortingOrder = getShipBody_sprite_mask_sortingOrder();
    }

    public int getShipBody_sprite_mask_sortingOrder()
    {
        return _shipBody_sprite_mask_sortingOrder;
    }

    public void destroyAllSpriteObjects()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            var child = transform.GetChild(i);
            // Destroy takes effect at the end of the frame, so childCount stays unchanged and
            // every child is visited.
            Destroy(child.gameObject);
        }
    }
}
