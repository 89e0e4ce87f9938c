/*
 * Shows one scoreboard row for a player not placed on a team. init stores the ID and name, writes
 * the name and sets the mute icon from the muted-players manager. The Player is set separately
 * through setPlayer. A right click opens the player actions menu with the stored ID and name.
 */
using UnityEngine;
using TMPro;

public class Scoreboard_UnassignedPlayerObject : MonoBehaviour
{
    [SerializeField] private TMP_Text tmp_playerName;

    [SerializeField] private GameObject obj_mutedIconObject;

    private Player player;
    private ulong playerID;
    private string playerName;
    public void init(ulong playerID, string playerName)
    {
        this.playerID = playerID;
        this.playerName = playerName;

        tmp_playerName.text = playerName;

        setPlayerMuted(GameMaster.GM.getMutedBannedPlayersManager().isPlayerMuted(playerID));
    }

    /// <summary>
    /// Both branches set the icon's active state to isShow.
    /// </summary>
    public void setPlayerMuted(bool isShow)
    {
        if (isShow)
        {
            obj_mutedIconObject.SetActive(isShow);
        }
        else
        {
            obj_mutedIconObject.SetActive(isShow);
        }
    }

    public ulong getPlayerID()
    {
        return playerID;
    }

    public string getPlayerNamer()
    {
        return playerName;
    }

#region PlayerAction
    /// <summary>
    /// Only a right click does anything; the bot flag passed to the menu is read from the Player
    /// given through setPlayer.
    /// </summary>
    public void OnClickUnassignedPlayerObject(UnityEngine.EventSystems.BaseEventData data)
    {
        UnityEngine.EventSystems.PointerEventData pData = (UnityEngine.EventSystems.PointerEventData)data;

        if (pData.button == UnityEngine.EventSystems.PointerEventData.InputButton.Right)
        {
            if (GameMaster.GM.getNetworkMaster().getClickPlayerActions() != null)
            {
                GameMaster.GM.getNetworkMaster().getClickPlayerActions().openPlayerActions(playerID, playerName, player.Get_Player_Type() != ENUM_PLAYER_TYPE.REAL_PLAYER);
            }
        }
    }
#endregion PlayerAction
    public void setPlayer(Player player)
    {
        this.player = player;
    }

    public Player getPlayer()
    {
        return player;
    }
}
