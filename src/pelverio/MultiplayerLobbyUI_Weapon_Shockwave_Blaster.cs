/*
 * Lets the lobby show and edit the shockwave blaster's settings in two directions. Awake reads the
 * default struct, passes the weapon type and base defaults to the base class, then gives each
 * control its default value and callbacks. Synced server values flow into the controls through the
 * Set_ methods, which only touch the UI. User edits flow the other way: typing only rewrites the
 * shown text, while finishing an edit or flipping the toggle parses the value, shows it and writes
 * a modified copy of the synced struct through the network master.
 */
using UnityEngine;

namespace pelverio
{
    /// <summary>
    /// Lobby UI for the shockwave blaster: the shared base settings plus friendly fire, shockwave
    /// size and push power. Edits by the host go into the networked server settings; synced values
    /// come back through updateMultiplayerLobbyUI_Weapon_Shockwave_Blaster.
    /// </summary>
    public class MultiplayerLobbyUI_Weapon_Shockwave_Blaster : MultiplayerLobbyUI_Weapon
    {
        /// <summary>
        /// Source of each control's default value and of the limits handed to the clamping and
        /// parsing helpers; filled in Awake.
        /// </summary>
        private Struct_Settings_Weapon_Shockwave_Blaster default_Struct_Settings_Weapon_Shockwave_Blaster;

        /// <summary>
        /// Every control is used through '?.', so one left unassigned in the Inspector is simply
        /// skipped.
        /// </summary>
        [Header("WEAPON SPECIFIC SETTINGS")]
        [SerializeField] private MultiplayerLobby_Setting_Toggle is_friendly_fire = null;
        [SerializeField] private MultiplayerLobby_Setting_InputField shockwave_size = null;
        [SerializeField] private MultiplayerLobby_Setting_InputField shockwave_push_power = null;


        /// <summary>
        /// The default struct must be read before the listeners are set, because they use its
        /// limits.
        /// </summary>
        private void Awake()
        {
            default_Struct_Settings_Weapon_Shockwave_Blaster = GameSettingsManager.defaultGameSettings.getGameSettings().weapon_Shockwave_Blaster;
            Set_Weapon_Type_and_default_struct_Weapon_BaseSettings(Enum_Weapon_Type.Shockwave_Blaster, default_Struct_Settings_Weapon_Shockwave_Blaster.baseSettings);

            Set_default_setting_values_AND_set_listeners_to_settings();
        }

        private void Set_default_setting_values_AND_set_listeners_to_settings()
        {
            // The shared base-setting controls are set up first, then the three weapon-specific
            // ones.
            base.Set_default_setting_values_AND_set_listeners_to_settings();

            // The toggle takes one callback, while each input field takes a value-changed and an
            // end-edit callback.
            is_friendly_fire?.Set_default_value_and_listeners(default_Struct_Settings_Weapon_Shockwave_Blaster.is_friendly_fire, OnToggle_is_friendly_fire, StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_BASE_IS_ACTIVATE_ON_TEAMMATES);
            shockwave_size?.Set_default_value_and_listeners(default_Struct_Settings_Weapon_Shockwave_Blaster.shockwave_size, OnValueChanged_shockwave_size, OnEndEdit_shockwave_size, StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_BASE_PUSH_RADIUS);
            shockwave_push_power?.Set_default_value_and_listeners(default_Struct_Settings_Weapon_Shockwave_Blaster.shockwave_push_power, OnValueChanged_shockwave_push_power, OnEndEdit_shockwave_push_power, StringSettings.MULTIPLAYERLOBBY_ADVANCED_WEAPON_SETTINGS_BASE_PUSH_POWER);
        }


        /// <summary>
        /// Applies the synced server values to the controls; numbers become strings because the
        /// input fields hold text.
        /// </summary>
        public void updateMultiplayerLobbyUI_Weapon_Shockwave_Blaster(Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster struct_Networked_ServerSettings_Weapon_Shockwave_Blaster)
        {
            // Base settings go through the base class; only the three weapon-specific fields are
            // handled here.
            updateMultiplayerLobbyUI_Weapon(struct_Networked_ServerSettings_Weapon_Shockwave_Blaster.baseSettings);
            Set_is_friendly_fire(struct_Networked_ServerSettings_Weapon_Shockwave_Blaster.is_friendly_fire);
            Set_shockwave_size(struct_Networked_ServerSettings_Weapon_Shockwave_Blaster.shockwave_size.ToString());
            Set_shockwave_push_power(struct_Networked_ServerSettings_Weapon_Shockwave_Blaster.shockwave_push_power.ToString());
        }

        /// <summary>
        /// These setters change only what the controls show, never the synced struct, which is why
        /// both the sync path and the handlers can use them.
        /// </summary>
        public void Set_is_friendly_fire(bool input_bool) { is_friendly_fire?.Set_new_current_value(input_bool); }
        public void Set_shockwave_size(string input_string) { shockwave_size?.Set_new_current_value(input_string); }
        public void Set_shockwave_push_power(string input_string) { shockwave_push_power?.Set_new_current_value(input_string); }


        public void OnToggle_is_friendly_fire(bool input_bool)
        {
            // When the base class reports end-edit as unavailable, the change is neither shown nor
            // sent.
            if (!Get_is_OnEndEdit_available()) return;

            Set_is_friendly_fire(input_bool);
            // Copies the whole synced struct, changes one field and writes it back, so the other
            // fields keep their synced values.
            Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster tempStruct = Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster());
            tempStruct.is_friendly_fire = input_bool;
            // The whole struct is written back at once, with only the toggle's field changed.
            GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_syncVar_Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster(tempStruct);
        }

        /// <summary>
        /// Runs while typing: it only clamps the shown text to the default limits.
        /// </summary>
        public void OnValueChanged_shockwave_size(string _string)
        {
            if (!Get_is_OnValueChanged_available()) return;
            // The helper's result replaces the typed text, so the field shows the clamped value
            // while typing.
            Set_shockwave_size(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Weapon_Shockwave_Blaster.shockwave_size));
        }

        public void OnEndEdit_shockwave_size(string _string)
        {
            if (!Get_is_OnEndEdit_available()) return;

            // Text that gives no number falls back to the default value.
            int return_number = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_Weapon_Shockwave_Blaster.shockwave_size);
            // The field is rewritten with the parsed number, so it shows exactly the value sent to
            // the server.
            Set_shockwave_size(return_number.ToString());

            Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster tempStruct = Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster());
            // Only shockwave_size is replaced; all other fields keep what the copied struct held.
            tempStruct.shockwave_size = return_number;
            GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_syncVar_Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster(tempStruct);
        }

        public void OnValueChanged_shockwave_push_power(string _string)
        {
            if (!Get_is_OnValueChanged_available()) return;
            // Same clamping as the size field, but against the push power default.
            Set_shockwave_push_power(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Weapon_Shockwave_Blaster.shockwave_push_power));
        }

        public void OnEndEdit_shockwave_push_power(string _string)
        {
            if (!Get_is_OnEndEdit_available()) return;

            // Parsed against its own default, so an unreadable entry falls back to the default
            // push power.
            int return_number = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_Weapon_Shockwave_Blaster.shockwave_push_power);
            Set_shockwave_push_power(return_number.ToString());

            Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster tempStruct = Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Get_syncVar_Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster());
            tempStruct.shockwave_push_power = return_number;
            // Written back as a whole struct, like the other handlers, with only
            // shockwave_push_power changed.
            GameMaster.GM.getNetworkMaster().getServerSettings_Networked_Weapons().Set_syncVar_Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster(tempStruct);
        }
    }
}
