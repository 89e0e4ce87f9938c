/// <summary>
/// Reports a shield generator's new health percentage by its index in a list, whether it took
/// damage, and the angle it took the most damage from.
/// </summary>
public struct Struct_ShipShieldGeneratorShieldHealth
{
    /// <summary>
    /// The index is a byte, so only positions 0 to 255 can be named.
    /// </summary>
    public byte shieldGeneratorIndexInList;
    public byte new_shieldHealthPercentage;
    public bool did_take_damage;
    public float angle_tookMostDamageFromAngle;

    public Struct_ShipShieldGeneratorShieldHealth(byte shieldGeneratorIndexInList, byte new_shieldHealthPercentage, bool did_take_damage, float angle_tookMostDamageFromAngle)
    {
        this.shieldGeneratorIndexInList = shieldGeneratorIndexInList;
        this.new_shieldHealthPercentage = new_shieldHealthPercentage;
        this.did_take_damage = did_take_damage;
        this.angle_tookMostDamageFromAngle = angle_tookMostDamageFromAngle;
    }
}
