// This class holds the icons on the bottom left corner for active weapons that are equipped.

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using pelverio;
using TMPro;


/// <summary>
/// One equipped weapon ID on the bar: hotkey, colours for activated and not, one cooldown bar per
/// fixture using this ID, and deployed-mine count.
/// </summary>
public class ActiveWeaponIDGroup : MonoBehaviour
{
    // ----------------------------------------------------------------
    // Variables

    // Need the prefab for displaying the cooldown
    [Header("Prefabs")]
    [SerializeField] GameObject pf_WeaponSelectionGroup_CooldownBar = null;

    [Header("UI stuff")]
    // Need the following images
    [SerializeField] private Image background   = null;
    [SerializeField] private Image frame        = null;
    [SerializeField] private Image weaponIcon   = null;

    // We need to know what number the hotkey refers to
    [SerializeField] private TMP_Text text_hotkey   = null;

    // This is used for weapons that have a maximum number of projectiles that can be deployed
    [SerializeField] private TMP_Text text_number_of_projectiles   = null;

    // We need to manage the cooldown bars that gets created for fixtures that have the "WeaponSelectionGroup_CooldownBar"
    [SerializeField] private RectTransform rt_cooldownBar_Area = null;

    [Header("Colors when activated")]
    // Colors when activated
    [SerializeField] private Color color_activeWeaponsBar_background_activated     = Color.white;
    [SerializeField] private Color color_activeWeaponsBar_frame_activated          = Color.white; 
    [SerializeField] private Color color_activeWeaponsBar_weaponIcon_activated     = Color.white;
    [SerializeField] private Color color_activeWeaponsBar_textHotKey_activated     = Color.white;

    [Header("Colors when deactivated")]
    // Colors when deactivated
    [SerializeField] private Color color_activeWeaponsBar_background_deactivated     = Color.white;
    [SerializeField] private Color color_activeWeaponsBar_frame_deactivated          = Color.white; 
    [SerializeField] private Color color_activeWeaponsBar_weaponIcon_deactivated     = Color.white;
    [SerializeField] private Color color_activeWeaponsBar_textHotKey_deactivated     = Color.white;

    // Other variables
    [Header("Variables")]
    private bool isEnabled;             // Should this weapon fire when keypress is detected?
    private short weaponID;
    private bool isActivated;           // Is this icon activated or deactivated?
    private int hotkeyNumber;

    // Minor spacing between cooldown fill bars
    float space_between_cooldown_bars               = 2;

    // Prefab instances created based on the number of ShipFixtures_Weapons equipped for this weapon_ID
    List<ShipFixture_Weapon> list_weapon_fixtures_using_this_weapon_ID = null;
    List<WeaponSelectionGroup_CooldownBar> list_WeaponSelectionGroup_CooldownBars = null;


    private void Awake()
    {
        // The lists are made in Awake, so the Add and Create methods need it to have run first.
        list_weapon_fixtures_using_this_weapon_ID   = new List<ShipFixture_Weapon>();
        list_WeaponSelectionGroup_CooldownBars      = new List<WeaponSelectionGroup_CooldownBar>();
    }


    // Returns a bool to see if this ActiveWeaponIDGroup class is currently activated
    public bool getIsActivated()
    {
        return isActivated;
    }

    // This function gets the currently assigned weapon ID
    public short getWeaponID()
    {
        return weaponID;
    }

    // This function sets a new weapon ID, this is usually called when initially creating the class
    public void setWeaponID(short weaponID)
    {
        this.weaponID = weaponID;
        weaponIcon.sprite = GameMaster.GM.getWeaponIcon_byWeaponID(weaponID);

        // If the weapon has a maximum number of projectiles that can be deployed, update thje icon accordingly
        if (StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(weaponID).max_number_of_projectiles_deployed_per_weapon.value > 0)
        {
            // The count needs the local player's active ship with its weapon manager to exist when
            // the weapon ID is set.
            Update_number_of_projectiles_in_weapon_group_text();
            text_number_of_projectiles.enabled = true;
        }
        else
        {
            text_number_of_projectiles.enabled = false;
        }
    }

    // This function sets a new hotkeyNumber, this is usually called when initially creating the class
    public void setHotkeyNumber(int hotkeyNumber)
    {
        this.hotkeyNumber = hotkeyNumber;
        string hotkeyString = "[" + hotkeyNumber.ToString() + "]";
        text_hotkey.text = hotkeyString;
    }

    // This function sets whether this weapon group is activated and updates its colors
    public void setIsWeaponGroupActivated(bool isActivate)
    {
        isActivated = isActivate;
        setIconAndColors();
    }


    // This function toggles the activated/deactivated state of the weapon icon group
    public void toggleWeaponGroupActivated()
    {
        if (isActivated)            setIsWeaponGroupActivated(false);
        else if (!isActivated)      setIsWeaponGroupActivated(true);
    }


    // This function colorizes the current active weapon based on if it's activated or not
    public void setIconAndColors()
    {
        // Colorize activated colors
        if (isActivated)
        {
            background.color        = color_activeWeaponsBar_background_activated;
            frame.color             = color_activeWeaponsBar_frame_activated; 
            weaponIcon.color        = color_activeWeaponsBar_weaponIcon_activated;
            text_hotkey.color       = color_activeWeaponsBar_textHotKey_activated; 
        }
        // Colorize deactivated colors
        else
        {
            background.color        = color_activeWeaponsBar_background_deactivated;
            frame.color             = color_activeWeaponsBar_frame_deactivated; 
            weaponIcon.color        = color_activeWeaponsBar_weaponIcon_deactivated;
            text_hotkey.color       = color_activeWeaponsBar_textHotKey_deactivated; 
        }
    }


    public void hideUIOnGameEnd()
    {
        background.enabled = false;
        frame.enabled = false;
        weaponIcon.enabled = false;
        text_hotkey.enabled = false;
        text_number_of_projectiles.enabled = false;
    }

    


    public void Update_number_of_projectiles_in_weapon_group_text()
    {
        // -9999 stays as the count for any capped weapon other than the two mine deployers.
        int text_number_of_projectiles_deployed = -9999;
        int text_number_of_projectiles_deployed_maximum = GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().weaponManager.getShipProjectileManager().Get_max_number_of_projectile_deployments_allowed_for_this_ship(weaponID);
        
        if (weaponID == FinalSettings.weapon_MineDeployer_HE_itemID)
        {
            text_number_of_projectiles_deployed = GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().weaponManager.getShipProjectileManager().Get_list_projectiesOwnedByShip_MineDeployer_HE().Count;
        }
        else if (weaponID == FinalSettings.weapon_MineDeployer_ION_itemID)
        {
            text_number_of_projectiles_deployed = GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().weaponManager.getShipProjectileManager().Get_list_projectiesOwnedByShip_MineDeployer_ION().Count;
        }

        // Shown as deployed over the cap, e.g. "3/5".
        text_number_of_projectiles.text = text_number_of_projectiles_deployed.ToString() + "/" + text_number_of_projectiles_deployed_maximum.ToString();
    }


    public void Add_WeaponFixture_to_list(ShipFixture_Weapon shipFixture_Weapon)
    {
        list_weapon_fixtures_using_this_weapon_ID.Add(shipFixture_Weapon);
    }
    
    
    public void Destroy_all_CooldownBars()
    {
        // Counting down from the end, each bar's GameObject is destroyed before both lists are
        // cleared; the fixture list is emptied too, so fixtures must be added again before
        // Create_all_CooldownBars.
        for (int ii = list_WeaponSelectionGroup_CooldownBars.Count; ii > 0; ii--)
        {
            GameObject.Destroy(list_WeaponSelectionGroup_CooldownBars[ii-1].gameObject);
        }
        list_WeaponSelectionGroup_CooldownBars.Clear();
        list_weapon_fixtures_using_this_weapon_ID.Clear();
    }

    public void Destroy_CooldownBar(WeaponSelectionGroup_CooldownBar weaponSelectionGroup_CooldownBar)
    {
        // The fixture is removed together with its bar so a later Create_all_CooldownBars does not
        // rebuild it.
        list_weapon_fixtures_using_this_weapon_ID.Remove(weaponSelectionGroup_CooldownBar.Get_ShipFixture_Weapon());
        list_WeaponSelectionGroup_CooldownBars.Remove(weaponSelectionGroup_CooldownBar);
        GameObject.Destroy(weaponSelectionGroup_CooldownBar.gameObject);
    }
    
    
    public void Create_all_CooldownBars()
    {
        // Let's do some math so that each of these cooldown bars take up a proper amount of space in the weaponSelectionGroup_cooldownBar_area.
        if (list_weapon_fixtures_using_this_weapon_ID.Count == 0)
        {
            // With no fixtures nothing is made, which also keeps the width from dividing by zero.
            return;
        }
        
        int number_of_cooldown_bars = list_weapon_fixtures_using_this_weapon_ID.Count;
        // The start positions divide the full width, while each width leaves gaps out. Width 100
        // with 3 bars: bars start at 0, 33.3 and 66.7 and are (100 - 4) / 3 = 32 wide, so each gap
        // is about 1.3, not 2.
        float spawning_area_subdivided_by_number_of_bars = rt_cooldownBar_Area.rect.width / number_of_cooldown_bars;
        float cooldown_bar_width = (rt_cooldownBar_Area.rect.width - (space_between_cooldown_bars*number_of_cooldown_bars - space_between_cooldown_bars)) / number_of_cooldown_bars;
        
        int currentNumber = 0;
        foreach (ShipFixture_Weapon shipFixture_Weapon in list_weapon_fixtures_using_this_weapon_ID)
        {
            // Bars are parented under the area, so their positions are relative to it.
            GameObject newCooldownBar = GameObject.Instantiate(pf_WeaponSelectionGroup_CooldownBar, rt_cooldownBar_Area);
            newCooldownBar.GetComponent<RectTransform>().anchoredPosition = new Vector3(spawning_area_subdivided_by_number_of_bars * currentNumber,   0, 0);
            newCooldownBar.GetComponent<RectTransform>().sizeDelta = new Vector2(cooldown_bar_width,     rt_cooldownBar_Area.rect.height);
            
            WeaponSelectionGroup_CooldownBar weaponSelectionGroup_CooldownBar = newCooldownBar.GetComponent<WeaponSelectionGroup_CooldownBar>();
            weaponSelectionGroup_CooldownBar.init(shipFixture_Weapon, this);
            list_WeaponSelectionGroup_CooldownBars.Add(weaponSelectionGroup_CooldownBar);
            currentNumber++;
        }
    }
    
    
    public void Update_CooldownBars()
    {
        // Counting down from the end keeps indexes valid when Destroy_CooldownBar removes an item
        // during the loop.
        int ii = list_WeaponSelectionGroup_CooldownBars.Count;
        while (ii > 0)
        {
            // A bar whose fixture is gone or destroyed is removed instead of updated.
            if ((list_WeaponSelectionGroup_CooldownBars[ii-1].Get_ShipFixture_Weapon() == null) || 
                (list_WeaponSelectionGroup_CooldownBars[ii-1].Get_ShipFixture_Weapon().shipFixture.isDestroyed))
            {
                Destroy_CooldownBar(list_WeaponSelectionGroup_CooldownBars[ii-1]);
            }
            else list_WeaponSelectionGroup_CooldownBars[ii-1].update();

            ii--;
        }
    }
}
