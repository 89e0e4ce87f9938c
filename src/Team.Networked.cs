using Mirror;

/// <summary>
/// The networked half of Team: the callback of the player ID list.
/// </summary>
public partial class Team
{
    /// <summary>
    /// A player joined or left the team, so the open team selector and scoreboard show the new
    /// player count.
    /// </summary>
    private void SyncListULong_playerIDs_Callback(SyncList_ULong.Operation op, int index, ulong old_playerID, ulong new_playerID)
    {
        updateTeamSelectorText();
    }
}
