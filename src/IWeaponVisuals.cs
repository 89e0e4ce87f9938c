/// <summary>
/// Contract for weapon visuals: initialized with a WeaponVisuals, then notified of firing, charging
/// start and stop, detaching from the main body, and timed weapon-swap fades, and it exposes its
/// dissolve effect.
/// </summary>
public interface IWeaponVisuals
{
    void init(WeaponVisuals weaponVisuals);

    void setProjectileFired();

    void startChargingProjectile();
    void stopChargingProjectile();

    void setWeaponDisconnectedFromMainBody();

    void setChangingWeapon_In_over_time(float fadeTime);
    void setChangingWeapon_Out_over_time(float fadeTime);
    void setChangingWeapon_In_Finished();

    WeaponDissolveInOutEffect getWeaponDissolveInOutEffect();
}
