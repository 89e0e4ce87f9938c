/// <summary>
/// Contract every weapon type implements, driven by its weapon fixture.
/// </summary>
public interface IWeapon
{
    void set_ShipFixture_Weapon(ShipFixture_Weapon shipFixture_Weapon);

    void fireWeapon(ShipFixture_Weapon shipFixture_Weapon);

    /// <summary>
    /// Returning true keeps cooldowns paused while fire is held, so the ship stays locked in place.
    /// </summary>
    bool get_Is_Pause_Weapon_Cooldowns(); // used by certain weapons to keep ship in locked position as long as the fire button is hold

    bool get_Is_Lock_WeaponBarrel_Rotation();

    void do_when_changing_into_another_weapon();

    /// <summary>
    /// Called when the fixture is destroyed or cut off from the ship's main body.
    /// </summary>
    void do_when_destroyed_or_disconnected_from_main_body();
}
