/*
 * Record of one player's mute and ban state, each with its expiry date.
 */
using UnityEngine;


[System.Serializable]
public class MutedBannedPlayer
{
    public ulong playerID;

    public string playerName;

    public bool isMuted;
    public System.DateTime date_mutedUntil;

    public bool isBanned;
    public System.DateTime date_bannedUntil;
}
