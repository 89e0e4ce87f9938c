/*
 * Server-side chat relay built on Mirror networking. A client calls Cmd_SendTextMessage, and the
 * server looks up the sender's stored client info. The server then either answers a slash command
 * with a random-number system message, or forwards the text. Team chat goes only to players on the
 * sender's team through TargetRpc; all-chat goes to every client through ClientRpc. On each
 * receiving client, the text is escaped and passed to the text chat manager to build a message
 * entry.
 */
using Heathen.SteamworksIntegration;
using Mirror;
using UnityEngine;

public class TextChat_Networked : NetworkBehaviour
{

    private void Awake()
    {
        // Keeps this networked object alive across scene loads, so the chat link registered with
        // the network master stays valid.
        DontDestroyOnLoad(this);
    }

    public override void OnStartServer()
    {
        base.OnStartServer();

        Debug.Log("TextChat_Networked OnStartServer()");

        // On a host this runs before OnStartClient, and OnStartClient then skips registration
        // because NetworkServer.active is true, so the link is set once per process.
        GameMaster.GM.getNetworkMaster().setTextChat_Networked(this);

    }


    public override void OnStartClient()
    {
        base.OnStartClient();

        if (!NetworkServer.active) // pure client mode
        {
            Debug.Log("TextChat_Networked OnStartClient()");

            GameMaster.GM.getNetworkMaster().setTextChat_Networked(this);
        }

    }


    // Commands are only executed on the Server and are started from a Client's local player.

    [Command(requiresAuthority = false)]
    public void Cmd_SendTextMessage(Enum_TextChat_MessageType messageType, string message, NetworkConnectionToClient sender = null)
    {
        // requiresAuthority = false lets any client call this, and Mirror fills sender on the
        // server. Text is forwarded only when the sender is in the server's connection dictionary
        // and its ID and name have been set. A message type other than Chat_All or Chat_Team
        // produces no output.
        if(GameMaster.GM.getNetworkMaster() != null && GameMaster.GM.getNetworkMaster().getTextChatManager() != null)
        {
            ConnectedClientInfo connectedClientInfo;
            if(GameMaster.GM.getNetworkMaster().getNetworkRoomManagerExt().getDictionary_NetworkConnection_ConnectedClientInfo_ServerOnly().TryGetValue(sender.connectionId, out connectedClientInfo))
            {
                if(connectedClientInfo.hasIDandNameBeenSet)
                {
                    //first check if the message is a command (i.e. /roll)
                    if (!checkIfMessageIsCommand(connectedClientInfo, message))
                    {
                        if (messageType == Enum_TextChat_MessageType.Chat_All)
                        {
                            Rpc_SendTextMessage(messageType, connectedClientInfo.playerID, message);
                        }
                        else if (messageType == Enum_TextChat_MessageType.Chat_Team)
                        {
                            sendTextMessageToTeamOnly(messageType, connectedClientInfo.playerID, message, connectedClientInfo.playerTeamNumber);
                        }
                    }
                }
            }
        }
    }

    public bool checkIfMessageIsCommand(ConnectedClientInfo connectedClientInfo, string message)
    {
        // Only an exact match counts, so "/roll " with a trailing space or "/Roll" is sent as
        // normal chat. Unity's integer Random.Range excludes its upper bound: the roll gives 0 to
        // 100 inclusive, and the flip gives 0 or 1.
        if (message == "/roll")
        {
            Rpc_SendSystemTextMessage(Enum_TextChat_MessageType.System_User_Command, connectedClientInfo.playerID, Enum_TextChat_SystemMessage.Command_Roll, UnityEngine.Random.Range(0, 101));
            return true;
        }
        else if(message == "/flip")
        {
            Rpc_SendSystemTextMessage(Enum_TextChat_MessageType.System_User_Command, connectedClientInfo.playerID, Enum_TextChat_SystemMessage.Command_Flip, UnityEngine.Random.Range(0, 2));
            return true;
        }

        return false;
    }

    public void sendTextMessageToTeamOnly(Enum_TextChat_MessageType messageType, ulong playerID, string message, short teamNumber)
    {
        // Each player whose team number equals the sender's team gets a separate TargetRpc over
        // that player's own connection. Entries that are null or have no player are skipped.
        for(int i = 0; i < GameMaster.GM.getNetworkMaster().getList_NetworkInGamePlayers().Count; i++)
        {
            if(GameMaster.GM.getNetworkMaster().getList_NetworkInGamePlayers()[i] != null && GameMaster.GM.getNetworkMaster().getList_NetworkInGamePlayers()[i].getPlayer() != null)
            {
                if(GameMaster.GM.getNetworkMaster().getList_NetworkInGamePlayers()[i].getPlayer().getTeamNumber() == teamNumber)
                {
                    TargetRpc_SendTextMessageToTarget(GameMaster.GM.getNetworkMaster().getList_NetworkInGamePlayers()[i].connectionToClient, messageType, playerID, message);
                }
            }
        }

    }

    [TargetRpc]
    public void TargetRpc_SendTextMessageToTarget(NetworkConnection conn, Enum_TextChat_MessageType messageType, ulong playerID, string message)
    {
        if (GameMaster.GM.getNetworkMaster() != null && GameMaster.GM.getNetworkMaster().getTextChatManager() != null)
        {
            // Runs on the targeted client. The display name is resolved locally from the Steam ID,
            // and escaping happens here on the receiver rather than on the server.
            GameMaster.GM.getNetworkMaster().getTextChatManager().createTextMessagePrefabFromTextMessage(messageType, playerID, SteamLobbyManager_Heathen.Get_Player_Name_by_steamID(playerID), escapeRichText(message));
        }
    }

    [ClientRpc]
    public void Rpc_SendTextMessage(Enum_TextChat_MessageType messageType, ulong playerID, string message)
    {
        if (GameMaster.GM.getNetworkMaster() != null && GameMaster.GM.getNetworkMaster().getTextChatManager() != null)
        {
            GameMaster.GM.getNetworkMaster().getTextChatManager().createTextMessagePrefabFromTextMessage(messageType, playerID, SteamLobbyManager_Heathen.Get_Player_Name_by_steamID(playerID), escapeRichText(message));
        }

    }

    // Player text is shown as plain text: a zero-width space after '<' keeps TMP from reading it as a tag.
    private static string escapeRichText(string text)
    {
        return string.IsNullOrEmpty(text) ? text : text.Replace("<", "<\u200B");
    }

    [ClientRpc]
    public void Rpc_SendSystemTextMessage(Enum_TextChat_MessageType messageType, ulong playerID, Enum_TextChat_SystemMessage systemMessageType, int optional_int)
    {
        if (GameMaster.GM.getNetworkMaster() != null && GameMaster.GM.getNetworkMaster().getTextChatManager() != null)
        {
            // The roll or flip value travels as optional_int, and the chat manager turns it into
            // text with the system message type.
            GameMaster.GM.getNetworkMaster().getTextChatManager().createReceivedSystemMessage(messageType, playerID, systemMessageType, optional_int);
        }
    }
}
