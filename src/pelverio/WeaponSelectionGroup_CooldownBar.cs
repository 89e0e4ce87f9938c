/*
 * Drives one vertical cooldown bar for a weapon in a weapon selection group. init must supply the
 * weapon and its owning group before the externally called update runs. Each update turns the
 * weapon's remaining and total cooldown times into an elapsed fraction, clamps it to 0..1, scales
 * the bar's height by it and picks a colour. The colour depends on whether the group is activated,
 * whether the bar is full and, for an activated group, whether the aim cursor is inside the
 * barrel's aiming cone. If the weapon is gone or its fixture is destroyed, the bar asks its group
 * to remove it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace pelverio
{
    public class WeaponSelectionGroup_CooldownBar : MonoBehaviour
    {
        [Header("Hierarchy")]
        [SerializeField] RectTransform rt_cooldownBar;
        [SerializeField] Image img_cooldownBar;

        [Header("Colors")]
        [SerializeField] Color color_cooldown_bar_charging;
        [SerializeField] Color color_cooldown_bar_full;
        [SerializeField] Color color_cooldown_bar_full_and_is_aiming_at_target;

        [SerializeField] Color color_cooldown_bar_charging_weapon_group_deactivated;
        [SerializeField] Color color_cooldown_bar_full_weapon_group_deactivated;

        [Header("Other")]
        ShipFixture_Weapon shipFixture_Weapon;
        ActiveWeaponIDGroup activeWeaponIDGroup;

        /// <summary>
        /// Elapsed share of the cooldown: 0 just after firing or changing weapon, 1 once the weapon
        /// can fire.
        /// </summary>
        float cooldown_bar_progress_until_can_fire;

        public void init(ShipFixture_Weapon shipFixture_Weapon, ActiveWeaponIDGroup activeWeaponIDGroup)
        {
            this.shipFixture_Weapon = shipFixture_Weapon;
            this.activeWeaponIDGroup = activeWeaponIDGroup;
        }

        public void update()
        {
            // After asking the group to destroy this bar it returns at once, so no bar scale or
            // colour is touched.
            if(  this.shipFixture_Weapon == null || this.shipFixture_Weapon.shipFixture.isDestroyed )
            {
                activeWeaponIDGroup.Destroy_CooldownBar(this);
                return;
            }

            if ( this.shipFixture_Weapon.Get_time_until_weapon_can_fire_again_after_firing_or_changing_weapon() == 0 )
            {
                this.cooldown_bar_progress_until_can_fire = 1; //This is just here to avoid div by 0
            }
            else
            {
                // Example: total 2 s and remaining 0.5 s give 1 - 0.25 = 0.75, a bar three
                // quarters full.
                this.cooldown_bar_progress_until_can_fire = 1 - (shipFixture_Weapon.Get_time_remaining_until_weapon_can_fire( false ) / shipFixture_Weapon.Get_time_until_weapon_can_fire_again_after_firing_or_changing_weapon());
            }

            // Clamping keeps the scale valid whatever the times report, e.g. remaining 3 s of 2 s
            // would give -0.5 and becomes 0.
            if ( this.cooldown_bar_progress_until_can_fire < 0 ) this.cooldown_bar_progress_until_can_fire = 0;
            if ( this.cooldown_bar_progress_until_can_fire > 1 ) this.cooldown_bar_progress_until_can_fire = 1;

            // Only the Y scale changes; the width stays at full size.
            this.rt_cooldownBar.localScale = new Vector2( 1, this.cooldown_bar_progress_until_can_fire );

            set_color_to_cooldown_bar( cooldown_bar_progress_until_can_fire, this.activeWeaponIDGroup.getIsActivated() ); 
        }


        void set_color_to_cooldown_bar( float cooldown_bar_progress_until_can_fire, bool is_weapon_group_active ) 
        {
            if ( is_weapon_group_active )
            {
                // Exact comparison works because the zero-cooldown branch and the upper clamp both
                // set exactly 1; a value such as 0.999 still shows as charging.
                if ( cooldown_bar_progress_until_can_fire == 1 )
                {
                    if( this.shipFixture_Weapon.weaponBarrel.isAimCursorInsideAimingCone )
                    {
                        this.img_cooldownBar.color = this.color_cooldown_bar_full_and_is_aiming_at_target;
                    }
                    else
                    {
                        this.img_cooldownBar.color = this.color_cooldown_bar_full;
                    }
                }
                else
                {
                    this.img_cooldownBar.color = this.color_cooldown_bar_charging;
                }
            }
            else
            {
                // A deactivated group ignores the aiming cone and uses only the full or charging
                // colour.
                if ( cooldown_bar_progress_until_can_fire == 1 )
                {
                    this.img_cooldownBar.color = this.color_cooldown_bar_full_weapon_group_deactivated;
                }
                else
                {
                    this.img_cooldownBar.color = this.color_cooldown_bar_charging_weapon_group_deactivated;
                }
            }
        }

        /// <summary>
        /// Returns the weapon given to init, or null if init has not run.
        /// </summary>
        public ShipFixture_Weapon Get_ShipFixture_Weapon()
        {
            return this.shipFixture_Weapon;
        }
    }
}
