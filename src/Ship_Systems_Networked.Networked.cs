using Mirror;

/// <summary>
/// The networked half of Ship_Systems_Networked: the callbacks of the weapon and shield generator
/// lists.
/// </summary>
public partial class Ship_Systems_Networked
{
    /// <summary>
    /// A weapon fixture got a new weapon ID. The next fixedUpdate applies the list to the fixtures,
    /// and keeps trying until the ship is ready.
    /// </summary>
    private void SyncListWeaponFixtureWeaponID_Callback(SyncList_WeaponFixturesWeaponID.Operation op, int index, Struct_WeaponFixtureWeaponID oldItem, Struct_WeaponFixtureWeaponID newItem)
    {
        isChangeInSyncListWeaponFixtureWeaponID = true;
    }

    /// <summary>
    /// A shield generator reported new health. Clients show the new shield values; the server
    /// already has them.
    /// </summary>
    private void SyncListShieldGeneratorFixturesHealth_Callback(SyncList_ShieldGeneratorFixturesHealth.Operation op, int index, Struct_ShipShieldGeneratorShieldHealth oldItem, Struct_ShipShieldGeneratorShieldHealth newItem)
    {
        if (op == SyncList_ShieldGeneratorFixturesHealth.Operation.OP_SET)
        {
            setShipShieldGeneratorShieldHealthFromStruct(newItem);
        }
    }
}
