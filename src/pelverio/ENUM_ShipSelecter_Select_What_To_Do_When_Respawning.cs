/*
 * Two respawn choices: open the spacecraft selecter, or respawn instantly.
 */
namespace pelverio
{
    public enum ENUM_ShipSelecter_Select_What_To_Do_When_Respawning
    {
        Open_Spacecraft_Selecter, Respawn_Instantly
    }
}
