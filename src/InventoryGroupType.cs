/// <summary>
/// Inventory groups for ship parts: normal and armored blocks, thrusters, weapons, shield
/// generators and engine.
/// </summary>
public enum InventoryGroupType
{
    NormalBlock,
    ArmoredBlock,
    Thrusters,
    Weapons,
    ShieldGenerators,
    Engine
}
