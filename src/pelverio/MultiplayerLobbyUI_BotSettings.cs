/*
 * Binds the lobby's bot setting widgets to the networked server bot settings. Awake stores the
 * default bot settings and gives each widget its default value and listeners. Widget handlers pass
 * through a gate and then write one field into a copy of the synced struct, which is sent back
 * through the server settings object. updateMultiplayerLobbyUI_Bots goes the other way: it pushes
 * received values into the widgets through the Set_ methods, which have no gate. Input fields have
 * two stages: live edits are reshaped against the default, and end-edit parses a number and syncs
 * it.
 */
using System;
using Mirror;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Localization.Components;
using UnityEngine.UI;

namespace pelverio
{
    public class MultiplayerLobbyUI_BotSettings : MonoBehaviour
    {
        /// <summary>
        /// Used as the default value for each widget and as the fallback when input-field text is
        /// turned into a number.
        /// </summary>
        private Struct_Settings_Bots default_Struct_Settings_Bots;
        [Header("SETTINGS")]
        [SerializeField] MultiplayerLobby_Setting_Toggle is_balance_teams_with_bots;
        [SerializeField] MultiplayerLobby_Setting_SideArrowSelection default_bot_difficulty;
        [SerializeField] MultiplayerLobby_Setting_InputField bot_drone_thruster_power_percentage;
        [SerializeField] MultiplayerLobby_Setting_InputField bot_drone_ship_health;
        [SerializeField] MultiplayerLobby_Setting_InputField bot_drone_energy_shield_health;
        private void Awake()
        {
            // Must run before the listeners are attached, because every default value below is
            // read from this struct.
            default_Struct_Settings_Bots = GameSettingsManager.defaultGameSettings.getGameSettings().settings_Bots;

            Set_default_setting_values_AND_set_listeners_to_settings();
        }
        private void Set_default_setting_values_AND_set_listeners_to_settings()
        {
            // For a list of types to use right after the word default_value,
            // See MultiplayerLobby_Setting script

            is_balance_teams_with_bots?.Set_default_value_and_listeners(default_Struct_Settings_Bots.is_balance_teams_with_bots, OnToggle_is_balance_teams_with_bots);

            // The null-conditional calls let any widget be left unassigned, and that setting is
            // then skipped.
            default_bot_difficulty?.Set_default_value_and_listeners(default_Struct_Settings_Bots.default_bot_difficulty, OnValueChanged_default_bot_difficulty_Previous, OnValueChanged_default_bot_difficulty_Next);
            bot_drone_thruster_power_percentage?.Set_default_value_and_listeners(default_Struct_Settings_Bots.bot_drone_thruster_power_percentage, OnValueChanged_bot_drone_thruster_power_percentage, OnEndEdit_bot_drone_thruster_power_percentage);
            bot_drone_ship_health?.Set_default_value_and_listeners(default_Struct_Settings_Bots.bot_drone_ship_health, OnValueChanged_bot_drone_ship_health, OnEndEdit_bot_drone_ship_health);
            bot_drone_energy_shield_health?.Set_default_value_and_listeners(default_Struct_Settings_Bots.bot_drone_energy_shield_health, OnValueChanged_bot_drone_energy_shield_health, OnEndEdit_bot_drone_energy_shield_health);
        }
        public void updateMultiplayerLobbyUI_Bots(Struct_Networked_ServerSettings_Bots struct_Networked_ServerSettings_Bots)
        {
            Set_is_balance_teams_with_bots(struct_Networked_ServerSettings_Bots.is_balance_teams_with_bots);
            Set_default_bot_difficulty(struct_Networked_ServerSettings_Bots.default_bot_difficulty);
            // Numeric settings are shown in input fields as text, so the numbers are converted to
            // strings here.
            Set_bot_drone_thruster_power_percentage(struct_Networked_ServerSettings_Bots.bot_drone_thruster_power_percentage.ToString());
            Set_bot_drone_ship_health(struct_Networked_ServerSettings_Bots.bot_drone_ship_health.ToString());
            Set_bot_drone_energy_shield_health(struct_Networked_ServerSettings_Bots.bot_drone_energy_shield_health.ToString());
        }

        public void Set_is_balance_teams_with_bots(bool input_bool)
        {
            is_balance_teams_with_bots?.Set_new_current_value(input_bool);
        }
        public void Set_default_bot_difficulty(byte input_index)
        { // NOTE: The input_index is determined on the script on the arrow
            // Stays null if the index matches no listed difficulty, and null is then passed on as
            // the label.
            string _string = null;
            if (input_index == (byte)ENUM_Bot_Difficulty_Setting.Braindead) _string = StringSettings.MULTIPLAYERLOBBY_SETTINGS_BOTS_DIFFICULTY_BRAINDEAD;
            else if (input_index == (byte)ENUM_Bot_Difficulty_Setting.Easy) _string = StringSettings.MULTIPLAYERLOBBY_SETTINGS_BOTS_DIFFICULTY_EASY;
            else if (input_index == (byte)ENUM_Bot_Difficulty_Setting.Normal) _string = StringSettings.MULTIPLAYERLOBBY_SETTINGS_BOTS_DIFFICULTY_NORMAL;
            else if (input_index == (byte)ENUM_Bot_Difficulty_Setting.Hard) _string = StringSettings.MULTIPLAYERLOBBY_SETTINGS_BOTS_DIFFICULTY_HARD;
            else if (input_index == (byte)ENUM_Bot_Difficulty_Setting.Insane) _string = StringSettings.MULTIPLAYERLOBBY_SETTINGS_BOTS_DIFFICULTY_INSANE;
            default_bot_difficulty?.Set_selected_value(input_index, _string);
        }
        public void Set_bot_drone_thruster_power_percentage(string input_string)
        {
            bot_drone_thruster_power_percentage?.Set_new_current_value(input_string);
        }
        public void Set_bot_drone_ship_health(string input_string)
        {
            bot_drone_ship_health?.Set_new_current_value(input_string);
        }
        public void Set_bot_drone_energy_shield_health(string input_string)
        {
            bot_drone_energy_shield_health?.Set_new_current_value(input_string);
        }

        public void OnToggle_is_balance_teams_with_bots(bool input_bool)
        {
            // Uses the end-edit gate, so toggles only take effect on an active server whose lobby
            // allows setting changes.
            if (!Get_is_OnEndEdit_available()) return;
            Set_is_balance_teams_with_bots(input_bool);
            // Copies the current synced bot settings and changes only one field, so the other bot
            // settings keep their synced values when the struct is set back.
            Struct_Networked_ServerSettings_Bots new_Struct_Networked_ServerSettings_Bots = Struct_Networked_ServerSettings_Bots.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_Bots());
            new_Struct_Networked_ServerSettings_Bots.is_balance_teams_with_bots = input_bool;
            GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Set_syncVar_Struct_Networked_ServerSettings_Bots(new_Struct_Networked_ServerSettings_Bots);
        }
        public void OnValueChanged_default_bot_difficulty_Previous() // This is to work with the arrow's OnClick option
        {
            if (!Get_is_OnEndEdit_available()) return;

            int _int = default_bot_difficulty.Get_SideArrows().GetOption_selected() - 1;
            // Wraps below zero to the last enum index. With five names, for example, stepping back
            // from 0 gives 4.
            if (_int < 0) _int = Enum.GetNames(typeof(ENUM_Bot_Difficulty_Setting)).Length - 1;

            Set_default_bot_difficulty((byte)_int);

            Struct_Networked_ServerSettings_Bots new_Struct_Networked_ServerSettings_Bots = Struct_Networked_ServerSettings_Bots.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_Bots());
            new_Struct_Networked_ServerSettings_Bots.default_bot_difficulty = (byte)_int;
            GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Set_syncVar_Struct_Networked_ServerSettings_Bots(new_Struct_Networked_ServerSettings_Bots);
        }
        public void OnValueChanged_default_bot_difficulty_Next() // This is to work with the arrow's OnClick option
        {
            if (!Get_is_OnEndEdit_available()) return;

            int _int = default_bot_difficulty.Get_SideArrows().GetOption_selected() + 1;
            // Wraps past the last enum index to 0. With five names, stepping forward from 4 gives
            // 0.
            if (_int > Enum.GetNames(typeof(ENUM_Bot_Difficulty_Setting)).Length - 1) _int = 0;

            Set_default_bot_difficulty((byte)_int);

            Struct_Networked_ServerSettings_Bots new_Struct_Networked_ServerSettings_Bots = Struct_Networked_ServerSettings_Bots.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_Bots());
            new_Struct_Networked_ServerSettings_Bots.default_bot_difficulty = (byte)_int;
            GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Set_syncVar_Struct_Networked_ServerSettings_Bots(new_Struct_Networked_ServerSettings_Bots);
        }
        public void OnValueChanged_bot_drone_thruster_power_percentage(string _string)
        {
            if (!Get_is_OnValueChanged_available()) return;
            // Live edits only reshape the text shown in the field against the default. Nothing is
            // synced until end-edit.
            Set_bot_drone_thruster_power_percentage(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Bots.bot_drone_thruster_power_percentage));
        }
        public void OnEndEdit_bot_drone_thruster_power_percentage(string _string)
        {
            if (!Get_is_OnEndEdit_available()) return;
            // Turns the final text into a number, with the default value as the fallback. The
            // result is written back to the field, so the field shows exactly what gets synced.
            int _int = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_Bots.bot_drone_thruster_power_percentage);
            Set_bot_drone_thruster_power_percentage(_int.ToString());
            Struct_Networked_ServerSettings_Bots new_Struct_Networked_ServerSettings_Bots = Struct_Networked_ServerSettings_Bots.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_Bots());
            new_Struct_Networked_ServerSettings_Bots.bot_drone_thruster_power_percentage = _int;
            GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Set_syncVar_Struct_Networked_ServerSettings_Bots(new_Struct_Networked_ServerSettings_Bots);
        }
        public void OnValueChanged_bot_drone_ship_health(string _string)
        {
            if (!Get_is_OnValueChanged_available()) return;
            Set_bot_drone_ship_health(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Bots.bot_drone_ship_health));
        }
        public void OnEndEdit_bot_drone_ship_health(string _string)
        {
            if (!Get_is_OnEndEdit_available()) return;
            int _int = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_Bots.bot_drone_ship_health);
            Set_bot_drone_ship_health(_int.ToString());
            Struct_Networked_ServerSettings_Bots new_Struct_Networked_ServerSettings_Bots = Struct_Networked_ServerSettings_Bots.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_Bots());
            new_Struct_Networked_ServerSettings_Bots.bot_drone_ship_health = _int;
            GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Set_syncVar_Struct_Networked_ServerSettings_Bots(new_Struct_Networked_ServerSettings_Bots);
        }
        public void OnValueChanged_bot_drone_energy_shield_health(string _string)
        {
            if (!Get_is_OnValueChanged_available()) return;
            Set_bot_drone_energy_shield_health(StaticMethods.AdjustableGameSetting_OnValueChanged(_string, default_Struct_Settings_Bots.bot_drone_energy_shield_health));
        }
        public void OnEndEdit_bot_drone_energy_shield_health(string _string)
        {
            if (!Get_is_OnEndEdit_available()) return;
            int _int = StaticMethods.AdjustableGameSetting_GetNumberValueFromInputFieldString(_string, default_Struct_Settings_Bots.bot_drone_energy_shield_health);
            Set_bot_drone_energy_shield_health(_int.ToString());
            Struct_Networked_ServerSettings_Bots new_Struct_Networked_ServerSettings_Bots = Struct_Networked_ServerSettings_Bots.Copy_Settings(GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Get_syncVar_Struct_Networked_ServerSettings_Bots());
            new_Struct_Networked_ServerSettings_Bots.bot_drone_energy_shield_health = _int;
            GameMaster.GM.getNetworkMaster().getServerSettings_Networked().Set_syncVar_Struct_Networked_ServerSettings_Bots(new_Struct_Networked_ServerSettings_Bots);
        }

        /// <summary>
        /// Looser than the end-edit gate. It checks only for an active server, not the lobby or the
        /// settings object, so it is used only for live edits that do not sync.
        /// </summary>
        public bool Get_is_OnValueChanged_available()
        {
            if (!NetworkServer.active) return false;
            return true;
        }
        /// <summary>
        /// Checks run in order: a lobby manager exists, the lobby allows setting changes, the
        /// server is active, and the networked settings object exists. Any failure makes the
        /// handler ignore the input.
        /// </summary>
        public bool Get_is_OnEndEdit_available()
        {
            if (GameMaster.GM.getMultiplayerLobbyManager() == null) return false;
            if (!GameMaster.GM.getMultiplayerLobbyManager().isCanChangeLobbySetting()) return false;
            if (!NetworkServer.active) return false;
            if (GameMaster.GM.getNetworkMaster().getServerSettings_Networked() == null) return false;
            return true;
        }

    }
}
