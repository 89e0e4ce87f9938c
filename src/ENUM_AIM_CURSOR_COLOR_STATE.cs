/// <summary>
/// Aim cursor color states: neutral, can fire at the cursor, or can fire but has no ammo.
/// </summary>
public enum ENUM_AIM_CURSOR_COLOR_STATE
{
    NEUTRAL,
    WEAPON_CAN_FIRE_AT_CURSOR,
    WEAPON_CAN_FIRE_AT_CURSOR_BUT_NO_AMMO_AVAILABLE
}
