/*
 * Resolves a blast by casting rays outward in a full circle, first spending damage along each ray
 * and then, one physics step later, pushing bodies with an impulse. A caller either uses
 * initExplosion directly or uses initExplosion_after_next_FixedUpdate, which raises a waiting flag
 * that keeps FixedUpdate from destroying the object until the coroutine has run initExplosion.
 * Unless the explosion is visual-only, the damage pass runs immediately and sets
 * isApplyImpulseBlast. A visual is spawned in both cases. The next FixedUpdate runs the impulse
 * pass and destroys the object. Both passes share the hit lists and keep each object to one effect
 * per pass.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class RaycastExplosion : MonoBehaviour
{
    public GameObject prefab_RaycastExplosionVisual;

    /* List for colliders already hit. Keeping track so that multiple
     * colliders cannot be hit on a collider. */
    private List<GameObject> list_collidersAlreadyHitByRay = new List<GameObject>();
    private List<RaycastExplosionSortingObject> list_collidersHitByRay = new List<RaycastExplosionSortingObject>();
    /// <summary>
    /// 64 rays are spaced 360/64 = 5.625 degrees apart.
    /// </summary>
    private int numberOfRays = 64;
    private float rayEnergy;
    private Vector2 rayDirection;
    private List<Vector2> list_rays = new List<Vector2>();

    private Enum_ExplosionType explosion_type;
    private float explosionImpulsePower;
    private float explosionImpulseRadius;
    private bool isApplyImpulseBlast;
    private bool isWaitingForDelayedInit;

    // temp fields
    private ShipFixture temp_ShipFixture;
    private Projectile_MineDeployer temp_Projectile_MineDeployer;

    /// <summary>
    /// Runs the impulse pass in the physics step that follows the damage pass. The object is
    /// destroyed in its first FixedUpdate after init either way.
    /// </summary>
    private void FixedUpdate()
    {
        if (isWaitingForDelayedInit) return;
        if (isApplyImpulseBlast)
        {
            raycastNearbyObjectsAndApplyImpulse(explosionImpulsePower, explosionImpulseRadius);
            isApplyImpulseBlast = false;
        }
        Destroy(gameObject);
    }

    public void initExplosion_after_next_FixedUpdate(bool isVisualsOnly, Enum_ExplosionType explosion_type,
        float explosionDamage, float explosionDamageRadius, float explosionImpulsePower, float explosionImpulseRadius, ulong ownerPlayerID, short explosion_teamNumber)
    {
        // The flag is raised before the coroutine starts, so a FixedUpdate that runs in between
        // returns early instead of destroying the object.
        isWaitingForDelayedInit = true;
        StartCoroutine(Coroutine_InitExplosionNextFixedUpdate(isVisualsOnly, explosion_type,
        explosionDamage, explosionDamageRadius, explosionImpulsePower, explosionImpulseRadius, ownerPlayerID, explosion_teamNumber));
    }

    private IEnumerator Coroutine_InitExplosionNextFixedUpdate(bool isVisualsOnly, Enum_ExplosionType explosion_type,
        float explosionDamage, float explosionDamageRadius, float explosionImpulsePower, float explosionImpulseRadius, ulong ownerPlayerID, short explosion_teamNumber)
    {
        // The coroutine resumes after the current physics step's FixedUpdate calls, so the impulse
        // pass lands in the following step.
        yield return new WaitForFixedUpdate();

        isWaitingForDelayedInit = false;
        initExplosion(isVisualsOnly, explosion_type,
        explosionDamage, explosionDamageRadius, explosionImpulsePower, explosionImpulseRadius, ownerPlayerID, explosion_teamNumber);
    }

    public void initExplosion(bool isVisualsOnly, Enum_ExplosionType explosion_type,
        float explosionDamage, float explosionDamageRadius, float explosionImpulsePower, float explosionImpulseRadius, ulong ownerPlayerID, short explosion_teamNumber) {

        if (!isVisualsOnly)
        {
            // The type is stored only here because the damage pass reads the field, not the
            // parameter, when it scales mine damage.
            this.explosion_type = explosion_type;
            this.explosionImpulsePower = explosionImpulsePower;
            this.explosionImpulseRadius = explosionImpulseRadius;

            // The damage pass always uses the numberOfRays field as its ray count.
            raycastNearbyObjectsAndApplyDamage(numberOfRays, explosionDamage, explosionDamageRadius, ownerPlayerID, explosion_teamNumber);
        }

        spawnExplosionVisual(explosion_type, explosionDamageRadius);
    }

    public void spawnExplosionVisual(Enum_ExplosionType explosion_type, float explosionRadius) {
        GameObject go = Instantiate(prefab_RaycastExplosionVisual, transform.position, Quaternion.identity);
        RaycastExplosionVisual raycastExplosionVisual = go.GetComponent<RaycastExplosionVisual>();
        raycastExplosionVisual.init(explosion_type, explosionRadius);
    }


    public void raycastNearbyObjectsAndApplyDamage(int numberOfRays, float explosionDamage, float damageRadius, ulong ownerPlayerID, short explosion_teamNumber) {
        // Clearing here, not once per ray, means an object damaged by one ray is treated as a
        // blocker by every later ray in this pass.
        list_collidersAlreadyHitByRay.Clear();

        for (int i=0; i< numberOfRays; i++) {
            list_collidersHitByRay.Clear();
            // Each ray starts with the full damage value, and the once-per-object rule is what
            // limits the total.
            rayEnergy = explosionDamage;

            // Determine ray direction
            float angle = (((float)i) / ((float)numberOfRays)) * 360f * Mathf.Deg2Rad;
            rayDirection = new Vector2(damageRadius * Mathf.Cos(angle), damageRadius * Mathf.Sin(angle));
            // The distance argument limits each ray to damageRadius. RaycastAll returns every
            // matching collider along the ray.
            RaycastHit2D[] hits = Physics2D.RaycastAll(transform.position, rayDirection, damageRadius, FinalSettings.layer_raycastExplosion_finalLayerMaskToHit);

            // Add all objects hit to list
            foreach (RaycastHit2D hit in hits) {
                // A hit 3 units out on a 4-unit ray has fraction 0.75 and is stored as 0.25, so
                // nearer hits receive a larger share of the ray's energy.
                list_collidersHitByRay.Add(new RaycastExplosionSortingObject(hit.collider, 1 - hit.fraction, hit.point));
            }
            // Sort the list from smallest ray fraction to largest
            list_collidersHitByRay.Sort();

            // Apply damage to each shipFixture until all of the rayEnergy is used

            for (int j=0; j<list_collidersHitByRay.Count; j++) {
                // If the object already had damage hit on it
                if (list_collidersAlreadyHitByRay.Contains(list_collidersHitByRay[j].collider.gameObject)) {
                    // An already-damaged object ends the whole ray rather than being skipped, so
                    // it shields everything behind it from this ray.
                    break;
                }
                if (list_collidersHitByRay[j].collider.gameObject.CompareTag(StaticVariables.tag_ShipFixture) ||
                    list_collidersHitByRay[j].collider.gameObject.CompareTag(StaticVariables.tag_ShipFixture_Engine) ||
                    list_collidersHitByRay[j].collider.gameObject.CompareTag(StaticVariables.tag_ShipFixture_Thruster) ||
                    list_collidersHitByRay[j].collider.gameObject.CompareTag(StaticVariables.tag_ShipFixture_ShieldGenerator) ||
                    list_collidersHitByRay[j].collider.gameObject.CompareTag(StaticVariables.tag_ShipFixture_Weapon)
                ) {
                    temp_ShipFixture = list_collidersHitByRay[j].collider.transform.GetComponent<ShipFixture>();
                    // Fixtures with negative health or flagged as destroyed let the ray pass
                    // through to the next hit.
                    if (temp_ShipFixture.health < 0 || temp_ShipFixture.isDestroyed) continue;

                    // If it is a bot_player, then just deal damage to it
                    if (temp_ShipFixture.shipBody.ship.player.Get_Player_Type() == ENUM_PLAYER_TYPE.BOT_PLAYER) {
                        list_collidersAlreadyHitByRay.Add(list_collidersHitByRay[j].collider.gameObject);
                        // A fixture on a bot player's ship takes energy × fraction and absorbs the
                        // rest of the ray, with no team check and no carry-over.
                        temp_ShipFixture.deal_damage_to_ship_fixture_negative_number(-rayEnergy * list_collidersHitByRay[j].fraction, ownerPlayerID);
                        rayEnergy = 0;
                        break;
                    }
                    // PVP check for whether the ship fixture is an appropriate damage target (used in hard battle modes)
                    if (!StaticMethods.Is_damage_target(explosion_teamNumber, temp_ShipFixture.shipBody.ship.shipTeamNumber)) {
                        // A fixture that is not a valid target blocks the ray without taking
                        // damage, and it also blocks every later ray in this pass.
                        list_collidersAlreadyHitByRay.Add(list_collidersHitByRay[j].collider.gameObject);
                        rayEnergy = 0;
                        break;
                    }


                        // Fixture's health is bigger then the total damage done by the ray
                        if (temp_ShipFixture.health + (-rayEnergy * list_collidersHitByRay[j].fraction) > 0) {
                        // The fixture survives when health minus the damage stays above zero. For
                        // example, health 80 against energy 100 at fraction 0.5 takes 50, keeps 30
                        // and stops the ray.
                        list_collidersAlreadyHitByRay.Add(list_collidersHitByRay[j].collider.gameObject);
                        temp_ShipFixture.deal_damage_to_ship_fixture_negative_number(-rayEnergy * list_collidersHitByRay[j].fraction, ownerPlayerID);
                        rayEnergy = 0;
                        break;
                    } else { // Fixture is destroyed but there is remaining ray Energy
                        // The health is read before the damage is applied because the remaining
                        // energy is based on it.
                        float temp_ServerShipFixtureHealth = temp_ShipFixture.health;
                        temp_ShipFixture.deal_damage_to_ship_fixture_negative_number(-rayEnergy * list_collidersHitByRay[j].fraction, ownerPlayerID);
                        // For example, health 30 against energy 100 at fraction 0.5 takes 50
                        // damage, yet 100 − 30 = 70 energy carries on to the next hit. The fixture
                        // is not marked as hit, so later rays can reach it again.
                        rayEnergy = rayEnergy - temp_ServerShipFixtureHealth;
                    }
                    
                }
                else if (list_collidersHitByRay[j].collider.gameObject.CompareTag(StaticVariables.tag_ShieldGeneratorShield)) {
                    ShipFixture_ShieldGenerator_Shield temp_ShieldGeneratorShield = list_collidersHitByRay[j].collider.gameObject.GetComponent<ShipFixture_ShieldGenerator_Shield>();
                    // A missing component, a destroyed generator, or an inactive or broken shield
                    // lets the ray pass through, as does a shield that is not a valid target.
                    if (temp_ShieldGeneratorShield == null || temp_ShieldGeneratorShield.shieldGeneratorFixture.shipFixture.isDestroyed || !temp_ShieldGeneratorShield.isShieldActive || temp_ShieldGeneratorShield.isShieldBroken) continue;
                    
                    // PVP check for whether the ship fixture is an appropriate damage target (used in hard battle modes)
                    if (!StaticMethods.Is_damage_target(explosion_teamNumber, temp_ShieldGeneratorShield.shieldGeneratorFixture.shipFixture.shipBody.ship.shipTeamNumber)) continue;


                    // A valid shield is marked as hit before the damage is computed, so each
                    // shield takes at most one ray's damage per pass.
                    list_collidersAlreadyHitByRay.Add(list_collidersHitByRay[j].collider.gameObject);

                    // The closer to the outside of the shield, then the more of the damage gets done
                    float distanceScale_distanceFromShield = (temp_ShieldGeneratorShield.transform.position - transform.position).magnitude - temp_ShieldGeneratorShield.radius;
                    if (distanceScale_distanceFromShield < 0) distanceScale_distanceFromShield = 0;
                    // For example, with radius 10 and a shield of radius 3 whose center is 8 units
                    // away, the edge distance is 5 and the multiplier is 0.5. An explosion inside
                    // the shield gives 1.
                    float distanceScale_multiplier = (damageRadius - distanceScale_distanceFromShield) / damageRadius;
                    temp_ShieldGeneratorShield.damageShield(-rayEnergy * distanceScale_multiplier, ownerPlayerID, transform.position);
                    rayEnergy = 0;
                    break;
                }
                else if (list_collidersHitByRay[j].collider.gameObject.CompareTag(StaticVariables.tag_DynamicTerrain)) {
                    // Terrain, spawn areas and spawn points stop the ray without being affected.
                    break;
                }
                else if (list_collidersHitByRay[j].collider.gameObject.CompareTag(StaticVariables.tag_StaticTerrain)) {
                    break;
                }
                else if (list_collidersHitByRay[j].collider.gameObject.CompareTag(StaticVariables.tag_SpawnArea)) {
                    break;
                }
                else if (list_collidersHitByRay[j].collider.gameObject.CompareTag(StaticVariables.tag_SpawnPoint)) {
                    break;
                }
                else if (list_collidersHitByRay[j].collider.gameObject.CompareTag(StaticVariables.tag_Projectile_MineDeployerMine)) {
                    temp_Projectile_MineDeployer = list_collidersHitByRay[j].collider.transform.GetComponent<Projectile_MineDeployer>();
                    float damage_multiplier = 1f;
                    if (explosion_type == Enum_ExplosionType.PROJECTILE_MISSILE) {
                        // Only missile explosions read the mine's own multiplier. Every other type
                        // uses 1.
                        damage_multiplier = temp_Projectile_MineDeployer.damage_multiplier_taken_from_Missile_Launcher_projectile_explosion;
                    } 

                    // A mine whose health is already negative blocks the ray.
                    if (temp_Projectile_MineDeployer.GetProjectileHealth() < 0) break;

                    if (temp_Projectile_MineDeployer.GetProjectileHealth() + (-rayEnergy * damage_multiplier * list_collidersHitByRay[j].fraction) > 0)
                    {
                        // A mine that survives the scaled damage absorbs the rest of the ray and
                        // is marked as hit.
                        list_collidersAlreadyHitByRay.Add(list_collidersHitByRay[j].collider.gameObject);
                        temp_Projectile_MineDeployer.damageProjectile(-rayEnergy * damage_multiplier * list_collidersHitByRay[j].fraction, ownerPlayerID);
                        rayEnergy = 0;
                        break;
                    }
                    else
                    { // Fixture is destroyed but there is remaining ray Energy
                        float temp_ServerProjectileMineDeployerMineHealth = temp_Projectile_MineDeployer.GetProjectileHealth();
                        temp_Projectile_MineDeployer.damageProjectile(-rayEnergy * damage_multiplier * list_collidersHitByRay[j].fraction, ownerPlayerID);
                        // Dividing by the multiplier converts the mine's health back into unscaled
                        // energy. For example, health 20 with multiplier 2 uses up 10 energy.
                        rayEnergy = rayEnergy - (temp_ServerProjectileMineDeployerMineHealth / damage_multiplier);
                    }

                    // Both mine branches end the ray at this point, so a mine always stops the ray
                    // whether or not it was destroyed.
                    break;
                }
            }
            
        }

        // Apply impulse
        isApplyImpulseBlast = true;
    }

    public void raycastNearbyObjectsAndApplyImpulse(float explosionImpulsePower, float explosionImpulseRadius) {
        // The impulse pass keeps its own once-per-object record, separate from the damage pass.
        list_collidersAlreadyHitByRay.Clear();

        for (int i=0; i< numberOfRays; i++) {
            list_collidersHitByRay.Clear();

            // Determine ray direction
            float angle = (((float)i) / ((float)numberOfRays)) * 360f * Mathf.Deg2Rad;
            rayDirection = new Vector2(explosionImpulseRadius * Mathf.Cos(angle), explosionImpulseRadius * Mathf.Sin(angle));
            // The impulse rays use the same angles as the damage rays, but their length is set by
            // the impulse radius.
            RaycastHit2D[] hits = Physics2D.RaycastAll(transform.position, rayDirection, explosionImpulseRadius, FinalSettings.layer_raycastExplosion_finalLayerMaskToHit);

            // Add all objects hit to list
            foreach (RaycastHit2D hit in hits) {
                list_collidersHitByRay.Add(new RaycastExplosionSortingObject(hit.collider, 1 - hit.fraction, hit.point));
            }
            // Sort the list from smallest ray fraction to largest
            list_collidersHitByRay.Sort();

            for (int j=0; j<list_collidersHitByRay.Count; j++) {
                // If the object already had an impulse applied to it
                if (list_collidersAlreadyHitByRay.Contains(list_collidersHitByRay[j].collider.gameObject)) {
                    // As in the damage pass, an object that has already been pushed ends the ray.
                    break;
                }

                if (list_collidersHitByRay[j].collider.gameObject.CompareTag(StaticVariables.tag_ShipFixture) ||
                    list_collidersHitByRay[j].collider.gameObject.CompareTag(StaticVariables.tag_ShipFixture_Engine) ||
                    list_collidersHitByRay[j].collider.gameObject.CompareTag(StaticVariables.tag_ShipFixture_Thruster) ||
                    list_collidersHitByRay[j].collider.gameObject.CompareTag(StaticVariables.tag_ShipFixture_ShieldGenerator) ||
                    list_collidersHitByRay[j].collider.gameObject.CompareTag(StaticVariables.tag_ShipFixture_Weapon)
                )
                {
                    temp_ShipFixture = list_collidersHitByRay[j].collider.transform.GetComponent<ShipFixture>();
                    // Only negative health is checked here, so a fixture flagged as destroyed can
                    // still be pushed.
                    if (temp_ShipFixture.health < 0)
                    {
                        continue;
                    }
                    // A ship fixture receives the full power for this ray and then blocks the rest
                    // of the ray.
                    applyExplosionImpulseToCollider(list_collidersHitByRay[j], explosionImpulsePower, angle);
                    list_collidersAlreadyHitByRay.Add(list_collidersHitByRay[j].collider.gameObject);
                    break;
                }
                else if (list_collidersHitByRay[j].collider.gameObject.CompareTag(StaticVariables.tag_Projectile_Missile)) {
                    // Missiles and mines get a quarter of the power and do not stop the ray, so
                    // objects behind them on the same ray can still be pushed.
                    applyExplosionImpulseToCollider(list_collidersHitByRay[j], explosionImpulsePower / 4, angle);
                    list_collidersAlreadyHitByRay.Add(list_collidersHitByRay[j].collider.gameObject);
                }
                else if (list_collidersHitByRay[j].collider.gameObject.CompareTag(StaticVariables.tag_Projectile_MineDeployerMine)) {
                    applyExplosionImpulseToCollider(list_collidersHitByRay[j], explosionImpulsePower / 4, angle);
                    list_collidersAlreadyHitByRay.Add(list_collidersHitByRay[j].collider.gameObject);
                }
                else if (list_collidersHitByRay[j].collider.gameObject.CompareTag(StaticVariables.tag_DynamicTerrain)) {
                    break;
                }
                else if (list_collidersHitByRay[j].collider.gameObject.CompareTag(StaticVariables.tag_StaticTerrain)) {
                    break;
                }
                else if (list_collidersHitByRay[j].collider.gameObject.CompareTag(StaticVariables.tag_SpawnArea)) {
                    break;
                }
                else if (list_collidersHitByRay[j].collider.gameObject.CompareTag(StaticVariables.tag_SpawnPoint)) {
                    break;
                }
            }

        }
    }

    public void applyExplosionImpulseToCollider(RaycastExplosionSortingObject hitObject, float explosionImpulsePower, float angle) {
        // The force points along the ray's angle and scales with the stored fraction. For example,
        // power 100 on a hit a quarter of the way out (stored 0.75) gives a magnitude of 75.
        Vector2 explosionDirection = new Vector2(explosionImpulsePower * hitObject.fraction * Mathf.Cos(angle), explosionImpulsePower * hitObject.fraction * Mathf.Sin(angle));
        // Applying the force at the hit point rather than at the center of mass can also spin the
        // body.
        hitObject.collider.attachedRigidbody.AddForceAtPosition(explosionDirection, hitObject.collisionPoint, ForceMode2D.Impulse);
    }
}
