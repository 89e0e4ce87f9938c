using Mirror;

/// <summary>
/// The networked half of Player: the Network property of the spawn point SyncVar and the callback
/// of the available weapons list.
/// </summary>
public partial class Player
{
    /// <summary>
    /// Sets the spawn point netID; on a host hook_ShipSpawnPoint_Changed runs at once.
    /// </summary>
    public uint NetworksyncVar_shipSpawnPoint_netID
    {
        get { return syncVar_shipSpawnPoint_netID; }
        set { SetSyncVar(value, ref syncVar_shipSpawnPoint_netID, nameof(syncVar_shipSpawnPoint_netID), hook_ShipSpawnPoint_Changed); }
    }

    /// <summary>
    /// The number of weapons of one type changed. The local player's ship selector rebuilds its
    /// inventory buttons and drops weapons that are no longer available.
    /// </summary>
    private void SyncListInt_AvailableWeapons_Callback(SyncList<int>.Operation op, int weaponID, int old_numberOfWeapons, int new_numberOfWeapons)
    {
        if (isPlayerLocal() && GameMaster.GM.getGameManager() != null && GameMaster.GM.getGameManager().inGameUIManager != null && GameMaster.GM.getGameManager().inGameUIManager.getShipSelector() != null)
        {
            GameMaster.GM.getGameManager().inGameUIManager.getShipSelector().setWeaponsInInventoryChanged();
        }
    }
}
