/// <summary>
/// Distinguishes real, dummy and bot players; REAL_PLAYER is the default zero value.
/// </summary>
public enum ENUM_PLAYER_TYPE
{
    REAL_PLAYER,
    DUMMY_PLAYER,
    BOT_PLAYER
}
