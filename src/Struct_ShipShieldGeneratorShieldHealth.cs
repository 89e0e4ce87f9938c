/// <summary>
/// One shield generator's health update, addressed by its index in the ship's generator list.
/// </summary>
public readonly struct Struct_ShipShieldGeneratorShieldHealth
{
    public readonly byte shieldGeneratorIndexInList;
    public readonly byte new_shieldHealthPercentage;
    public readonly bool did_take_damage;
    public readonly float angle_tookMostDamageFromAngle;

    public Struct_ShipShieldGeneratorShieldHealth(byte shieldGeneratorIndexInList, byte new_shieldHealthPercentage, bool did_take_damage, float angle_tookMostDamageFromAngle)
    {
        this.shieldGeneratorIndexInList = shieldGeneratorIndexInList;
        this.new_shieldHealthPercentage = new_shieldHealthPercentage;
        this.did_take_damage = did_take_damage;
        this.angle_tookMostDamageFromAngle = angle_tookMostDamageFromAngle;
    }
}
