/*
 * Shows one weapon type's base settings in the multiplayer lobby and sends the host's edits to the
 * networked server settings. Set_Weapon_Type_and_default_struct_Weapon_BaseSettings has to run
 * before Set_default_setting_values_AND_set_listeners_to_settings, because the weapon type and the
 * default struct it stores feed the widget defaults, the input fallbacks and the networked
 * lookups. OnValueChanged handlers only reformat the text as it is typed. OnEndEdit and toggle
 * handlers parse the value, show it locally, then write back a copy of the current synced struct
 * with one field changed. updateMultiplayerLobbyUI_Weapon runs the other way, pushing synced
 * values into the widgets.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Mirror;

public class MultiplayerLobbyUI_Weapon : MonoBehaviour
{
  /// <summary>
  /// Chooses which weapon entry of the networked weapon settings every read and write in this panel
  /// uses.
  /// </summary>
  private Enum_Weapon_Type enum_weaponType;
  /// <summary>
  /// Gives each widget its starting value, and gives the parsing helpers the per-field setting they
  /// fall back on.
  /// </summary>
  private Struct_Settings_Weapon default_struct_Weapon_BaseSettings;

  [Header("BASE WEAPON SETTINGS")]
  [SerializeField] private MultiplayerLobby_Setting_Toggle is_weapon_powerup_item;
  /// <summary>
  /// The Inspector may leave any of these widgets unassigned; every access below checks for null,
  /// so a panel can show only a subset of fields.
  /// </summary>
  [SerializeField] private MultiplayerLobby_Setting_InputField number_of_starting_weapons;
  [SerializeField] private MultiplayerLobby_Setting_InputField aimCone_angle_in_degrees;
  [SerializeField] private MultiplayerLobby_Setting_InputField magazine_capacity;
  [SerializeField] private MultiplayerLobby_Setting_InputField recharge_ammo_time;
  [SerializeField] private MultiplayerLobby_Setting_InputField time_between_shots;
  [SerializeField] private MultiplayerLobby_Setting_InputField max_number_of_projectiles_deployed_per_weapon;

  /// <summary>
  /// Stores the weapon type and defaults only; it touches no widget, so call it before the defaults
  /// are applied.
  /// </summary>
  public void Set_Weapon_Type_and_default_struct_Weapon_BaseSettings(Enum_Weapon_Type enum_weaponType,
                                                                      Struct_Settings_Weapon default_struct_Weapon_BaseSettings)
  {
    this.enum_weaponType = enum_weaponType;
    this.default_struct_Weapon_BaseSettings = default_struct_Weapon_BaseSettings;
  }

  /// <summary>
  /// Each widget receives its default from the stored struct plus its handlers; input fields also
  /// receive a label key as the last argument.
  /// </summary>
  public void Set_default_setting_values_AND_set_listeners_to_settings()
  {
    is_weapon_powerup_item?.Set_default_value_and_listeners(default_struct_Weapon_BaseSettings.is_weapon_item_pickup,
                                                            OnToggle_is_weapon_powerup_item);
    // Unlike the other fields, this label uses the weapon's own name localization key rather than
    // a shared StringSettings constant.
    number_of_starting_weapons?.Set_default_value_and_listeners(default_struct_Weapon_BaseSettings.number_of_starting_weapons,
                                                                OnValueChanged_number_of_starting_weapons,
                                                                OnEndEdit_number_of_starting_weapons,
                                                                default_struct_Weapon_BaseSettings.weapon_name_localization_key);
    aimCone_angle_in_degrees?.Set_default_value_and_listeners(default_struct_Weapon_BaseSettings.aimCone_angle_in_degrees,
                                                              OnValueChanged_aimCone_angle_in_degrees,
                                                              OnEndEdit_aimCone_angle_in_degrees,
                                                              StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_BASE_RANGE_OF_MOTION);
    magazine_capacity?.Set_default_value_and_listeners(default_struct_Weapon_BaseSettings.magazine_capacity,
                                                        OnValueChanged_magazine_capacity,
                                                        OnEndEdit_magazine_capacity,
                                                        StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_BASE_MAGAZINE_CAPACITY);
    recharge_ammo_time?.Set_default_value_and_listeners(default_struct_Weapon_BaseSettings.recharge_ammo_time,
                                                        OnValueChanged_recharge_ammo_time,
                                                        OnEndEdit_recharge_ammo_time,
                                                        StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_BASE_RECHARGE_AMMO_TIME);
    time_between_shots?.Set_default_value_and_listeners(default_struct_Weapon_BaseSettings.time_between_shots,
                                                        OnValueChanged_time_between_shots,
                                                        OnEndEdit_time_between_shots,
                                                        StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_BASE_TIME_BETWEEN_SHOTS);
    max_number_of_projectiles_deployed_per_weapon?.Set_default_value_and_listeners(default_struct_Weapon_BaseSettings.max_number_of_projectiles_deployed_per_weapon,
                                                                                    OnValueChanged_max_number_of_projectiles_deployed_per_weapon,
                                                                                    OnEndEdit_max_number_of_projectiles_deployed_per_weapon,
                                                                                    StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_BASE_MAX_PROJECTILES_PER_WEAPON);
  }

  /// <summary>
  /// Converts each synced number to text, because the input-field setters take strings, and goes
  /// through the same setters the handlers use, so the pickup toggle also updates the
  /// starting-weapons field.
  /// </summary>
  public void updateMultiplayerLobbyUI_Weapon(Struct_Networked_ServerSettings_Weapon_BaseSettings baseSettings)
  {
    Set_is_weapon_powerup_item(baseSettings.is_weapon_item_pickup);
    Set_number_of_starting_weapons(baseSettings.number_of_starting_weapons.ToString());
    Set_aimCone_angle_in_degrees(baseSettings.aimCone_angle_in_degrees.ToString());
    Set_magazine_capacity(baseSettings.magazine_capacity.ToString());
    Set_recharge_ammo_time(baseSettings.recharge_ammo_time.ToString());
    Set_time_between_shots(baseSettings.time_between_shots.ToString());
    Set_max_number_of_projectiles_deployed_per_weapon(baseSettings.max_number_of_projectiles_deployed_per_weapon.ToString());
  }

  /// <summary>
  /// A weapon that is an item pickup has its starting-weapons field locked: true makes that input
  /// non-interactable, false unlocks it.
  /// </summary>
  public void Set_is_weapon_powerup_item(bool input_bool)
  {
    is_weapon_powerup_item?.Set_new_current_value(input_bool);
    if(number_of_starting_weapons != null)
    {
      number_of_starting_weapons.Get_tmp_InputField().interactable = !input_bool;
    }
  }

  public void Set_number_of_starting_weapons(string input_string)
  {
    number_of_starting_weapons?.Set_new_current_value(input_string);
  }

  public void Set_aimCone_angle_in_degrees(string input_string)
  {
    aimCone_angle_in_degrees?.Set_new_current_value(input_string);
  }

  public void Set_magazine_capacity(string input_string)
  {
    magazine_capacity?.Set_new_current_value(input_string);
  }

  public void Set_recharge_ammo_time(string input_string)
  {
    recharge_ammo_time?.Set_new_current_value(input_string);
  }
  public void Set_time_between_shots(string input_string)
  {
    time_between_shots?.Set_new_current_value(input_string);
  }
  public void Set_max_number_of_projectiles_deployed_per_weapon(string input_string)
  {
    max_number_of_projectiles_deployed_per_weapon?.Set_new_current_value(input_string);
  }

  /// <summary>
  /// The toggle commits straight away, so it is gated by the stricter end-edit check rather than
  /// the value-changed one.
  /// </summary>
  public void OnToggle_is_weapon_powerup_item(bool input_bool)
  {
    if(!Get_is_OnEndEdit_available()) return;
    Set_is_weapon_powerup_item(input_bool); //just set the setting to have it show the new setting change while players wait for sync var hook call
    // A new struct is filled from the current synced settings for this weapon type, so every field
    // except the toggled one keeps its synced value.
    Struct_Networked_ServerSettings_Weapon_BaseSettings newStruct = new Struct_Networked_ServerSettings_Weapon_BaseSettings();
    newStruct.Copy_and_apply_settings_to_this(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_SyncVar_Struct_Networked_ServerSettings_Weapon_BaseSettings(enum_weaponType));
    newStruct.is_weapon_item_pickup = input_bool;
    // Only this weapon type's entry is replaced; the UI matches the network only after the sync
    // var hook brings the value back through updateMultiplayerLobbyUI_Weapon.
    GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_SyncVar_Struct_Networked_ServerSettings_Weapon_BaseSettings(newStruct, enum_weaponType);
  }

  /// <summary>
  /// Runs on every keystroke, but only while this instance is the server; the helper gets the typed
  /// text and this field's default setting, and its result is written back into the field.
  /// </summary>
  public void OnValueChanged_number_of_starting_weapons(string _string)
  {
    if(!Get_is_OnValueChanged_available()) return;
    Set_number_of_starting_weapons(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_struct_Weapon_BaseSettings.number_of_starting_weapons));
  }

  /// <summary>
  /// The parsed value is a byte because the helper's return type follows the field's default
  /// setting; showing number.ToString() replaces whatever the user typed with the value that will
  /// be synced.
  /// </summary>
  public void OnEndEdit_number_of_starting_weapons(string _string)
  {
    if(!Get_is_OnEndEdit_available()) return;
    byte number = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_struct_Weapon_BaseSettings.number_of_starting_weapons);
    Set_number_of_starting_weapons(number.ToString()); //just set the setting to have it show the new setting change while players wait for sync var hook call
    Struct_Networked_ServerSettings_Weapon_BaseSettings newStruct = new Struct_Networked_ServerSettings_Weapon_BaseSettings();
    // Copying the synced struct first keeps the other base settings from being reset when only the
    // starting-weapons count is committed.
    newStruct.Copy_and_apply_settings_to_this(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_SyncVar_Struct_Networked_ServerSettings_Weapon_BaseSettings(enum_weaponType));
    newStruct.number_of_starting_weapons = number;
    GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_SyncVar_Struct_Networked_ServerSettings_Weapon_BaseSettings(newStruct, enum_weaponType);
  }

  public void OnValueChanged_aimCone_angle_in_degrees(string _string)
  {
    if(!Get_is_OnValueChanged_available()) return;
    Set_aimCone_angle_in_degrees(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_struct_Weapon_BaseSettings.aimCone_angle_in_degrees));
  }

  public void OnEndEdit_aimCone_angle_in_degrees(string _string)
  {
    if(!Get_is_OnEndEdit_available()) return;
    // Aim cone angles are parsed as short, matching the type of the default setting passed in.
    short number = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_struct_Weapon_BaseSettings.aimCone_angle_in_degrees);
    Set_aimCone_angle_in_degrees(number.ToString()); //just set the setting to have it show the new setting change while players wait for sync var hook call
    Struct_Networked_ServerSettings_Weapon_BaseSettings newStruct = new Struct_Networked_ServerSettings_Weapon_BaseSettings();
    newStruct.Copy_and_apply_settings_to_this(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_SyncVar_Struct_Networked_ServerSettings_Weapon_BaseSettings(enum_weaponType));
    newStruct.aimCone_angle_in_degrees = number;
    GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_SyncVar_Struct_Networked_ServerSettings_Weapon_BaseSettings(newStruct, enum_weaponType);
  }

  public void OnValueChanged_magazine_capacity(string _string)
  {
    if(!Get_is_OnValueChanged_available()) return;
    Set_magazine_capacity(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_struct_Weapon_BaseSettings.magazine_capacity));
  }

  public void OnEndEdit_magazine_capacity(string _string)
  {
    if(!Get_is_OnEndEdit_available()) return;
    // Magazine capacity is parsed as a byte, matching the type of its default setting.
    byte number = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_struct_Weapon_BaseSettings.magazine_capacity);
    Set_magazine_capacity(number.ToString()); //just set the setting to have it show the new setting change while players wait for sync var hook call
    Struct_Networked_ServerSettings_Weapon_BaseSettings newStruct = new Struct_Networked_ServerSettings_Weapon_BaseSettings();
    newStruct.Copy_and_apply_settings_to_this(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_SyncVar_Struct_Networked_ServerSettings_Weapon_BaseSettings(enum_weaponType));
    newStruct.magazine_capacity = number;
    GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_SyncVar_Struct_Networked_ServerSettings_Weapon_BaseSettings(newStruct, enum_weaponType);
  }

  public void OnValueChanged_recharge_ammo_time(string _string)
  {
    if(!Get_is_OnValueChanged_available()) return;
    Set_recharge_ammo_time(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_struct_Weapon_BaseSettings.recharge_ammo_time));
  }

  public void OnEndEdit_recharge_ammo_time(string _string)
  {
    if(!Get_is_OnEndEdit_available()) return;
    // Recharge time is parsed as float; its ToString output uses the current culture's number
    // format when it is shown in the field.
    float number = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_struct_Weapon_BaseSettings.recharge_ammo_time);
    Set_recharge_ammo_time(number.ToString()); //just set the setting to have it show the new setting change while players wait for sync var hook call
    Struct_Networked_ServerSettings_Weapon_BaseSettings newStruct = new Struct_Networked_ServerSettings_Weapon_BaseSettings();
    newStruct.Copy_and_apply_settings_to_this(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_SyncVar_Struct_Networked_ServerSettings_Weapon_BaseSettings(enum_weaponType));
    newStruct.recharge_ammo_time = number;
    GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_SyncVar_Struct_Networked_ServerSettings_Weapon_BaseSettings(newStruct, enum_weaponType);
  }

  public void OnValueChanged_time_between_shots(string _string)
  {
    if(!Get_is_OnValueChanged_available()) return;
    Set_time_between_shots(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_struct_Weapon_BaseSettings.time_between_shots));
  }

  public void OnEndEdit_time_between_shots(string _string)
  {
    if(!Get_is_OnEndEdit_available()) return;
    // Time between shots is parsed as float, like recharge time.
    float number = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_struct_Weapon_BaseSettings.time_between_shots);
    Set_time_between_shots(number.ToString()); //just set the setting to have it show the new setting change while players wait for sync var hook call
    Struct_Networked_ServerSettings_Weapon_BaseSettings newStruct = new Struct_Networked_ServerSettings_Weapon_BaseSettings();
    newStruct.Copy_and_apply_settings_to_this(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_SyncVar_Struct_Networked_ServerSettings_Weapon_BaseSettings(enum_weaponType));
    newStruct.time_between_shots = number;
    GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_SyncVar_Struct_Networked_ServerSettings_Weapon_BaseSettings(newStruct, enum_weaponType);
  }

  public void OnValueChanged_max_number_of_projectiles_deployed_per_weapon(string _string)
  {
    if(!Get_is_OnValueChanged_available()) return;
    Set_max_number_of_projectiles_deployed_per_weapon(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_struct_Weapon_BaseSettings.max_number_of_projectiles_deployed_per_weapon));
  }

  public void OnEndEdit_max_number_of_projectiles_deployed_per_weapon(string _string)
  {
    if(!Get_is_OnEndEdit_available()) return;
    // The projectile limit is parsed as short, the type of its default setting.
    short number = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_struct_Weapon_BaseSettings.max_number_of_projectiles_deployed_per_weapon);
    Set_max_number_of_projectiles_deployed_per_weapon(number.ToString()); //just set the setting to have it show the new setting change while players wait for sync var hook call
    Struct_Networked_ServerSettings_Weapon_BaseSettings newStruct = new Struct_Networked_ServerSettings_Weapon_BaseSettings();
    newStruct.Copy_and_apply_settings_to_this(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_SyncVar_Struct_Networked_ServerSettings_Weapon_BaseSettings(enum_weaponType));
    newStruct.max_number_of_projectiles_deployed_per_weapon = number;
    GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_SyncVar_Struct_Networked_ServerSettings_Weapon_BaseSettings(newStruct, enum_weaponType);
  }

  /// <summary>
  /// Only checks that a server is running; lobby state and settings objects are not checked,
  /// because this path changes only the local text.
  /// </summary>
  public bool Get_is_OnValueChanged_available()
  {
    if(NetworkServer.active == false) {return false;}
    else {return true;}
  }
  /// <summary>
  /// Commits need all four checks: a lobby manager exists, it currently allows setting changes, a
  /// server is running, and the networked server settings object exists. The first failing check
  /// returns false.
  /// </summary>
  public bool Get_is_OnEndEdit_available()
  {
    if(GameMaster.GM.getMultiplayerLobbyManager() == null) {return false;}
    else if(GameMaster.GM.getMultiplayerLobbyManager().isCanChangeLobbySetting() == false) {return false;}
    else if(NetworkServer.active == false) {return false;}
    else if(GameMaster.GM.getNetworkMaster().getServerSettings_Networked() == null) {return false;}
    else {return true;}
  }

}
