/*
 * Holds the game's shared settings as public static fields of one static class: scene names, team,
 * weapon, projectile and pickup numbers, canvas sorting orders, layer values, status and reason
 * codes, and the string keys used with Unity's PlayerPrefs. None of the fields is const or
 * readonly, so any code can reassign them, and every reader sees whatever value is current at that
 * moment. Most fields get their value from an initializer, but the layer fields have none and hold
 * 0 until something assigns them. The helper methods at the end check team numbers, item IDs and
 * terrain IDs, and turn a weapon slot index into its PlayerPrefs key.
 */
using System.Collections.Generic;
using UnityEngine;






/// <summary>
/// Static field initializers run in the order they appear in the class, and list_All_weapon_IDs
/// depends on that order because it reads the weapon ID fields declared above it.
/// </summary>
public static class FinalSettings
{

    // =================================
    // sceneNames
    // =================================

    public static string sceneName_mainMenu = "MainMenu";
    /// <summary>
    /// These names are mutable static strings rather than constants, so they cannot be used where
    /// C# needs a compile-time constant, such as a switch case label; the same holds for every
    /// other field in this class.
    /// </summary>
    public static string sceneName_testScene = "TestScene";
    public static string sceneName_serverList = "ServerList";
    public static string sceneName_multiplayerLobby = "MultiplayerLobby";
    public static string sceneName_multiplayerInGame = "MultiplayerInGame";
    public static string sceneName_shipBuilder = "ShipBuilder";
    public static string sceneName_mapMakerScene = "MapMakerScene";
    public static string sceneName_settings = "Settings";
    public static string sceneName_tutorial = "Tutorial";
    public static string sceneName_testShipScene = "TestShipScene";
    
    

    // =================================
    // Global Constant Stats
    // =================================


    public static short PixelsPerMeter = 64;
    /// <summary>
    /// PixelsPerMeter above is a short, so it can hold at most 32767, while this size is a float
    /// measured in meters; multiplying the two, a 1-meter fixture at 64 pixels per meter spans 64
    /// pixels.
    /// </summary>
    public static float shipFixtureStandardSize_inMeter = 1f;

    
    
    // ======================
    // all the teams
    // ======================


    // when modifying this value, update the SHIP_colourBlockMap_jsonValue_colour numbering as well. Those values cannot be 0
    public static byte teamNumber_Neutral = 0;
    /// <summary>
    /// The playable teams are 1 and 2, and get_is_teamNumber_a_real_team accepts only those two, so
    /// it returns false for teams 3 and 4 and for the neutral value 0.
    /// </summary>
    public static byte team1Number = 1;
    public static byte team2Number = 2;
    public static byte team3Number = 3;                                                                                                // not used
    public static byte team4Number = 4;                                                                                                // not used



    /// <summary>
    /// The special team values 97, 98 and 99 sit well above the playable range 0 to 4, so they
    /// cannot be mistaken for a team; get_is_teamNumber_a_real_team returns false for all three.
    /// </summary>
    public static byte teamNumber_spectator = 97;
    public static byte disconnectedPlayersTeamNumber = 98;                                                          // no longer used because we are removing player entities when they get disconnected from a match
    public static byte teamNumber_noTeamSelected = 99;



    // ======================
    // Various game settings
    // ======================


    // ** Note that these max number of ships is set to 20 in case we turned off the no werapon cooldown. It is not a real limit for now **
    public static int Max_Number_of_Ships_selected_for_combat = 20;            // the maximum ships you can selected for each battle



    // ==========================
    // file extension
    // ==========================

    public static string fileExtension_SavedMap = "*.map*";                                                               // don't touch the Asterisk unless you know what you are doing
    /// <summary>
    /// The asterisks on both sides make fileExtension_SavedMap a wildcard pattern rather than a
    /// literal extension; ".map4" here is the literal suffix, and it also matches that pattern.
    /// </summary>
    public static string fileExtension_SavedMap_v4 = ".map4";

    public static string fileExtension_SavedShip = "*.ship*";                                                           // don't touch the Asterisk unless you know what you are doing
    /// <summary>
    /// This mirrors the map pair above: the "*.ship*" pattern on the previous line matches the
    /// literal suffix ".ship1".
    /// </summary>
    public static string fileExtension_SavedShip_v1 = ".ship1";



    // ==========================
    // Capture The Point
    // ==========================

    public static short captureThePoint_point_state_locked = -1;
    /// <summary>
    /// The point states use a signed short so that locked can be -1 while neutral is 0, which
    /// leaves the positive values free.
    /// </summary>
    public static short captureThePoint_point_state_neutral = 0;
    public static short captureThePoint_maximum_number_of_points_allowed_in_map = 5;                        // setting this too high will cause a crash for some reason !?



    // ==========================
    // ID for team weapon
    // ==========================


    public static byte weapon_NoWeapon_EmptyWeaponSlot_itemID = 0;
    /// <summary>
    /// The weapon item IDs run from 0 to 10 with no gaps, and 0 marks an empty slot;
    /// isItemID_weapon accepts 0 through 15, so all of these values pass that check.
    /// </summary>
    public static byte weapon_LaserGun_itemID = 1;
    public static byte weapon_MissileLauncher_itemID = 2;
    public static byte weapon_IONCannon_itemID = 3;
    public static byte weapon_super_chargedLaserBeam_itemID = 4;
    public static byte weapon_BlackHoleBomb_itemID = 5;
    public static byte weapon_MineDeployer_HE_itemID = 6;
    public static byte weapon_MineDeployer_ION_itemID = 7;
    public static byte weapon_FlakCannon_itemID = 8;
    public static byte weapon_GrapplingHook_itemID = 9;
    public static byte weapon_Shockwave_Blaster_itemID = 10;
    
    /// <summary>
    /// The list copies the byte values of the fields when the class is initialized, so reassigning
    /// a weapon ID field later does not change the list. It holds nine entries and leaves out the
    /// empty-slot ID 0.
    /// </summary>
    public static List<byte> list_All_weapon_IDs = new List<byte>()
    {
        weapon_LaserGun_itemID,
        weapon_MissileLauncher_itemID,
        weapon_IONCannon_itemID,
        weapon_super_chargedLaserBeam_itemID,
        weapon_BlackHoleBomb_itemID,
        weapon_MineDeployer_HE_itemID,
        weapon_MineDeployer_ION_itemID,
        weapon_GrapplingHook_itemID,
        weapon_Shockwave_Blaster_itemID,
    };



    // ==========================
    // save data
    // ==========================

    public static byte MAP_mapPreview_supported_type_NORMAL = 1;

    /// <summary>
    /// The map preview type and the ship preview type are both 1, but they are separate fields for
    /// separate save formats, so changing one does not affect the other.
    /// </summary>
    public static byte SHIP_shipPreview_supported_type_NORMAL = 1;





    // ==============================================
    // List of the Canvas sortingOrders for all other UIs
    // The ones without a canvas tag name are using the parent canvas' sortingOrder
    // ==============================================

    public static int Canvas_Sorting_Order_FeedbackWindow = 26;
    /// <summary>
    /// Unity draws a canvas with a higher sortingOrder on top, so the feedback window at 26 covers
    /// the loading screen at 24, and the item pickup UI at 0 sits beneath everything else. Several
    /// pairs share a value: 19, 8, 6, 4 and 0 each appear twice.
    /// </summary>
    public static int Canvas_Sorting_Order_ErrorOccuredUI = 25;
    public static int Canvas_Sorting_Order_LoadingScreen = 24;
    public static int Canvas_Sorting_Order_Settings2 = 23;
    public static int Canvas_Sorting_Order_Settings = 22;
    public static int Canvas_Sorting_Order_EscMenu_UI = 21;
    public static int Canvas_Sorting_Order_ScreenMessages = 20;
    public static int Canvas_Sorting_Order_MapSelecter = 19;
    public static int Canvas_Sorting_Order_TextChat_On_Game_Ended = 19;
    public static int Canvas_Sorting_Order_GameEndedUI = 18;
    public static int Canvas_Sorting_Order_SystemScreenMessage = 17;
    public static int Canvas_Sorting_Order_MuteKickBanWindow = 16;
    public static int Canvas_Sorting_Order_Scoreboard = 15;
    public static int Canvas_Sorting_Order_TeamSelector = 14;
    public static int Canvas_Sorting_Order_SpectatingUI = 13;
    public static int Canvas_Sorting_Order_ShipSelector_unsavedChangesWindow = 12;
    public static int Canvas_Sorting_Order_ShipSelector = 11;
    public static int Canvas_Sorting_Order_GameStatusInfoBar = 10;
    public static int Canvas_Sorting_Order_ShowControlsUI = 9;
    public static int Canvas_Sorting_Order_RaceTrackUI = 8;
    public static int Canvas_Sorting_Order_Minimap = 8;
    public static int Canvas_Sorting_Order_SelfDestructLoadingBar = 7;
    public static int Canvas_Sorting_Order_TextChat_Normal = 6;
    public static int Canvas_Sorting_Order_OutsideMapBoundsWarning = 6;
    public static int Canvas_Sorting_Order_ActiveWeaponsBar = 5;
    public static int Canvas_Sorting_Order_UI_ScreenButtons = 4;
    public static int Canvas_Sorting_Order_GameOverviewPanel = 4;
    public static int Canvas_Sorting_Order_CompassArrows = 3;
    public static int Canvas_Sorting_Order_ShipNameplates = 2;                                                             // used to be CrosshairPointer
    public static int Canvas_Sorting_Order_WeaponsAimingConeUI = 1;
    public static int Canvas_Sorting_Order_ItemPickup_UI = 0;
    public static int Canvas_Sorting_Order_MapMaker_UI = 0;




    // =================================================
    // Projectile stuffs
    // =================================================
    // this overrides the value in the ScriptableObject names Player_Spacecraft_Weapon_And_Weapon_Projectile_Setting_List
#region projectile related
    public static byte projectile_laser_ID = 1;
    /// <summary>
    /// The projectile IDs use the same numbers as some weapon item IDs, so 1 is both
    /// projectile_laser_ID and weapon_LaserGun_itemID; the two kinds of ID have to be kept apart
    /// wherever both are in use.
    /// </summary>
    public static byte projectile_rocket_ID = 2;
#endregion


    // =================================================
    // CompassArrow
    // =================================================

    public static short COMPASS_ARROW_TYPE_SPAWN_AREA_TEAM_1 = 1;
    /// <summary>
    /// The spawn-area arrow types 1 and 2 have the same values as team1Number and team2Number,
    /// while the objective types jump to 100 and 200. These are shorts, not bytes like the team
    /// numbers.
    /// </summary>
    public static short COMPASS_ARROW_TYPE_SPAWN_AREA_TEAM_2 = 2;
    public static short COMPASS_ARROW_TYPE_CAPTURE_THE_POINT_POINT = 100;
    public static short COMPASS_ARROW_TYPE_SUPER_WEAPON_PICKUP_SPAWN_AREA = 200;



    // =================================================
    // SuperWeaponAreaPickup
    // =================================================

    public static byte ITEM_PICKUP_AREA_GROUP_NUMBER_NONE = 0;
    /// <summary>
    /// Group 0 means no group, and the real pickup groups are 1 to 8 in steps of one.
    /// </summary>
    public static byte ITEM_PICKUP_AREA_GROUP_NUMBER_1 = 1;
    public static byte ITEM_PICKUP_AREA_GROUP_NUMBER_2 = 2;
    public static byte ITEM_PICKUP_AREA_GROUP_NUMBER_3 = 3;
    public static byte ITEM_PICKUP_AREA_GROUP_NUMBER_4 = 4;
    public static byte ITEM_PICKUP_AREA_GROUP_NUMBER_5 = 5;
    public static byte ITEM_PICKUP_AREA_GROUP_NUMBER_6 = 6;
    public static byte ITEM_PICKUP_AREA_GROUP_NUMBER_7 = 7;
    public static byte ITEM_PICKUP_AREA_GROUP_NUMBER_8 = 8;

    // also remmeber to change the ChargedLaserBeam.cs's GetCurrentMaxChargeColorAndCurrentValue() method if we make changes to the max charge color






    // ==================================================
    // layermasks
    // ==================================================

    public static int layer_noCollision;

    /// <summary>
    /// The layer fields have no initializer, so each one holds 0 until it is assigned; code that
    /// reads one earlier gets 0 and cannot tell it apart from a value that really is 0.
    /// </summary>
    public static int layer_StaticTerrain;
    public static int layer_DynamicTerrain;

    public static int layer_SpawnPoint;

    public static int layer_Team1_Projectile;
    /// <summary>
    /// Each layer value comes as a Team1 and Team2 pair, and the other-team projectile, shield and
    /// ship values have to be set separately for each side.
    /// </summary>
    public static int layer_Team2_Projectile;

    public static int layer_Team1_Shield;
    public static int layer_Team2_Shield;

    public static int layer_Team1_SpawnAreaShield;     // invincible shield around the spawn area
    public static int layer_Team2_SpawnAreaShield;     // invincible shield around the spawn area

    public static int layer_Team1_Ship;
    public static int layer_Team2_Ship;

    public static int layer_BlackHole;






    // raycast for explosions
    public static int layer_raycastExplosion_finalLayerMaskToHit;



    // bullets
    public static int layer_projectile_collider_team1;

    /// <summary>
    /// The team 1 and team 2 projectile collider values are separate fields, so each side's bullets
    /// can be given a different value.
    /// </summary>
    public static int layer_projectile_collider_team2;

    
    // charged laser beam
    public static int layer_projectile_chargedLaserBeam_rayCast_collision_team1;

    public static int layer_projectile_chargedLaserBeam_rayCast_collision_team2;






    // grappling hook
    public static int layer_projectile_grapplingHook_collision_team1;

    /// <summary>
    /// The grappling hook has two values per team, one normal and one ending in IGNORE_SHIELDS, so
    /// the collision choice can include or leave out shields.
    /// </summary>
    public static int layer_projectile_grapplingHook_collision_IGNORE_SHIELDS_team1;




    public static int layer_projectile_grapplingHook_collision_team2;

    public static int layer_projectile_grapplingHook_collision_IGNORE_SHIELDS_team2;


    // mine deployer
    public static int layer_projectile_mineDeployer_check_for_target_layer_team1;


    /// <summary>
    /// As with the other projectile values, the mine deployer keeps a separate target-check value
    /// for each team.
    /// </summary>
    public static int layer_projectile_mineDeployer_check_for_target_layer_team2;




    // other

    public static int layer_check_for_terrain_to_place_masked_sprite_visual_effect;


    /// <summary>
    /// The bots use two raycast values per team: one for targeting line of sight and one for firing
    /// line of sight.
    /// </summary>
    public static int layer_BOT_weapon_targeting_line_of_sight_raycasting_team_1;

    public static int layer_BOT_weapon_targeting_line_of_sight_raycasting_team_2;


    public static int layer_BOT_weapon_firing_line_of_sight_raycasting_team_1;

    public static int layer_BOT_weapon_firing_line_of_sight_raycasting_team_2;




    // =====================
    // Option Category number
    // =====================

    public static byte option_category_VIDEO = 1;
    /// <summary>
    /// The option categories start at 1, so 0 is not a category.
    /// </summary>
    public static byte option_category_SOUND = 2;
    public static byte option_category_CONTROLS = 3;
    public static byte option_category_GAMEPLAY = 4;



    // =====================
    // player_ship_selection_request_reply
    // =====================

    public static byte player_ship_selection_request_reply_ACCEPTED = 0;
    /// <summary>
    /// Accepted is 0, and rejection reasons count up from 1, so a nonzero reply means the selection
    /// was rejected.
    /// </summary>
    public static byte player_ship_selection_request_reply_REJECTED_shipStorage_is_marked_for_removal = 1;
    



    // =====================
    // ConfirmationWindow requestNumber
    // =====================

    // ship builder
    public static int shipBuilder_confirmationWindowRequestNumber_removeAllBlocks = 1;
    /// <summary>
    /// The confirmation request numbers 1 to 6 are all distinct, so one handler can tell which ship
    /// builder action the user confirmed.
    /// </summary>
    public static int shipBuilder_confirmationWindowRequestNumber_pasteShip = 2;
    public static int shipBuilder_confirmationWindowRequestNumber_moveAllBlocksLeft = 3;                    // moves all blocks to the left by 1 grid
    public static int shipBuilder_confirmationWindowRequestNumber_moveAllBlocksRight = 4;
    public static int shipBuilder_confirmationWindowRequestNumber_moveAllBlocksUp = 5;
    public static int shipBuilder_confirmationWindowRequestNumber_moveAllBlocksDown = 6;




    // =====================
    // Steam discordStatus
    // =====================

    public static short steamDiscplayStatus_AtMainMenu = 0;
    /// <summary>
    /// The display statuses run from 0 to 7 as shorts, with one value for each main scene or mode.
    /// </summary>
    public static short steamDiscplayStatus_InTutorial = 1;
    public static short steamDiscplayStatus_AtShipBuilder = 2;
    public static short steamDiscplayStatus_InTestingShipScene = 3;
    public static short steamDiscplayStatus_AtServerList = 4;
    public static short steamDiscplayStatus_InGameLobby = 5;
    public static short steamDiscplayStatus_InMultiplayerGame = 6;
    public static short steamDiscplayStatus_InMapEditor = 7;




    //=================================================
    // player prefs keys
    //=================================================

    public static string PlayerPrefKey_localization_hasSetLanguageOnFirstGameStart = "localization_hasSetLanguageOnFirstGameStart";
    /// <summary>
    /// PlayerPrefs looks up a value by its exact key string, so changing one of these strings
    /// leaves the value saved under the old key unreachable, and the setting falls back to whatever
    /// default the reader supplies.
    /// </summary>
    public static string PlayerPrefKey_localization_selectedLanguageName = "localization_selectedLanguageName";


    /// <summary>
    /// These keys have no common prefix, unlike the localization keys above, but only the string
    /// itself matters to PlayerPrefs, not how the field is named.
    /// </summary>
    public static string PlayerPrefKey_lastReadPatchnoteVersion = "LastReadPatchnoteVersion";
    public static string PlayerPrefKey_lastServerNameUsed = "LastServerNameUsed";
    public static string PlayerPrefKey_lastPublicFriendsOnlyPrivate_valueUsed = "LastPublicFriendsOnlyPrivate_valueUsed";


    // shipBuilder ui
    public static string PlayerPrefKey_ShipBuilder_isNoWeaponCooldowns_in_TestShipScene = "IsNoWeaponCooldownsInTestShipScene";
    public static string PlayerPrefKey_ShipBuilder_isSpawnEnemyShips_in_TestShipScene = "IsSpawnEnemyShipsInTestShipScene";
    public static string PlayerPrefKey_ShipBuilder_isShowCenterOfMass = "ShipBuilderIsShowCenterOfMass";

    
    // setting ui
    public static string PlayerPrefKey_isVsyncOn = "IsVsyncOn";

    public static string PlayerPrefKey_Nameplate_Mode = "NameplateMode";


    public static string PlayerPrefKey_swapRotateStrafeButtons = "SwapRotateStrafeButtons";

    public static string PlayerPrefKey_isRotateCameraWithShip = "RotateCameraWithShip";

    public static string PlayerPrefKey_isReverseCameraGrip = "ReverseCameraGrip";

    public static string PlayerPrefKey_isEnableEdgePan = "EnableEdgePan";
    public static string PlayerPrefKey_EdgePanCameraSpeed = "EdgePanCameraSpeed";

    public static string PlayerPrefKey_isEnablePilotAssist = "EnablePilotAssist";

    public static string PlayerPrefKey_TextChat_isMuteAllPlayers = "TextChat_isMuteAllPlayers";

    public static string PlayerPrefKey_keybindSetting = "KeyBindSetting";

    /// <summary>
    /// Keys whose string starts with "PlayerPrefKey_" store that prefix as part of the key, so
    /// removing it from the string would mean the saved value is no longer found.
    /// </summary>
    public static string PlayerPrefKey_Display_Max_Fps = "PlayerPrefKey_Display_Max_Fps";           // -1 means unlimited

    public static string PlayerPrefKey_WeaponFixtuerAimingConeUI_AlphaValue_AimingLine = "WeaponFixtuerAimingConeUI_AlphaValue_AimingLine";
    public static string PlayerPrefKey_WeaponFixtuerAimingConeUI_AlphaValue_OuterLines = "WeaponFixtuerAimingConeUI_AlphaValue_OuterLines";
    public static string PlayerPrefKey_WeaponFixtuerAimingConeUI_AlphaValue_Arc = "WeaponFixtuerAimingConeUI_AlphaValue_Arc";




    public static string PlayerPrefKey_Map_and_minimap_is_display_minimap = "Map_and_minimap_is_display_minimap";
    public static string PlayerPrefKey_Map_and_minimap_minimapSize = "Map_and_minimap_minimapSize";
    public static string PlayerPrefKey_Map_and_minimap_minimap_background_alpha = "Map_and_minimap_minimap_background_alpha";
    public static string PlayerPrefKey_Map_and_minimap_minimap_terrain_alpha = "Map_and_minimap_minimap_terrain_alpha";
    /// <summary>
    /// The string for this key carries the "PlayerPrefKey_" prefix while the other minimap keys
    /// around it do not, and the stored key is exactly the string as written.
    /// </summary>
    public static string PlayerPrefKey_Map_and_minimap_minimap_spacecraft_radar_range_alpha = "PlayerPrefKey_Map_and_minimap_minimap_spacecraft_radar_range_alpha";
    public static string PlayerPrefKey_Map_and_minimap_is_open_map_instantly = "Map_and_minimap_is_open_map_instantly";


    /// <summary>
    /// Under the scaling described in the trailing comments, a UI size of 0.75 would be saved as
    /// the integer 750 and has to be divided by 1000 when read back.
    /// </summary>
    public static string PlayerPrefKey_Game_Overview_UI_Size = "PlayerPrefKey_Game_Overview_UI_Size";                                                // already multiplied by 1000, so the format is an int now (2 decimal place)
    public static string PlayerPrefKey_Game_Overview_UI_Opacity = "PlayerPrefKey_Game_Overview_UI_Opacity";                                                // already multiplied by 1000, so the format is an int now (unit: 1%)


    public static string PlayerPrefKey_CompassArrow_UI_Size = "PlayerPrefKey_CompassArrow_UI_Size";                                                // already multiplied by 1000, so the format is an int now (2 decimal place)
    public static string PlayerPrefKey_CompassArrow_UI_Opacity = "PlayerPrefKey_CompassArrow_UI_Opacity";                                                // already multiplied by 1000, so the format is an int now (unit: 1%)


    public static string PlayerPrefKey_Weapon_Activation_Panel_UI_Size = "PlayerPrefKey_Weapon_Activation_Panel_UI_Size";                                                // already multiplied by 1000, so the format is an int now (2 decimal place)
    public static string PlayerPrefKey_Weapon_Activation_Panel_UI_Opacity = "PlayerPrefKey_Weapon_Activation_Panel_UI_Opacity";                                                // already multiplied by 1000, so the format is an int now (unit: 1%)
    /// <summary>
    /// This key and the self-destruct reminder key below are not marked as scaled like the size and
    /// opacity keys next to them.
    /// </summary>
    public static string PlayerPrefKey_Weapon_Activation_Panel_UI_Set_position_to_center_of_screen = "PlayerPrefKey_Weapon_Activation_Panel_UI_Set_position_to_center_of_screen";


    public static string PlayerPrefKey_Player_Action_Helper_UI_Size = "PlayerPrefKey_Player_Action_Helper_UI_Size";                                                // already multiplied by 1000, so the format is an int now (2 decimal place)
    public static string PlayerPrefKey_Player_Action_Helper_UI_Opacity = "PlayerPrefKey_Player_Action_Helper_UI_Opacity";                                                // already multiplied by 1000, so the format is an int now (unit: 1%)
    public static string PlayerPrefKey_Player_Action_Helper_UI_Enable_Self_Destruct_Reminder = "PlayerPrefKey_Player_Action_Helper_UI_Enable_Self_Destruct_Reminder";


    public static string PlayerPrefKey_BackgroundSettings_isRandomBackgroundEveryMatch = "BackgroundSettings_IsRandomBackgroundEveryMatch";
    public static string PlayerPrefKey_BackgroundSettings_isShowForegroundObjects = "BackgroundSettings_IsShowForegroundObjects";
    public static string PlayerPrefKey_BackgroundSettings_LastSelectedBackgroundIndex = "BackgroundSettings_LastSelectedBackgroundIndex";
    public static string PlayerPrefKey_BackgroundSettings_LastSelectedForegroundIndex = "BackgroundSettings_LastSelectedForegroundIndex";


    /// <summary>
    /// The visual effect key strings are in upper case, and PlayerPrefs keys are compared exactly,
    /// so the case has to match when reading.
    /// </summary>
    public static string PlayerPrefKey_VisualEffects_IS_ENABLE_LONG_LASTING_VISUAL_EFFECTS_ON_TERRAIN = "IS_ENABLE_LONG_LASTING_VISUAL_EFFECTS_ON_TERRAIN";

    public static string PlayerPrefKey_VisualEffects_IS_ENABLE_GRAPPLING_HOOK_WIRE_WAVE_EFFECT = "IS_ENABLE_GRAPPLING_HOOK_WIRE_WAVE_EFFECT";



    public static string PlayerPrefKey_Audio_MasterVolume = "Audio_MasterVolume";



    // Ship Builder
    public static string PlayerPrefKey_ShipBuilder_IsVerticalMirror_Toggled = "ShipBuilder_IsVerticalMirror_Toggled";
    public static string PlayerPrefKey_ShipBuilder_IsHorizontalMirror_Toggled = "ShipBuilder_IsHorizontalMirror_Toggled";


    // ship selecter / UI
    public static string PlayerPrefKey_ShipSelecter_LastSelectedShipPath = "ShipSelecter_LastSelectedShipPath";


    // map selecter
    public static string PlayerPrefKey_MapSelecter_LastSelectedMapPath = "MapSelecter_LastSelectedMapPath";



    /// <summary>
    /// The auto-save toggle for maps has its own key, separate from the map selecter path above.
    /// </summary>
    public static string PlayerPrefKey_MapManager_Toggle_AutoSaveMaps = "MapManager_Toggle_AutoSaveMaps";






    // Test Ship Scene specific weapon preferences
    public static string PlayerPrefKey_TestShipScene_PreferredWeapon_WeaponIndex_0 = "TestShipScene_PreferredWeapon_WeaponIndex_0";
    /// <summary>
    /// There are ten slot keys, numbered 0 to 9, and
    /// getPlayerPrefKey_TestShipScene_PreferredWeapon_WeaponIndex maps an index to one of them.
    /// </summary>
    public static string PlayerPrefKey_TestShipScene_PreferredWeapon_WeaponIndex_1 = "TestShipScene_PreferredWeapon_WeaponIndex_1";
    public static string PlayerPrefKey_TestShipScene_PreferredWeapon_WeaponIndex_2 = "TestShipScene_PreferredWeapon_WeaponIndex_2";
    public static string PlayerPrefKey_TestShipScene_PreferredWeapon_WeaponIndex_3 = "TestShipScene_PreferredWeapon_WeaponIndex_3";
    public static string PlayerPrefKey_TestShipScene_PreferredWeapon_WeaponIndex_4 = "TestShipScene_PreferredWeapon_WeaponIndex_4";
    public static string PlayerPrefKey_TestShipScene_PreferredWeapon_WeaponIndex_5 = "TestShipScene_PreferredWeapon_WeaponIndex_5";
    public static string PlayerPrefKey_TestShipScene_PreferredWeapon_WeaponIndex_6 = "TestShipScene_PreferredWeapon_WeaponIndex_6";
    public static string PlayerPrefKey_TestShipScene_PreferredWeapon_WeaponIndex_7 = "TestShipScene_PreferredWeapon_WeaponIndex_7";
    public static string PlayerPrefKey_TestShipScene_PreferredWeapon_WeaponIndex_8 = "TestShipScene_PreferredWeapon_WeaponIndex_8";
    public static string PlayerPrefKey_TestShipScene_PreferredWeapon_WeaponIndex_9 = "TestShipScene_PreferredWeapon_WeaponIndex_9";



    // Feedback
    public static string PlayerPrefKey_Feedback_submission_unix_time_1 = "PlayerPrefKey_Feedback_submission_unix_time_1";
    /// <summary>
    /// The three feedback keys each store one submission time, numbered 1 to 3.
    /// </summary>
    public static string PlayerPrefKey_Feedback_submission_unix_time_2 = "PlayerPrefKey_Feedback_submission_unix_time_2";
    public static string PlayerPrefKey_Feedback_submission_unix_time_3 = "PlayerPrefKey_Feedback_submission_unix_time_3";





    //=================================================
    // server status 
    //=================================================

    public static int ServerStatus_InLobby = 100;
    /// <summary>
    /// The server status values start at 100 and count up by one, in the order lobby, starting, in
    /// progress, overtime, ending.
    /// </summary>
    public static int ServerStatus_GameStarting = 101;
    public static int ServerStatus_GameInProgress = 102;
    public static int ServerStatus_GameInProgress_overtime = 103;
    public static int ServerStatus_GameEnding = 104;
    



    //=================================================
    // System screenMessage Reason
    //=================================================

    public static int SystemScreenMessage_WeaponWarning_TryingToFireDeactivatedWeapon = 1;
    /// <summary>
    /// The screen message reasons start at 1, so 0 is not a valid reason.
    /// </summary>
    public static int SystemScreenMessage_WeaponWarning_TryingToFireWeaponCloseToShipSpawnPoint = 2;



    //=================================================
    // PlayerReadyStatus
    //=================================================


    public static int CancelReadyStatusReason_PlayerConnected = 1;                                              // this should be a unique value, not the same value as any other possible reasons         
    /// <summary>
    /// The cancel reasons 1 to 6 are distinct, as the comment on the first one requires.
    /// </summary>
    public static int CancelReadyStatusReason_PlayerDisconnected = 2;
    public static int CancelReadyStatusReason_PlayerChangedTeam = 3;
    public static int CancelReadyStatusReason_MapChanged = 4;

    public static int CancelReadyStatusReason_GameObjectiveSettingsChanged = 5;
    public static int CancelReadyStatusReason_AdvancedGameSettingsChanged = 6;





    //=================================================
    // canPlayersJoinGameInProgress
    //=================================================

    public static byte canPlayersJoinGameInProgress_number_anyoneCanJoin = 1;
    /// <summary>
    /// The join policy values start at 1, so 0 matches none of the three policies.
    /// </summary>
    public static byte canPlayersJoinGameInProgress_number_reconnectOnly = 2;
    public static byte canPlayersJoinGameInProgress_number_noJoiningGameInProgress = 3;



    //=================================================
    // Ban list
    //=================================================
    public static int BanList_Max_number_of_banned_players = 5;




    //=================================================
    // pathfinding grid graph ID/name
    //=================================================

    public static string GRID_GRAPH_NAME_BOT_ENTITIES_MEDIUM_SIZE = "GridGraph_Bots_Medium_Size";
    /// <summary>
    /// The grid graph names are plain strings: one for medium-size bots and one for each team.
    /// </summary>
    public static string GRID_GRAPH_NAME_TEAM_1 = "GridGraph_Team1";
    public static string GRID_GRAPH_NAME_TEAM_2 = "GridGraph_Team2";





    //=====================================================================
    // helper methods
    //=====================================================================

    #region helper methods
    public static bool get_is_teamNumber_a_real_team(byte teamNumber)                                               // a real team is team 1 or team 2
    {
        // The comparison reads team1Number and team2Number at call time, so if either field is
        // reassigned, the result follows the new value. For example, 1 gives true, while 0, 3 and
        // 99 give false.
        if (teamNumber == team1Number || teamNumber == team2Number)
        {
            return true;
        }

        else
        {
            return false;
        }
    }


    public static bool isItemID_weapon(byte itemID)
    {
        // Because the byte parameter can never be negative, the lower-bound test always passes, so
        // the method returns true for 0 through 15 and false for 16 to 255. For example, 10 gives
        // true and 16 gives false.
        if (itemID >= 0 && itemID <= 15) return true;

        else return false;
    }


    public static bool IS_TERRAIN_ID_CAPTURE_THE_POINT_POINT(short terrainID)
    {
        // Only these five short values count as capture points, so 2101 gives true while 2102
        // gives false. The values are written directly here and not taken from fields.
        if (terrainID == 100 ||             // P1-100.tpoint 
            terrainID == 1100 ||            // P2-100.tpoint
            terrainID == 2100 ||            // P3-100.tpoint
            terrainID == 2101 ||            // P4-100.tpoint
            terrainID == 3000)              // M1-100.tpoint
        {
            return true;
        }
        
        else return false;
    }



    /// <summary>
    /// Indexes 0 to 9 return the matching key field, so 3 returns
    /// PlayerPrefKey_TestShipScene_PreferredWeapon_WeaponIndex_3. Any other index, including 10 or
    /// -1, returns null, which the caller has to handle.
    /// </summary>
    public static string getPlayerPrefKey_TestShipScene_PreferredWeapon_WeaponIndex(int weaponIndex)
    {
        // This method is due to unity's poor implementation of the playerPref. We cannot interate all saved playerpref, hence, we have to handle all possible stuffs manually
        // This method should be updated if you are adding more weapons slot ot the ship

        if (weaponIndex == 0) return PlayerPrefKey_TestShipScene_PreferredWeapon_WeaponIndex_0;
        else if (weaponIndex == 1) return PlayerPrefKey_TestShipScene_PreferredWeapon_WeaponIndex_1;
        else if (weaponIndex == 2) return PlayerPrefKey_TestShipScene_PreferredWeapon_WeaponIndex_2;
        else if (weaponIndex == 3) return PlayerPrefKey_TestShipScene_PreferredWeapon_WeaponIndex_3;
        else if (weaponIndex == 4) return PlayerPrefKey_TestShipScene_PreferredWeapon_WeaponIndex_4;
        else if (weaponIndex == 5) return PlayerPrefKey_TestShipScene_PreferredWeapon_WeaponIndex_5;
        else if (weaponIndex == 6) return PlayerPrefKey_TestShipScene_PreferredWeapon_WeaponIndex_6;
        else if (weaponIndex == 7) return PlayerPrefKey_TestShipScene_PreferredWeapon_WeaponIndex_7;
        else if (weaponIndex == 8) return PlayerPrefKey_TestShipScene_PreferredWeapon_WeaponIndex_8;
        else if (weaponIndex == 9) return PlayerPrefKey_TestShipScene_PreferredWeapon_WeaponIndex_9;
        else return null;
    }

    #endregion
}
