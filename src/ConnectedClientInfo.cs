/*
 * Holds the server's record of one connected client: its ids, its team (no team selected until one
 * is assigned) and progress flags.
 */
using UnityEngine;


public class ConnectedClientInfo
{
    public int connectionID;
    public ulong playerID;
    
    public short playerTeamNumber = FinalSettings.teamNumber_noTeamSelected;
    
    public bool hasIDandNameBeenSet = false;
    public bool hasReceivedMap_in_MultiplayerLobby = false;

    public bool was_added_to_dictionary_during_create_InGamePlayer = false;

    // constructors
    public ConnectedClientInfo()
    {

    }
}
