using Mirror;

/// <summary>
/// The networked half of GameSyncVars: the Network properties that set a SyncVar and, on a host,
/// call its hook at once, and the callback of the marked-for-removal list.
/// </summary>
public partial class GameSyncVars
{
    public float Networktime_untilGameStarts
    {
        get { return time_untilGameStarts; }
        set { SetSyncVar(value, ref time_untilGameStarts, nameof(time_untilGameStarts), hook_timeUntilGameStarts_changed); }
    }

    public byte NetworkGAME_STATE_NUMBER
    {
        get { return GAME_STATE_NUMBER; }
        set { SetSyncVar(value, ref GAME_STATE_NUMBER, nameof(GAME_STATE_NUMBER), hook_GAME_STATE_NUMBER_changed); }
    }

    public byte NetworkGAME_MODE_TYPE_ID
    {
        get { return GAME_MODE_TYPE_ID; }
        set { SetSyncVar(value, ref GAME_MODE_TYPE_ID, nameof(GAME_MODE_TYPE_ID), hook_GAME_MODE_TYPE_ID_changed); }
    }

    public double NetworksyncVar_gameTime_gameStarted
    {
        get { return syncVar_gameTime_gameStarted; }
        set { SetSyncVar(value, ref syncVar_gameTime_gameStarted, nameof(syncVar_gameTime_gameStarted), hook_syncVar_gameTime_gameStarted_changed); }
    }

    public bool NetworksyncVar_isMatchInOvertime
    {
        get { return syncVar_isMatchInOvertime; }
        set { SetSyncVar(value, ref syncVar_isMatchInOvertime, nameof(syncVar_isMatchInOvertime), hook_syncVar_isMatchInOvertime_changed); }
    }

    public bool NetworksyncVar_isGameEnded
    {
        get { return syncVar_isGameEnded; }
        set { SetSyncVar(value, ref syncVar_isGameEnded, nameof(syncVar_isGameEnded), hook_syncVar_isGameEnded_changed); }
    }

    public short NetworksyncVar_winningTeamNumber
    {
        get { return syncVar_winningTeamNumber; }
        set { SetSyncVar(value, ref syncVar_winningTeamNumber, nameof(syncVar_winningTeamNumber), hook_syncVar_winningTeamNumber_changed); }
    }

    /// <summary>
    /// The end time has no hook.
    /// </summary>
    public double NetworksyncVar_gameTime_timeGameEnded
    {
        get { return syncVar_gameTime_timeGameEnded; }
        set { SetSyncVar(value, ref syncVar_gameTime_timeGameEnded, nameof(syncVar_gameTime_timeGameEnded), null); }
    }

    /// <summary>
    /// A ship storage was marked for removal or unmarked, so the ship selector checks again whether
    /// the previewed ship belongs to a player who left and shows or hides its warning.
    /// </summary>
    private void SyncListULong_ShipStorages_marked_for_removal_playerIDs_Callback(SyncList_ULong.Operation op, int index, ulong old_playerID, ulong new_playerID)
    {
        if (GameMaster.GM.getGameManager() != null && GameMaster.GM.getGameManager().inGameUIManager != null && GameMaster.GM.getGameManager().inGameUIManager.getShipSelector() != null
            && GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer() != null)
        {
            GameMaster.GM.getGameManager().inGameUIManager.getShipSelector().updateIsShowWarningText();
        }
    }
}
