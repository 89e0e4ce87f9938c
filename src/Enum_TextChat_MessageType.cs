using UnityEngine;

public enum Enum_TextChat_MessageType
{
    System,
    System_TextOnly,
    System_User_Command, // Activated when a player types a command
    Chat_All,
    Chat_Team,
    Chat_Timestamp,
}
