namespace pelverio
{
    /// <summary>
    /// Flat value-only copy of the shockwave blaster's adjustable settings, sent to all players as
    /// server settings. Field order follows the generated writer and reader.
    /// </summary>
    public struct Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster
    {
        public Struct_Networked_ServerSettings_Weapon_BaseSettings baseSettings;
        public bool is_friendly_fire;
        public int shockwave_size;
        public int shockwave_push_power;

        /// <summary>
        /// Builds a new struct field by field, so the nested base settings go through their own
        /// copy method.
        /// </summary>
        public static Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster Copy_Settings(Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster settings_to_copy_from)
        {
            Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster tempSettings = new Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster();
            tempSettings.baseSettings.Copy_and_apply_settings_to_this(settings_to_copy_from.baseSettings);
            tempSettings.is_friendly_fire = settings_to_copy_from.is_friendly_fire;
            tempSettings.shockwave_size = settings_to_copy_from.shockwave_size;
            tempSettings.shockwave_push_power = settings_to_copy_from.shockwave_push_power;
            return tempSettings;
        }

        /// <summary>
        /// Takes only the .value of each adjustable setting; the ranges are dropped and come from
        /// the local defaults on the receiving side.
        /// </summary>
        public static Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster Copy_Settings(Struct_Settings_Weapon_Shockwave_Blaster settings_to_copy_from)
        {
            Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster tempSettings = new Struct_Networked_ServerSettings_Weapon_Shockwave_Blaster();
            tempSettings.baseSettings.Copy_and_apply_settings_to_this(settings_to_copy_from.baseSettings);
            tempSettings.is_friendly_fire = settings_to_copy_from.is_friendly_fire;
            tempSettings.shockwave_size = settings_to_copy_from.shockwave_size.value;
            tempSettings.shockwave_push_power = settings_to_copy_from.shockwave_push_power.value;
            return tempSettings;
        }
    }
}
