using Mirror;

/// <summary>
/// The networked half of MultiplayerLobby_Networked: the callback of the lobby player list.
/// </summary>
public partial class MultiplayerLobby_Networked
{
    /// <summary>
    /// A lobby entry was added, changed or removed. Its row in the lobby's player list is created,
    /// updated or removed, and the players in each team are counted again.
    /// </summary>
    private void OnSyncList_Struct_MultiplayerLobbyPlayer_Updated(SyncList<Struct_MultiplayerLobbyPlayer>.Operation op, int index, Struct_MultiplayerLobbyPlayer oldItem, Struct_MultiplayerLobbyPlayer newItem)
    {
        if (GameMaster.GM.getMultiplayerLobbyManager() == null || GameMaster.GM.getMultiplayerLobbyManager().getMultiplayerLobbyUI() == null)
        {
            return;
        }

        MultiplayerLobbyUI_PlayerList_and_Teams multiplayerLobbyUI_PlayerList_and_Teams = GameMaster.GM.getMultiplayerLobbyManager().getMultiplayerLobbyUI().getMultiplayerLobbyUI_PlayerList_and_Teams();

        if (op == SyncList<Struct_MultiplayerLobbyPlayer>.Operation.OP_ADD || op == SyncList<Struct_MultiplayerLobbyPlayer>.Operation.OP_INSERT || op == SyncList<Struct_MultiplayerLobbyPlayer>.Operation.OP_SET)
        {
            multiplayerLobbyUI_PlayerList_and_Teams.add_or_update_Lobby_PlayerList_PlayerObject(newItem);
        }
        else if (op == SyncList<Struct_MultiplayerLobbyPlayer>.Operation.OP_REMOVEAT)
        {
            multiplayerLobbyUI_PlayerList_and_Teams.remove_Lobby_PlayerList_PlayerObject(oldItem.playerID);
        }

        updateNumberOfPlayersInTeams();
    }
}
