using Mirror;
using UnityEngine;

namespace pelverio
{
    /// <summary>
    /// The shockwave blaster's charge: launched with the ship's velocity added, it releases its
    /// shockwave on the server when it reaches something or when its flight time is up. The wave
    /// pushes every enemy ship body and enemy projectile inside the shockwave_size radius away from
    /// its centre, with shockwave_push_power at the centre fading to none at the edge; with the
    /// weapon's friendly fire on, friendly ones too. The firing ship itself is never pushed.
    /// </summary>
    public class Projectile_Shockwave_Blaster : MonoBehaviour
    {
        [SerializeField] private ProjectileBase projectileBase;

        [SerializeField] private float time_alive_max = 1f;

        public bool isDestroyed = false;
        private float time_alive = 0f;

        public void init_server(ulong ownerPlayerID, float projectile_velocity, Vector2 shipVelocity, float angleInDegrees)
        {
            projectileBase.ownerPlayerID = ownerPlayerID;
            projectileBase.setVelocity_on_start(ProjectileBase.getDirection(angleInDegrees) * projectile_velocity + shipVelocity);
        }

        private void FixedUpdate()
        {
            if (isDestroyed)
                return;

            projectileBase.FixedUpdate_projectile_ignoreOwnerWeaponFixture();
            RaycastHit2D hit = projectileBase.Get_hit_since_previous_fixedUpdate();

            if (!NetworkServer.active)
                return;

            time_alive += Time.deltaTime;
            if ((hit.collider != null && projectileBase.isProjectileStoppedBy(hit.collider)) || time_alive >= time_alive_max)
            {
                releaseShockwave_SERVER_ONLY();
            }
        }

        [Server]
        private void releaseShockwave_SERVER_ONLY()
        {
            isDestroyed = true;
            Struct_Settings_Weapon_Shockwave_Blaster settings = GameSettingsManager.getCurrentGameSettings().weapon_Shockwave_Blaster;
            float shockwave_radius = settings.shockwave_size.value;

            // A cast of no length finds everything the circle overlaps.
            RaycastHit2D[] hits = Physics2D.CircleCastAll(transform.position, shockwave_radius, Vector2.zero, 0f, ~0);
            System.Collections.Generic.List<Rigidbody2D> list_rigidbodies_pushed = new System.Collections.Generic.List<Rigidbody2D>();
            for (int i = 0; i < hits.Length; i++)
            {
                Rigidbody2D rigidbody2D_hit = hits[i].collider.attachedRigidbody;
                if (rigidbody2D_hit == null || list_rigidbodies_pushed.Contains(rigidbody2D_hit))
                    continue;

                Enum_Projectile_Shockwave_Blaster_Target_Type target_type;
                if (!getTargetType(rigidbody2D_hit, out target_type))
                    continue;
                if (target_type == Enum_Projectile_Shockwave_Blaster_Target_Type.Owner_Spacecraft)
                    continue;
                if ((target_type == Enum_Projectile_Shockwave_Blaster_Target_Type.Friendly_Spacecraft || target_type == Enum_Projectile_Shockwave_Blaster_Target_Type.Friendly_Projectile) &&
                    !settings.is_friendly_fire)
                    continue;

                list_rigidbodies_pushed.Add(rigidbody2D_hit);
                Vector2 awayFromCentre = (Vector2)(rigidbody2D_hit.transform.TransformPoint(rigidbody2D_hit.centerOfMass) - transform.position);
                float closeness = 1f - Mathf.Clamp01(awayFromCentre.magnitude / shockwave_radius);
                rigidbody2D_hit.AddForce(awayFromCentre.normalized * settings.shockwave_push_power.value * closeness, ForceMode2D.Impulse);
            }

            NetworkServer.Destroy(gameObject);
        }

        /// <summary>
        /// Ship bodies and projectiles count; anything else is not pushed.
        /// </summary>
        private bool getTargetType(Rigidbody2D rigidbody2D_hit, out Enum_Projectile_Shockwave_Blaster_Target_Type target_type)
        {
            target_type = Enum_Projectile_Shockwave_Blaster_Target_Type.Enemy_Spacecraft;

            ShipBody shipBody = rigidbody2D_hit.GetComponent<ShipBody>();
            if (shipBody != null && shipBody.ship != null)
            {
                if (shipBody.ship == projectileBase.getOwnerShip())
                    target_type = Enum_Projectile_Shockwave_Blaster_Target_Type.Owner_Spacecraft;
                else if (shipBody.ship.shipTeamNumber == projectileBase.syncVar_teamNumber)
                    target_type = Enum_Projectile_Shockwave_Blaster_Target_Type.Friendly_Spacecraft;
                return true;
            }

            ProjectileBase otherProjectile = rigidbody2D_hit.GetComponent<ProjectileBase>();
            if (otherProjectile != null && otherProjectile != projectileBase)
            {
                target_type = otherProjectile.syncVar_teamNumber == projectileBase.syncVar_teamNumber ?
                    Enum_Projectile_Shockwave_Blaster_Target_Type.Friendly_Projectile : Enum_Projectile_Shockwave_Blaster_Target_Type.Enemy_Projectile;
                return true;
            }

            return false;
        }

        public ProjectileBase getProjectileBase()
        {
            return projectileBase;
        }
    }
}
