/*
 * A panel that lets the local player pick one of two teams. Start looks up both teams from the
 * team manager, fills in the player-count texts and keeps the panel closed if the game has already
 * ended. A join button sends a join request for that team's number through the local player's
 * network commands and closes the panel. The panel only becomes visible when neither the escape
 * menu is open nor the game has ended, and every open or close asks the game master to recheck
 * cursor visibility.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class TeamSelector : MonoBehaviour
{
    /// <summary>
    /// Records the requested state, which can be true while the panel is still hidden; see
    /// setOpenTeamSelector.
    /// </summary>
    private bool isTeamSelectorOpen;

    [SerializeField]
    private RectTransform canvas_main;
    [SerializeField]
    private CanvasGroup canvas_main_canvasGroup;

    [SerializeField]
    private Image background_main_image;
    [SerializeField]
    private Image background_secondary_image;

    [SerializeField]
    private TMP_Text text_title;

    [SerializeField]
    private TMP_Text text_team1;
    [SerializeField]
    private TMP_Text text_team1_playerCount;

    [SerializeField]
    private TMP_Text text_team2;
    [SerializeField]
    private TMP_Text text_team2_playerCount;

    [SerializeField]
    private Button button_joinTeam1;
    [SerializeField]
    private Button button_joinTeam2;

    [SerializeField]
    private TMP_Text button_joinTeam1_text;
    [SerializeField]
    private TMP_Text button_joinTeam2_text;



    /// <summary>
    /// These are filled in Start. Until then they are null, and the count texts and join buttons do
    /// nothing.
    /// </summary>
    public Team team1;
    public Team team2;


    void Awake()
    {
        // With false, the && in setOpenTeamSelector stops before the GameMaster lookups and the
        // cursor call is null-guarded, so this works even if no GameMaster exists yet.
        setOpenTeamSelector(false);
    }

    // Start is called before the first frame update
    void Start()
    {
        team1 = GameMaster.GM.getGameManager().teamManager.getTeam_byTeamNumber(FinalSettings.team1Number);
        team2 = GameMaster.GM.getGameManager().teamManager.getTeam_byTeamNumber(FinalSettings.team2Number);

        setTexts();

        // close team selector if game has ended
        if(GameMaster.GM.getGameManager().getGameSyncVars().getSyncVar_isGameEnded())
        {
            setOpenTeamSelector(false);
        }
    }

    public void setTexts()
    {
        updateText_playerCount();
    }

    public void updateText_playerCount()
    {
        if(team1 != null)
        {
            // Shows current members against the limit from the active game settings. For example,
            // 3 players with a maximum of 5 gives "3/5".
            text_team1_playerCount.text = team1.getSyncListInt_playerIDs_inTeam().Count.ToString() + "/" + GameSettingsManager.getCurrentGameSettings().maxPlayersIn_Team1.ToString();
        }
        if(team2 != null)
        {
            text_team2_playerCount.text = team2.getSyncListInt_playerIDs_inTeam().Count.ToString() + "/" + GameSettingsManager.getCurrentGameSettings().maxPlayersIn_Team2.ToString();
        }
        
    }

    public void OnClick_RequestToJoin_Team1()
    {
        if(team1 != null)
        {
            // Only a request is sent; the panel closes at once without waiting for the server's
            // answer.
            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().network_commands.Cmd_ClientRequestToJoinTeamNumber(team1.getTeamNumber());

            // close team selector
            setOpenTeamSelector(false);
        }
    }

    public void OnClick_RequestToJoin_Team2()
    {
        if(team2 != null)
        {
            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().network_commands.Cmd_ClientRequestToJoinTeamNumber(team2.getTeamNumber());

            // close team selector
            setOpenTeamSelector(false);
        }
    }


    public void setOpenTeamSelector(bool isOpen)
    {
        isTeamSelectorOpen = isOpen;

        // All three conditions must hold for the panel to show. Otherwise it is fully hidden and
        // cannot be clicked, even though isTeamSelectorOpen may hold true.
        if (isOpen && !GameMaster.GM.getGameManager().inGameUIManager.getEscMenu_UI().getIsEscMenu_open() && !GameMaster.GM.getGameManager().getGameSyncVars().getSyncVar_isGameEnded())
        {
            canvas_main_canvasGroup.alpha = 1f;
            canvas_main_canvasGroup.blocksRaycasts = true;
            canvas_main_canvasGroup.interactable = true;
        }
        else
        {
            canvas_main_canvasGroup.alpha = 0f;
            canvas_main_canvasGroup.blocksRaycasts = false;
            canvas_main_canvasGroup.interactable = false;
        }

        // Runs after every change so the cursor follows the panel state; it is skipped when no
        // GameMaster exists.
        if (GameMaster.GM != null) GameMaster.GM.checkIfCursorShouldShowOrHide();
    }

    public bool getIsTeamSelectorOpen()
    {
        return isTeamSelectorOpen;
    }
}
