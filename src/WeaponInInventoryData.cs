/*
 * Backs one weapon button in the ship selector's inventory list. It holds the weapon ID and
 * counts, sets the icon, and colors the frame by how many weapons are left. Weapons marked as item
 * pickups get two overlay flash images; while the ship selector menu is open, these turn in
 * opposite directions and pulse in scale and alpha every frame, using unscaled time.
 * setCurrentNumberOfAvailableWeapons switches the frame color and the flashes between the
 * available and used-up looks. updateNumberOfWeaponsAvailableText has to be called separately to
 * refresh the count label.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class WeaponInInventoryData : MonoBehaviour
{
    public GameObject obj_button;
    public short weaponID;
    /// <summary>
    /// Set by setWeaponInInventoryData. The count that is shown and used for coloring is
    /// current_numberOfWeaponsAvailable.
    /// </summary>
    public short numberOfWeapons;
    private short current_numberOfWeaponsAvailable;

    private bool isDestroyWeaponAfterUse;
    private bool isDestroyWeaponWithShip;
    private bool isDisableWeaponChange;

    // only for "weapons in inventory"
    [SerializeField]
    private Image image_flash1;
    [SerializeField]
    private Image image_flash2;
    [SerializeField]
    private Image image_dark_background;
    [SerializeField]
    private Image image_frame;
    [SerializeField]
    private Image image_weaponIcon;
    [SerializeField]
    private TMP_Text text_numberOfWeaponsAvailable;

    // "weapon in inventory" - "portal 2" effect
    private float flash1_rotationSpeed = 0.07f;
    private float flash2_rotationSpeed = -0.04f;
    /// <summary>
    /// The flash images pulse between 80% and 100% of their size.
    /// </summary>
    private float flash_scale_min = 0.8f;
    private float flash_scale_max = 1.0f;
    /// <summary>
    /// PingPong runs over 0..1, so a speed of 0.2 takes 5 seconds to rise and 5 seconds to fall
    /// back.
    /// </summary>
    private float flash1_scale_pingPongSpeed = 0.2f;
    private float flash2_scale_pingPongSpeed = 0.3f;
    private float flash1_scale_multiplier;
    private float flash2_scale_multiplier;
    private float flash_alpha_min = 0.39215687f; // 100f/255f
    /// <summary>
    /// Together with flash_alpha_min, this makes the alpha pulse between 100/255 and 200/255.
    /// </summary>
    private float flash_alpha_max = 0.78431374f;
    private float flash1_alpha_pingPongSpeed = 0.14f;
    private float flash2_alpha_pingPongSpeed = 0.19f;
    private float flash1_alpha_multiplier;
    private float flash2_alpha_multiplier;

    public void setWeaponInInventoryData(GameObject obj_button, short weaponID, short numberOfWeapons)
    {
        this.obj_button = obj_button;
        this.weaponID = weaponID;
        this.numberOfWeapons = numberOfWeapons;

        image_weaponIcon.sprite = GameMaster.GM.getWeaponIcon_byWeaponID(weaponID);

        // Flashes are only switched on here for pickup weapons; for other weapons they keep their
        // prefab state.
        if(StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponID).is_weapon_item_pickup == true)
        {
            image_flash1.enabled = true;
            image_flash2.enabled = true;
        }
    }

    void Update()
    {
        // The animation runs only while the menu is open, and the weapon settings are looked up
        // for this ID on every frame.
        if (GameMaster.GM.getGameManager().inGameUIManager.getShipSelector().isShipSelectorMenuOpen)
        {
            if (StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponID).is_weapon_item_pickup)
            {
                update_shipSelector_iconObject_flash_rotation();
                update_shipSelector_iconObject_flash_scale();
                update_shipSelector_iconObject_flash_alpha();
            }
            
        }
    }

    public void updateNumberOfWeaponsAvailableText()
    {
        text_numberOfWeaponsAvailable.text = current_numberOfWeaponsAvailable.ToString();
    }
    public void setCurrentNumberOfAvailableWeapons(short current_numberOfWeaponsAvailable)
    {
        this.current_numberOfWeaponsAvailable = current_numberOfWeaponsAvailable;

        // A count of zero or less takes the used-up branch.
        if(current_numberOfWeaponsAvailable > 0)
        {
            // does have weapons, so re-enable flashing
            if (StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponID).is_weapon_item_pickup)
            {
                // The flashes come back when a pickup weapon becomes available again.
                image_flash1.enabled = true;
                image_flash2.enabled = true;

                // set frame to yellow
                image_frame.color = StaticColorVariables.color_button_shipSelector_weaponInInventory_weaponIcon_frame_superWeapon;
            }
            else
            {
                // set normal frame
                image_frame.color = StaticColorVariables.color_button_shipSelector_weaponInInventory_weaponIcon_frame;
            }
        }
        else
        {
            // out of weapons, so disable flashing
            image_frame.color = StaticColorVariables.color_button_shipSelector_weaponInInventory_weaponIcon_frame_noWeaponsAvailable; 

            // This method switches flashes on only for pickup weapons, so only pickups need them
            // switched off here.
            if (StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponID).is_weapon_item_pickup)
            {
                image_flash1.enabled = false;
                image_flash2.enabled = false;
            }
        }
    }

    public short getCurrentNumberOfAvailableWeapons()
    {
        return current_numberOfWeaponsAvailable;
    }


    public void update_shipSelector_iconObject_flash_rotation()
    {
        // Adds the step to the current z angle and builds a pure z rotation, so any x or y
        // rotation is dropped.
        image_flash1.transform.eulerAngles = Vector3.forward * (image_flash1.transform.eulerAngles.z + flash1_rotationSpeed);
        image_flash2.transform.eulerAngles = Vector3.forward * (image_flash2.transform.eulerAngles.z + flash2_rotationSpeed);
    }

    public void update_shipSelector_iconObject_flash_scale()
    {
        // For example, at 12 s unscaled, 0.2 × 12 = 2.4, PingPong gives 0.4, and the scale is 0.8
        // + 0.2 × 0.4 = 0.88.
        flash1_scale_multiplier = Mathf.PingPong(flash1_scale_pingPongSpeed * Time.unscaledTime, 1);
        setShipSelector_iconObject_image_scale(image_flash1, flash_scale_min + (flash_scale_max - flash_scale_min) * flash1_scale_multiplier);

        flash2_scale_multiplier = Mathf.PingPong(flash2_scale_pingPongSpeed * Time.unscaledTime, 1);
        setShipSelector_iconObject_image_scale(image_flash2, flash_scale_min + (flash_scale_max - flash_scale_min) * flash2_scale_multiplier);
    }

    public void update_shipSelector_iconObject_flash_alpha()
    {
        // Unscaled time keeps the pulse running even when game time is paused.
        flash1_alpha_multiplier = Mathf.PingPong(flash1_alpha_pingPongSpeed * Time.unscaledTime, 1);
        setShipSelector_iconObject_image_alpha(image_flash1, flash_alpha_min + (flash_alpha_max - flash_alpha_min) * flash1_alpha_multiplier);

        flash2_alpha_multiplier = Mathf.PingPong(flash2_alpha_pingPongSpeed * Time.unscaledTime, 1);
        setShipSelector_iconObject_image_alpha(image_flash2, flash_alpha_min + (flash_alpha_max - flash_alpha_min) * flash2_alpha_multiplier);
    }

    public void setShipSelector_iconObject_image_scale(Image image, float scale)
    {
        // The Vector2 converts to a Vector3 with z = 0, so the image's z scale is set to 0.
        image.transform.localScale = new Vector2(scale, scale);
    }

    public void setShipSelector_iconObject_image_alpha(Image image, float alpha)
    {
        // Keeps the image's RGB and replaces only the alpha.
        image.color = new Color(image.color.r, image.color.g, image.color.b, alpha);
    }
}
