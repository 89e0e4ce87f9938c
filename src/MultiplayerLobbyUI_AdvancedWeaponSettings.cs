/*
 * Controls a pop-up window for advanced weapon settings. The window starts closed in Awake and
 * opens when its pointer-click handler fires. The burst laser and missile launcher setting panels
 * are exposed as public fields.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
using I2.Loc;
using Mirror;

public class MultiplayerLobbyUI_AdvancedWeaponSettings : MonoBehaviour
{
    [Header("ADVANCED WEAPON SETTINGS WINDOW")]
    [SerializeField] CanvasGroup canvasGroup_AdvancesWeaponSettingsWindow;
    [SerializeField] RectTransform rt_Content;

    [Header("WEAPON SETTINGS")]
    [SerializeField] public MultiplayerLobbyUI_Weapon_BurstLaser multiplayerLobbyUI_Weapons_BurstLaser;
    [SerializeField] public MultiplayerLobbyUI_Weapon_MissileLauncher multiplayerLobbyUI_Weapons_MissileLauncher;

    private void Awake()
    {
        // Closing in Awake hides the window before the first frame, however the scene was saved.
        setCloseAdvancedWeaponSettingsWindow();
    }

    public void OnPointerClick_AdvancedWeaponSettings(BaseEventData datas)
    {
        setOpenAdvancedWeaponSettingsWindow();
    }

    public void setCloseAdvancedWeaponSettingsWindow()
    {
        // All three flags change together, so an invisible window also stops taking clicks and
        // lets them reach the UI below.
        canvasGroup_AdvancesWeaponSettingsWindow.alpha = 0;
        canvasGroup_AdvancesWeaponSettingsWindow.interactable = false;
        canvasGroup_AdvancesWeaponSettingsWindow.blocksRaycasts = false;
    }

    public void setOpenAdvancedWeaponSettingsWindow()
    {
        // The content layout is rebuilt before the window turns visible, so its sizes are current
        // on the first frame it is shown.
        LayoutRebuilder.ForceRebuildLayoutImmediate(rt_Content);

        canvasGroup_AdvancesWeaponSettingsWindow.alpha = 1;
        canvasGroup_AdvancesWeaponSettingsWindow.interactable = true;
        canvasGroup_AdvancesWeaponSettingsWindow.blocksRaycasts = true;
    }
}
