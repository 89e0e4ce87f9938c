using Mirror;

/// <summary>
/// The networked half of SpawnArea: the Network property of the team number SyncVar.
/// </summary>
public partial class SpawnArea {

    /// <summary>
    /// Sets the team number; on a host hook_setSpawnArea_TeamNumber runs at once.
    /// </summary>
    public short NetworkspawnArea_teamNumber {
        get { return spawnArea_teamNumber; }
        set { SetSyncVar(value, ref spawnArea_teamNumber, nameof(spawnArea_teamNumber), hook_setSpawnArea_TeamNumber); }
    }
}
