using UnityEngine;
using UnityEngine.UI;

public class Cursor_ShipSelectorMenu : MonoBehaviour
{
    [SerializeField]
    private ShipSelector shipSelector;

    [SerializeField]
    private CanvasGroup canvasGroup;

    [SerializeField]
    private Image img_background;
    [SerializeField]
    private Image img_weapon_icon;
    [SerializeField]
    private Image img_border;


    // in-game replacement for cursor - mainly to make it show weapons
    // this class assumes that it is being used in ShipSelector
    // *not* for menu shop

    private short selectedWeaponID;

    /// <summary>
    /// Starts invisible; setCursorSprites makes it visible once a real weapon ID arrives.
    /// </summary>
    void Awake()
    {
        canvasGroup.alpha = 0;
    }

    void Update()
    {
        // Follows the game's own cursor position every frame rather than the mouse directly.
        transform.position = GameMaster.GM.cursorScreenPosition;
    }

    public void setCursorSprites(short weaponID)
    {
        // Early return keeps the sprite from being reassigned every call while the weapon is
        // unchanged.
        if (selectedWeaponID == weaponID)
        {
            // do nothing, no update required
            return;
        }

        // store current weapon id
        selectedWeaponID = weaponID;

        // The no-weapon ID hides the whole cursor instead of showing an icon.
        if (weaponID == (short)ItemList_ID.W0_InsufficientPartsToBuildWeapon)
        {
            canvasGroup.alpha = 0;
        }
        else
        {
            canvasGroup.alpha = 1;

            // different weapon icons
            img_weapon_icon.sprite = GameMaster.GM.getWeaponIcon_byWeaponID(weaponID);
        }
    }

}
