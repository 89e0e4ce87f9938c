using System.Collections.Generic;
using UnityEngine.UI;
using TMPro;
using UnityEngine;

using I2.Loc;
using Mirror;

public class Scoreboard : MonoBehaviour
{
    public GameObject prefab_Scoreboard_PlayerCard;

    [SerializeField] private RectTransform canvas_main;
    [SerializeField] private CanvasGroup canvasGroup_main;

    [SerializeField] private Image darkBackground;

    [SerializeField] private RectTransform topScreen;
    [SerializeField] private RectTransform middleTopScreen;
    [SerializeField] private RectTransform middleBottomScreen;
    [SerializeField] private RectTransform bottomScreen;

    /// <summary>
    /// Starts true so that the setScoreboardOpen(false) in Awake sees a change and applies the
    /// hidden canvas state.
    /// </summary>
    private bool isScoreboardOpen = true;
    private List<Scoreboard_UnassignedPlayerObject> list_Scoreboard_UnassignedPlayerObjects = new List<Scoreboard_UnassignedPlayerObject>();

    [SerializeField] private TMP_Text tmp_timeRemaining;
    [SerializeField] private TMP_Text tmp_gameMode; 

    [SerializeField] private RectTransform team1_area;
    [SerializeField] private Image team1_color_top;                         // team color to the left of just the team stuff at the top to help differentiate
    [SerializeField] private TMP_Text tmp_team1_name;
    [SerializeField] private TMP_Text tmp_team1_score;
    [SerializeField] private TMP_Text tmp_team1_numberOfPlayers;
    [SerializeField] private Image team1_color_bottom;                      // team color to the left of just the player cards (the wall of the map section) to help differentiate
    [SerializeField] private RectTransform team1_playerCardArea;

    [SerializeField] private RectTransform team2_area;
    [SerializeField] private Image team2_color_top;                         // team color to the left of just the team stuff at the top to help differentiate
    [SerializeField] private TMP_Text tmp_team2_name;
    [SerializeField] private TMP_Text tmp_team2_score;
    [SerializeField] private TMP_Text tmp_team2_numberOfPlayers;
    [SerializeField] private Image team2_color_bottom;                      // team color to the left of just the player cards (the wall of the map section) to help differentiate
    [SerializeField] private RectTransform team2_playerCardArea;

    [SerializeField] private TMP_Text tmp_unassignedPlayers;    // not used anymore. now we show a certain list of unassigned players

    [SerializeField] private RectTransform middle_screen_area;

    public bool isCanToggleScoreboardAfterGameEnd = false;

    private List<Scoreboard_PlayerCard> list_team1_playerCards;
    private List<Scoreboard_PlayerCard> list_team2_playerCards;
    private List<Player> list_unassignedPlayers;

    [SerializeField] private Transform _transform_unassignedPlayersArea;
    [SerializeField] private Scoreboard_UnassignedPlayerObject _entry_prefab_UnassignedPlayerObject;      // entries in the list of unassigned players

    private float playerCardBorderSpace = 2f;

    [SerializeField] private Image image_victoryDefeat_background;
    [SerializeField] private Image image_victoryDefeat_background2;
    [SerializeField] private TMP_Text tmp_victoryDefeatText;

    private bool isShowVictoryDefeatText;

    private void OnEnable()
    {
        GameManager.OnFriendlyTeamNumberChanged += setNewFriendlyTeamNumber;
    }

    private void OnDisable()
    {
        GameManager.OnFriendlyTeamNumberChanged -= setNewFriendlyTeamNumber;

    }

    // Start is called before the first frame update
    void Awake()
    {
        // set lists
        list_team1_playerCards = new List<Scoreboard_PlayerCard>();
        list_team2_playerCards = new List<Scoreboard_PlayerCard>();
        list_unassignedPlayers = new List<Player>();

        // set language for "game mode" (currently only channging language during runtime isn't implemented)        
        tmp_gameMode.GetComponent<Localize>().SetTerm(StringSettings.GAMEMODE_CAPTURE_THE_POINT);

        // default things
        setScoreboardOpen(false);
        setShowVictoryDefeatText(false);
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    private bool is_updateAddRemovePlayerCards_next_Fixed_Update = false;
    private bool is_updateUnassignedPlayers = false;

    /// <summary>
    /// Refreshes requested while the scoreboard is closed stay pending and run on the first
    /// FixedUpdate after it opens; opening also refreshes directly through updateValuesOnOpen.
    /// </summary>
    void FixedUpdate()
    {
        if (isScoreboardOpen)
        {
            if (is_updateAddRemovePlayerCards_next_Fixed_Update)
            {
                updateAddRemovePlayerCards();

                // The flag is cleared after the refresh, so a request made during the refresh
                // itself is dropped.
                Set_is_updateAddRemovePlayerCards_next_Fixed_Update(false);
            }

            if (is_updateUnassignedPlayers)
            {
                updateUnassignedPlayers();

                Set_is_updateUnassignedPlayers_next_Fixed_Update(false);
            }
        }

    }

    /// <summary>
    /// The open/closed swap and canvas changes run only on a real state change, but the cursor and
    /// chat checks below run on every call.
    /// </summary>
    public void setScoreboardOpen(bool isOpen) {
        if (isScoreboardOpen != isOpen)
        {
            isScoreboardOpen = isOpen;
            if (isScoreboardOpen)
            {
                updateValuesOnOpen();
                canvasGroup_main.alpha = 1;
                canvasGroup_main.blocksRaycasts = true;
                canvasGroup_main.interactable = true;
            }
            else
            {
                canvasGroup_main.alpha = 0;
                canvasGroup_main.blocksRaycasts = false;
                canvasGroup_main.interactable = false;
            }
        }
        doWhenScoreboard_Opens_Or_Closes();
    }

    public void doWhenScoreboard_Opens_Or_Closes()
    {
        if(GameMaster.GM != null)
            GameMaster.GM.checkIfCursorShouldShowOrHide();

        if (GameMaster.GM != null && GameMaster.GM.getNetworkMaster() != null && GameMaster.GM.getNetworkMaster().getTextChatManager() != null)
        {
            GameMaster.GM.getNetworkMaster().getTextChatManager().checkEnableCanvasRaycasting();
        }
    }

    public void toogleScoreboardOpen()
    {
        if (get_isScoreboardOpen())
        {
            setScoreboardOpen(false);
        }
        else
        {
            setScoreboardOpen(true);
        }
    }

    public void updateValuesOnOpen()
    {
        // The capture-the-point manager can be null, in which case the match time text keeps its
        // last value.
        if (GameMaster.GM.getGameManager().gameObjectiveManager.getCaptureThePointManager() != null)
        {
            // game time
            setMatchTimeText(GameMaster.GM.getGameManager().gameObjectiveManager.getCaptureThePointManager().get_matchTime_clock_minutes(), GameMaster.GM.getGameManager().gameObjectiveManager.getCaptureThePointManager().get_matchTime_clock_seconds());
        }

        // update text
        updateText_playersInTeamCount();
        updateText_teamScores();

        // update player cards
        updateUnassignedPlayers();
        // Unassigned players are rebuilt before team cards; both read the same player list, so the
        // order only affects which object a player is linked to last.
        updateAddRemovePlayerCards();
    }
    
    /// <summary>
    /// Every card is marked unchecked first; the removal pass then marks the ones whose player ID
    /// is still in the team.
    /// </summary>
    public void updateAddRemovePlayerCards() {
        // reset synclist 'has been checked' settings
        {
			for(int i = 0; i < list_team1_playerCards.Count; i++)
            {
                list_team1_playerCards[i].hasBeenChecked = false;
            }
			for(int i = 0; i < list_team2_playerCards.Count; i++)
            {
                list_team2_playerCards[i].hasBeenChecked = false;
            }
        }

        // remove player cards that the player isn't in the team anymore
        removePlayerCardsIfPlayersAreNotInTeamAnymore(list_team1_playerCards, FinalSettings.team1Number);
        // Removal runs before creation so a player who switched teams loses the old card before a
        // new one is made in the new team area.
        removePlayerCardsIfPlayersAreNotInTeamAnymore(list_team2_playerCards, FinalSettings.team2Number);

        // add new player cards if needed
        createMissingPlayerCards(list_team1_playerCards, FinalSettings.team1Number);
        createMissingPlayerCards(list_team2_playerCards, FinalSettings.team2Number);

        // update position of player cards
        updatePlayerCardPositions(list_team1_playerCards);
        // Positions are recomputed after both passes so gaps left by removed cards close up.
        updatePlayerCardPositions(list_team2_playerCards);
    }

    public void createMissingPlayerCards(List<Scoreboard_PlayerCard> list_scoreboard_playerCards, short teamNumber) {
        // return if team is not selected or couldn't be found
        if (GameMaster.GM.getGameManager().teamManager == null || GameMaster.GM.getGameManager().teamManager.getTeam_byTeamNumber(teamNumber) == null) {
            return;
        }

        // check if the scoreboard contains all players cards that it should contain by comparing the player id's in the scoreboard in synclist to the ones it currently has as player cards in the team1_playerCardArea
        for (int i = 0; i < GameMaster.GM.getGameManager().teamManager.getTeam_byTeamNumber(teamNumber).getSyncListInt_playerIDs_inTeam().Count; i++) {
            bool exists = false;
            for (int f = 0; f < list_scoreboard_playerCards.Count; f++) {
                if (GameMaster.GM.getGameManager().teamManager.getTeam_byTeamNumber(teamNumber).getSyncListInt_playerIDs_inTeam()[i] == list_scoreboard_playerCards[f].playerID) {
                    exists = true;
                    break;
                }
            }
            // A card is made for each team player ID with no matching card, so duplicate IDs in
            // the team list yield one card per entry.
            if (!exists) {
                // add new player card
                GameObject playerCardInstance = null;
                // Any team number other than team1 or team2 leaves the instance null and
                // GetComponent below throws.
                if (teamNumber == FinalSettings.team1Number)
                {
                    playerCardInstance = Instantiate(prefab_Scoreboard_PlayerCard, team1_playerCardArea);
                }
                else if(teamNumber == FinalSettings.team2Number)
                {
                    playerCardInstance = Instantiate(prefab_Scoreboard_PlayerCard, team2_playerCardArea);
                }
                
                Scoreboard_PlayerCard scoreboard_PlayerCard = playerCardInstance.GetComponent<Scoreboard_PlayerCard>();
                scoreboard_PlayerCard.playerID = GameMaster.GM.getGameManager().teamManager.getTeam_byTeamNumber(teamNumber).getSyncListInt_playerIDs_inTeam()[i];

                // set player card to player object
                bool foundPlayerInList = false;
                for (int f = 0; f < GameMaster.GM.getGameManager().playerManager.getList_Players().Count; f++)
                {
                    if (GameMaster.GM.getGameManager().playerManager.getList_Players()[f].getSyncVar_playerID() == scoreboard_PlayerCard.playerID)
                    {
                        GameMaster.GM.getGameManager().playerManager.getList_Players()[f].setScoreboard_PlayerCard(scoreboard_PlayerCard);
                        foundPlayerInList = true;
                        break;
                    }
                }
                // The card is destroyed when its player is not found and is not added to the list,
                // so a later pass creates it again once the player is known.
                if (!foundPlayerInList)
                {
                    // error 
                    Debug.Log("[Scoreboard] ERROR Unable to set Scoreboard_PlayerCard to Player. Player not in player list.");
                    Destroy(playerCardInstance);
                    continue;
                }

                // add player card to list
                list_scoreboard_playerCards.Add(scoreboard_PlayerCard);
            }
        }
    }

    /// <summary>
    /// Throws when the team for this number is missing, as no null check is made here, unlike
    /// createMissingPlayerCards.
    /// </summary>
    public void removePlayerCardsIfPlayersAreNotInTeamAnymore(List<Scoreboard_PlayerCard> list_screboard_playerCards, short teamNumber) {
        // remove player card if it's no longer apart of it's team this player card is supposed to be positioned in, loop backwards so we can destroy list content safely
        for (int i = (list_screboard_playerCards.Count - 1); i >= 0; i--) {
            if (GameMaster.GM.getGameManager().teamManager.getTeam_byTeamNumber(teamNumber).getSyncListInt_playerIDs_inTeam().Contains(list_screboard_playerCards[i].playerID))
            {
                // this player card has a playerID which the team is also supposed to have, this is required to be true or false for some scenarios
                list_screboard_playerCards[i].hasBeenChecked = true;
            }
            else {
                // do before destroying the object
                if (list_screboard_playerCards[i].getPlayer() != null) {
                    list_screboard_playerCards[i].getPlayer().setScoreboard_PlayerCard(null);
                }

                // destroy this player card as a kid does, angrily slaps and rips it apart and then carelessly throws the pieces overboard
                Destroy(list_screboard_playerCards[i].transform.gameObject);

                // remove player card from the list
                list_screboard_playerCards.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Cards are spread around the area centre; e.g. with 3 cards of width 100 plus 2 borders of 2
    /// (step 104), the x positions are -104, 0 and 104.
    /// </summary>
    public void updatePlayerCardPositions(List<Scoreboard_PlayerCard> list_playerCards) {
        // get player card width (sizedelta unaffected by scale!!)
        float playerCardWidth = 0;
        // Every card is assumed to match the width of the first; with no cards nothing is
        // positioned.
        if (list_playerCards.Count > 0)
            playerCardWidth = list_playerCards[0].transform.GetComponent<RectTransform>().rect.width+(playerCardBorderSpace*2);

        // set new positions based on sizedelta.x of player cards + get the lists center right
        for (int i = 0; i < list_playerCards.Count; i++) {
            float positionX = (i * playerCardWidth) - (((list_playerCards.Count - 1)*playerCardWidth)/2);
            list_playerCards[i].transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(positionX, 0);
        }
    }

    /// <summary>
    /// The list is cleared before the null check, so with no player manager the scoreboard shows no
    /// unassigned players.
    /// </summary>
    public void updateUnassignedPlayers() {
        // fill up list
        list_unassignedPlayers.Clear();
        {
            
            if (GameMaster.GM.getGameManager().playerManager != null)
            {
                for (int i = 0; i < GameMaster.GM.getGameManager().playerManager.getList_Players().Count; i++)
                {
                    // Anyone not in team1 or team2 counts as unassigned, including spectators and
                    // players with no team selected.
                    if (GameMaster.GM.getGameManager().playerManager.getList_Players()[i].getTeamNumber() != FinalSettings.team1Number && GameMaster.GM.getGameManager().playerManager.getList_Players()[i].getTeamNumber() != FinalSettings.team2Number)
                    {
                        // not in any team
                        list_unassignedPlayers.Add(GameMaster.GM.getGameManager().playerManager.getList_Players()[i]);
                    }
                }
            }
        }
        // update unassigned player objects
        update_Scoreboard_UnnasignedPlayerObjects();
    }

    /// <summary>
    /// All entries are destroyed and rebuilt each time rather than compared against the list.
    /// </summary>
    public void update_Scoreboard_UnnasignedPlayerObjects() {
        // clear all objects
        for (int i = 0; i < list_Scoreboard_UnassignedPlayerObjects.Count; i++) {
            Destroy(list_Scoreboard_UnassignedPlayerObjects[i].gameObject);
            list_Scoreboard_UnassignedPlayerObjects.RemoveAt(i);
            // Stepping back after RemoveAt keeps the next entry from being skipped.
            i--;
        }
        
        // create new objects based on list
        for (int i = 0; i < list_unassignedPlayers.Count; i++) {
            addScoreboard_UnassignedPlayerObject(list_unassignedPlayers[i]);
        }
    }

    /// <summary>
    /// The player and the entry hold references to each other, so removal must clear both.
    /// </summary>
    public void addScoreboard_UnassignedPlayerObject(Player player) {
        Scoreboard_UnassignedPlayerObject scoreboard_UnassignedPlayerObjectInstance =Instantiate(_entry_prefab_UnassignedPlayerObject, _transform_unassignedPlayersArea);
        scoreboard_UnassignedPlayerObjectInstance.init(player.getSyncVar_playerID(), player.get_playerName());
        list_Scoreboard_UnassignedPlayerObjects.Add(scoreboard_UnassignedPlayerObjectInstance);
        scoreboard_UnassignedPlayerObjectInstance.setPlayer(player);
        player.setScoreboard_UnassignedPlayerObject(scoreboard_UnassignedPlayerObjectInstance);
    }

    /// <summary>
    /// Only drops entries from the list; the GameObject is not destroyed and the player keeps its
    /// reference.
    /// </summary>
    public void removeScoreboard_UnassignedPlayerObject(ulong playerID) {
        for (int i = 0; i < list_Scoreboard_UnassignedPlayerObjects.Count; i++) {
            if (list_Scoreboard_UnassignedPlayerObjects[i].getPlayerID() == playerID) {
                list_Scoreboard_UnassignedPlayerObjects.RemoveAt(i);
            }
        }
    }

    public void updateText_playersInTeamCount() {
        // set text for the number of players per team
        if (GameMaster.GM.getGameManager().teamManager != null && GameMaster.GM.getGameManager().teamManager.getList_Teams() != null && GameMaster.GM.getGameManager().teamManager.getList_Teams().Count > 1 && GameMaster.GM.getGameManager().teamManager.getList_Teams()[0] != null && GameMaster.GM.getGameManager().teamManager.getList_Teams()[1] != null)
        {
            tmp_team1_numberOfPlayers.text = GameMaster.GM.getGameManager().teamManager.getList_Teams()[0].getSyncListInt_playerIDs_inTeam().Count + "/" + GameSettingsManager.getCurrentGameSettings().maxPlayersIn_Team1;
            tmp_team2_numberOfPlayers.text = GameMaster.GM.getGameManager().teamManager.getList_Teams()[1].getSyncListInt_playerIDs_inTeam().Count + "/" + GameSettingsManager.getCurrentGameSettings().maxPlayersIn_Team2;
        }
    }

    public void updateText_teamScores() {
        // set score of both teams        
        if (GameMaster.GM.getGameManager().gameObjectiveManager != null && GameMaster.GM.getGameManager().gameObjectiveManager.getCaptureThePointManager() != null)
        {
            tmp_team1_score.text = GameMaster.GM.getGameManager().gameObjectiveManager.getCaptureThePointManager().getSyncVar_score_team1().ToString();
            tmp_team2_score.text = GameMaster.GM.getGameManager().gameObjectiveManager.getCaptureThePointManager().getSyncVar_score_team2().ToString();
        }
    }

    public void setMatchTimeText(int clock_minutes, int clock_seconds)
    {
        // In overtime the clock is shown with a leading minus sign.
        if (GameMaster.GM.getGameManager().getGameSyncVars().getSyncVar_isMatchInOvertime())
        {
            tmp_timeRemaining.text = "<color=white>-" + CaptureThePoint_UI.make_clock_number_two_digits_and_positive(clock_minutes) + ":" + CaptureThePoint_UI.make_clock_number_two_digits_and_positive(clock_seconds) + "</color>"; // make string clock
        }
        else
        {
            tmp_timeRemaining.text = "<color=white>" + CaptureThePoint_UI.make_clock_number_two_digits_and_positive(clock_minutes) + ":" + CaptureThePoint_UI.make_clock_number_two_digits_and_positive(clock_seconds) + "</color>"; // make string clock
        }
    }

    public  bool get_isScoreboardOpen()
    {
        return isScoreboardOpen;
    }

    /// <summary>
    /// When the friendly team number matches neither team, the colours are left unchanged.
    /// </summary>
    public void setNewFriendlyTeamNumber()
    {
        if (GameManager.static_FriendlyTeamNumber == FinalSettings.team1Number)
        {
            // one
            team1_color_top.color = StaticColorVariables.teamColor_friendly; 
            team1_color_bottom.color = StaticColorVariables.teamColor_friendly;

            team2_color_top.color = StaticColorVariables.teamColor_enemy;
            team2_color_bottom.color = StaticColorVariables.teamColor_enemy;
            
        }else if (GameManager.static_FriendlyTeamNumber == FinalSettings.team2Number)
        {
            // two
            team2_color_top.color = StaticColorVariables.teamColor_friendly;
            team2_color_bottom.color = StaticColorVariables.teamColor_friendly;

            team1_color_top.color = StaticColorVariables.teamColor_enemy;
            team1_color_bottom.color = StaticColorVariables.teamColor_enemy;
        }
    }

    public void refreshAllPlayerCards_refreshShowRespawnWithThisShipButton()
    {
        for (int i = 0; i < list_team1_playerCards.Count; i++)
        {
            list_team1_playerCards[i].refreshShowRespawnWithThisShipButton();
        }
        for (int i = 0; i < list_team2_playerCards.Count; i++)
        {
            list_team2_playerCards[i].refreshShowRespawnWithThisShipButton();
        }
    }

    /// <summary>
    /// The card buttons are hidden before the scoreboard closes, so they stay hidden if it is
    /// opened again after the game ends.
    /// </summary>
    public void hideUIOnGameEnd()
    {
        // close scoreboard
        {
            // hide player card buttons if the game has ended
            for (int i = 0; i < list_team1_playerCards.Count; i++)
            {
                list_team1_playerCards[i].hideUIOnGameEnd();
            }
            for (int i = 0; i < list_team2_playerCards.Count; i++)
            {
                list_team2_playerCards[i].hideUIOnGameEnd();
            }

            // close scoreboard
            setScoreboardOpen(false);
        }
    }

    public void setShowVictoryDefeatText(bool isShow)
    {
        this.isShowVictoryDefeatText = isShow;
        if (isShow)
        {
            image_victoryDefeat_background.enabled = true;
            image_victoryDefeat_background2.enabled = true;
            tmp_victoryDefeatText.enabled = true;

            // A winning team of teamNumber_noTeamSelected is treated as a draw.
            if (GameMaster.GM.getGameManager().getGameSyncVars().getSyncVar_winningTeamNumber() == FinalSettings.teamNumber_noTeamSelected)
            {
                // draw !
                tmp_victoryDefeatText.GetComponent<Localize>().SetTerm(StringSettings.GAME_ENDED_DRAW);
            }
            else if(!(GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer() != null && GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer() != null && GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getTeamNumber() != FinalSettings.teamNumber_noTeamSelected) || GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getTeamNumber() == FinalSettings.teamNumber_spectator)
            {
                // see victory or defeat in specific ui out of respect for those playing the game (or if the player was in spectator during the game in which case we also assign the teamNumber_noTeamSelected to the game ended state when this happens) !!
                if (GameMaster.GM.getGameManager().getGameSyncVars().getSyncVar_winningTeamNumber() == FinalSettings.team1Number)
                {
                    // team 1 won
                    tmp_victoryDefeatText.GetComponent<Localize>().SetTerm(StringSettings.GAME_ENDED_TEAM_1_WINS);
                }
                else if(GameMaster.GM.getGameManager().getGameSyncVars().getSyncVar_winningTeamNumber() == FinalSettings.team2Number)
                {
                    // team 2 won
                    tmp_victoryDefeatText.GetComponent<Localize>().SetTerm(StringSettings.GAME_ENDED_TEAM_2_WINS);
                }
            } else
            {
                // show text with victory or defeat depending on if local player is on winning team or not
                if (GameMaster.GM.getGameManager().getGameSyncVars().getSyncVar_winningTeamNumber() == GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getTeamNumber())
                {
                    // happiness!
                    tmp_victoryDefeatText.GetComponent<Localize>().SetTerm(StringSettings.GAME_ENDED_VICTORY);
                }
                else
                {
                    // sad :(
                    tmp_victoryDefeatText.GetComponent<Localize>().SetTerm(StringSettings.GAME_ENDED_DEFEAT);
                }
            }
        }
        else
        {
            //hide
            image_victoryDefeat_background.enabled = false;
            image_victoryDefeat_background2.enabled = false;
            tmp_victoryDefeatText.enabled = false;
        }
    }

    /// <summary>
    /// Requests a card rebuild on the next FixedUpdate while the scoreboard is open.
    /// </summary>
    public void Set_is_updateAddRemovePlayerCards_next_Fixed_Update(bool is_updateAddRemovePlayerCards_next_Fixed_Update) { this.is_updateAddRemovePlayerCards_next_Fixed_Update = is_updateAddRemovePlayerCards_next_Fixed_Update; }
    public void Set_is_updateUnassignedPlayers_next_Fixed_Update(bool is_updateUnassignedPlayers) { this.is_updateUnassignedPlayers = is_updateUnassignedPlayers; }

}
