/*
 * Lobby visibility options: public, friends only or private, with Public as the default value.
 */
using UnityEngine;

public enum Enum_LobbyType_Public_FriendsOnly_Private
{
    Public,
    Friends_only,
    Private
}
