/*
 * Keeps one aiming cone object per working weapon fixture of the local player's active ship.
 * setShowUI stores the show flag, finds the active ship, rebuilds the cones only when showing for
 * a ship other than the one they were built for, and then asks every cone to check itself.
 * createAimingCones replaces all cones at once and ends by applying the saved transparencies.
 * updateAimingConeAlpha can also be called on its own to reapply them.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Gives every weapon fixture of the local player's active ship an aiming cone, shows or hides
/// them all, and applies the cone transparencies saved by Options_Video_AimingConeUI (slider values
/// in percent, 20 by default).
/// </summary>
public class WeaponFixture_WeaponAiming_UI_Manager : MonoBehaviour
{
    [SerializeField] private GameObject prefab_WeaponFixture_AimingCone_UI;

    private List<WeaponFixture_AimingCone_UI> list_WeaponFixture_AimingCone_UI = new List<WeaponFixture_AimingCone_UI>();
    /// <summary>
    /// The ship the current cones belong to, compared by reference, so showing again for the same
    /// ship reuses its cones.
    /// </summary>
    private Ship ship_with_aimingCones;
    private bool isShowUI = false;

    /// <summary>
    /// Showing builds the cones again when the local player's active ship has changed.
    /// </summary>
    public void setShowUI(bool isShow)
    {
        isShowUI = isShow;

        Ship activeShip = null;
        // Both lookups are null-checked; with no local player or player object activeShip stays
        // null, nothing is rebuilt, but existing cones are still asked to check themselves below.
        if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer() != null && GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer() != null)
        {
            activeShip = GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip();
        }

        // Hiding never rebuilds or destroys cones, so showing again later for the same ship costs
        // nothing.
        if (isShow && activeShip != null && activeShip != ship_with_aimingCones)
        {
            createAimingCones(activeShip);
        }

        for (int i = 0; i < list_WeaponFixture_AimingCone_UI.Count; i++)
        {
            // Cone objects destroyed elsewhere compare equal to null under Unity's equality and
            // are skipped.
            if (list_WeaponFixture_AimingCone_UI[i] != null)
            {
                list_WeaponFixture_AimingCone_UI[i].check_if_should_ShowAndUpdateAimingCone();
            }
        }
    }

    private void createAimingCones(Ship ship)
    {
        for (int i = 0; i < list_WeaponFixture_AimingCone_UI.Count; i++)
        {
            if (list_WeaponFixture_AimingCone_UI[i] != null)
            {
                // Destroy only takes effect at the end of the frame, so the list is cleared right
                // after to drop the old cones immediately.
                Destroy(list_WeaponFixture_AimingCone_UI[i].gameObject);
            }
        }
        list_WeaponFixture_AimingCone_UI.Clear();
        // Set before building so a later setShowUI for this ship does not rebuild.
        ship_with_aimingCones = ship;

        for (int i = 0; i < ship.weaponManager.getList_ShipFixture_Weapons().Count; i++)
        {
            ShipFixture_Weapon shipFixture_Weapon = ship.weaponManager.get_ShipFixture_Weapon_by_index(i);
            // Missing or destroyed fixtures get no cone, so the cone list can be shorter than the
            // weapon list.
            if (shipFixture_Weapon == null || shipFixture_Weapon.shipFixture.isDestroyed)
                continue;

            // Instantiate without a parent places the cone at the scene root.
            WeaponFixture_AimingCone_UI weaponFixture_AimingCone_UI = Instantiate(prefab_WeaponFixture_AimingCone_UI).GetComponent<WeaponFixture_AimingCone_UI>();
            list_WeaponFixture_AimingCone_UI.Add(weaponFixture_AimingCone_UI);
            weaponFixture_AimingCone_UI.init(shipFixture_Weapon, this);
        }

        // New cones receive the saved transparencies at once instead of the prefab's.
        updateAimingConeAlpha();
    }

    public void hideUIOnGameEnd()
    {
        // Only clears the flag and refreshes the cones; the ship and its cones stay for the next
        // show.
        setShowUI(false);
    }

    public void updateAimingConeAlpha()
    {
        // Each stored percentage becomes a 0 to 1 alpha, for example the default 20 gives 0.2 and
        // 55 gives 0.55.
        float alpha_aimingLine = PlayerPrefs.GetFloat(FinalSettings.PlayerPrefKey_WeaponFixtuerAimingConeUI_AlphaValue_AimingLine, 20) / 100f;
        float alpha_outerLines = PlayerPrefs.GetFloat(FinalSettings.PlayerPrefKey_WeaponFixtuerAimingConeUI_AlphaValue_OuterLines, 20) / 100f;
        float alpha_arc = PlayerPrefs.GetFloat(FinalSettings.PlayerPrefKey_WeaponFixtuerAimingConeUI_AlphaValue_Arc, 20) / 100f;

        for (int i = 0; i < list_WeaponFixture_AimingCone_UI.Count; i++)
        {
            if (list_WeaponFixture_AimingCone_UI[i] != null)
            {
                list_WeaponFixture_AimingCone_UI[i].setAlpha(alpha_aimingLine, alpha_outerLines, alpha_arc);
            }
        }
    }

    public bool getIsShowUI()
    {
        return isShowUI;
    }
}
