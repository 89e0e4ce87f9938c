/*
 * Spawns an ion explosion's visual effect and, unless the explosion is visual-only, briefly
 * enables a circular trigger that applies the explosion's effects on the server. initExplosion
 * must be called once after Awake. It spawns the separate visuals object first, then either
 * destroys this object at once or sizes and enables the trigger. The trigger then lives for two
 * physics steps before the object destroys itself. During that window OnTriggerEnter2D damages
 * enemy shields, skips thrusters, and for ion-cannon explosions sets the state of any mine it
 * touches.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Mirror;

public class ION_Explosion : MonoBehaviour
{
    /* Explanation of ION_Explosion
     * 
     * There are 2 things going on:
     *  1) The optical ion explosion visual
     *  2) The "collider" of the explosion to apply damage.
     */
    #region cached GameObjectReferences
    public GameObject prefab_ION_Explosion_Visuals;
    #endregion

    [SerializeField]
    private CircleCollider2D explosion_damage_collider;

    private ulong ownerPlayerID;
    private short explosion_teamNumber;
    private float explosionDamage;

    private Enum_ION_Explosion_Type explosion_type;

    // temp fields
    private Projectile_MineDeployer temp_Projectile_MineDeployer;

    private void Awake()
    {
        // Starting disabled means no trigger contacts can happen before initExplosion has set the
        // radius and the fields the trigger handler reads.
        explosion_damage_collider.enabled = false;
    }

    public void initExplosion(bool isVisualsOnly, Enum_ION_Explosion_Type explosion_type,
        float explosionDamage, float explosionDamageRadius, ulong ownerPlayerID, short explosion_teamNumber)
    {
        this.explosion_type = explosion_type;
        this.ownerPlayerID = ownerPlayerID;
        this.explosion_teamNumber = explosion_teamNumber;

        create_ION_Explosion_Visuals(explosionDamageRadius);

        if (isVisualsOnly)
        {
            // The visuals were instantiated as their own object just above, so destroying this one
            // does not cut them short.
            Destroy(gameObject);
        }
        else
        {
            // Only this path stores the damage value, so explosionDamage stays unset for
            // visual-only explosions.
            enable_collider_to_apply_damage(explosionDamage, explosionDamageRadius, ownerPlayerID, explosion_teamNumber);
        }
    }

    private IEnumerator Coroutine_DestroyNextFixedUpdate()
    {
        // Waiting two physics steps gives the newly enabled collider at least one full step in
        // which overlaps can raise OnTriggerEnter2D before the object is removed.
        yield return new WaitForFixedUpdate();
        yield return new WaitForFixedUpdate();

        Destroy(gameObject);
    }
    #region creation of visuals
    private void create_ION_Explosion_Visuals(float damageRadius)
    {
        GameObject go = Instantiate(prefab_ION_Explosion_Visuals, transform.position, Quaternion.identity);
        ION_Explosion_Visuals script = go.GetComponent<ION_Explosion_Visuals>();
        script.init_visuals(damageRadius);
    }
    #endregion

    private void enable_collider_to_apply_damage(float explosionDamage, float explosionDamageRadius, ulong ownerPlayerID, short explosion_teamNumber)
    {
        this.explosionDamage = explosionDamage;
        explosion_damage_collider.radius = explosionDamageRadius;
        explosion_damage_collider.enabled = true;

        StartCoroutine(Coroutine_DestroyNextFixedUpdate());
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        // Only the server applies effects, so clients that run this object show the visuals but
        // change no game state.
        if (!NetworkServer.active) return;

        if (collider.gameObject.CompareTag(StaticVariables.tag_ShieldGeneratorShield))
        {
            ShipFixture_ShieldGenerator_Shield s = collider.transform.GetComponent<ShipFixture_ShieldGenerator_Shield>();
            if (StaticMethods.Is_damage_target(explosion_teamNumber, s.shieldGeneratorFixture.shipFixture.shipBody.ship.shipTeamNumber))
            {
                // Damage is passed as a negative amount, the same sign convention the raycast
                // explosion uses for shields.
                s.damageShield(-explosionDamage, ownerPlayerID, transform.position);
            }
        }
        else if (collider.gameObject.CompareTag(StaticVariables.tag_ShipFixture_Thruster))
        {
            return;
        }
        else if (collider.gameObject.CompareTag(StaticVariables.tag_Projectile_MineDeployerMine))
        {
            if (explosion_type == Enum_ION_Explosion_Type.PROJECTILE_ION_CANNON)
            {
                // If the weapon is ion-cannon, then activate the mine immediately
                temp_Projectile_MineDeployer = collider.transform.GetComponent<Projectile_MineDeployer>();

                // The activation time is recorded before the state is set, so the new state is
                // written together with a fresh timestamp.
                temp_Projectile_MineDeployer.Set_syncVar_networkTime_mine_started_activating();
                temp_Projectile_MineDeployer.Set_syncVar_enum_Projectile_MineDeployerMine_State(Enum_Projectile_MineDeployerMine_State.NotActivated);
            }
        }
    }
}
