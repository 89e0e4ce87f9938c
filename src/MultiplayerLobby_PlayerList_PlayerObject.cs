/*
 * One row of the lobby player list: it shows the name, ping, ready icon and muted icon, and stores
 * the player's ID, team and bot flag. setPlayerData is the entry point. For bots, the name comes
 * from Static_Bot_Settings by ID, the difficulty byte is passed to the bot sub-object, and the
 * ping and ready objects are hidden. For humans, the name is looked up by Steam ID and the bot
 * sub-object is destroyed. A right-click opens the player-actions menu with the row's ID, name and
 * bot flag.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;

public class MultiplayerLobby_PlayerList_PlayerObject : MonoBehaviour
{
    [SerializeField] private TMP_Text tmp_playerName;
    [SerializeField] private TMP_Text tmp_ping;
    [SerializeField] private Image img_readyIcon;
    [SerializeField] private GameObject obj_mutedIconGameObject;
    private ulong playerID;
    private string playerName;
    private short teamNumber;

    private bool is_BOT;
    private pelverio.ENUM_Bot_Difficulty_Setting bot_Difficulty_Setting;

    [SerializeField] private pelverio.MultiplayerLobby_PlayerList_PlayerObject_BOT multiplayerLobby_PlayerList_PlayerObject_BOT;


    public void setPlayerData(ulong playerID, short teamNumber, bool is_BOT, byte bot_Difficulty_Setting, string bot_name)
    {
        this.playerID = playerID;
        setNewTeamNumber(teamNumber);
        this.is_BOT = is_BOT;
        if (is_BOT)
        {
            setPlayerName(pelverio.Static_Bot_Settings.Get_BOT_name(playerID));
            // The byte is cast straight to the enum with no range check, so an undefined value
            // passes through.
            this.bot_Difficulty_Setting = (pelverio.ENUM_Bot_Difficulty_Setting) bot_Difficulty_Setting;

            multiplayerLobby_PlayerList_PlayerObject_BOT.Set_bot_Difficulty_Setting(this.bot_Difficulty_Setting);

            tmp_ping.gameObject.SetActive(false);
            // This deactivates the GameObjects, while setPing and setReady only toggle the
            // components, so on bot rows these stay hidden.
            img_readyIcon.gameObject.SetActive(false);
        }
        else
        {
            setPlayerName(SteamLobbyManager_Heathen.Get_Player_Name_by_steamID(playerID));
            // The null check covers rows where no bot sub-object was assigned.
            if (multiplayerLobby_PlayerList_PlayerObject_BOT != null) Destroy(multiplayerLobby_PlayerList_PlayerObject_BOT.gameObject);
        }
        
    }

    public void setPlayerName(string playerName)
    {
        this.playerName = playerName;
        tmp_playerName.text = this.playerName;
    }

    public void setNewTeamNumber(short teamNumber)
    {
        this.teamNumber = teamNumber;
    }

    public void setMuted(bool isMuted)
    {
        obj_mutedIconGameObject.SetActive(isMuted);
        // Moves the name's left edge to 36 px when muted and 8 px otherwise, keeping the bottom
        // offset, which makes room for the muted icon.
        if(isMuted)tmp_playerName.transform.GetComponent<RectTransform>().offsetMin = new Vector2(36, tmp_playerName.transform.GetComponent<RectTransform>().offsetMin.y);
        else tmp_playerName.transform.GetComponent<RectTransform>().offsetMin = new Vector2(8, tmp_playerName.transform.GetComponent<RectTransform>().offsetMin.y);
    }

    public void setPing(int ping)
    {
        // Re-enables the text component in case it was turned off; the GameObject itself is not
        // reactivated.
        this.tmp_ping.enabled = true;

        this.tmp_ping.text = ping.ToString();
        tmp_ping.color = StaticColorVariables.getPingColor(ping);
    }

    public void setReady(bool isReady)
    {
        Debug.Log("setReady " + isReady);
        img_readyIcon.enabled = isReady;
    }



    public ulong getPlayerID()
    {
        return playerID;
    }

    public string getPlayerName()
    {
        return playerName;
    }

    public short getTeamNumber()
    {
        return teamNumber;
    }


    public void OnClick_PlayerList_PlayerBar(BaseEventData data)
    {
        // The cast expects the trigger to pass PointerEventData; other event data would throw
        // InvalidCastException.
        var pointerData = (PointerEventData)data;

        if(pointerData.button == PointerEventData.InputButton.Right)
        {
            // Skipped when no player-actions handler exists.
            if (GameMaster.GM.getNetworkMaster().getClickPlayerActions() != null)
            {
                GameMaster.GM.getNetworkMaster().getClickPlayerActions().openPlayerActions(getPlayerID(), getPlayerName(), Get_is_BOT());
            }
        }
    }

    public bool Get_is_BOT()
    {
        return is_BOT;
    }

    public pelverio.MultiplayerLobby_PlayerList_PlayerObject_BOT Get_MultiplayerLobby_PlayerList_PlayerObject_BOT()
    {
        return multiplayerLobby_PlayerList_PlayerObject_BOT;
    }

}
