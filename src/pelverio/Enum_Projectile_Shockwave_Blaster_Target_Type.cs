/*
 * Target categories for the shockwave blaster that separate owner, friendly and enemy spacecraft
 * from friendly and enemy projectiles.
 */
namespace pelverio
{
    public enum Enum_Projectile_Shockwave_Blaster_Target_Type
    {
        Owner_Spacecraft,
        Friendly_Spacecraft,
        Enemy_Spacecraft,
        Friendly_Projectile,
        Enemy_Projectile,
    }
}
