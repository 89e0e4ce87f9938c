/*
 * Drives the lobby's ready and start-game buttons. Clients hide the start button and move the
 * ready button's right edge. On the server, clicking an enabled start button begins the lobby
 * manager's countdown or cancels it if one is running. While the start button is disabled, holding
 * the pointer on it for three seconds fills a loading bar and then starts the countdown anyway.
 * Ready state is shown on the local ready button and on each player's list entry, which is found
 * through the player-list UI.
 */
using Mirror;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
using I2.Loc;

public class MultiplayerLobbyUI_Ready_and_Start : MonoBehaviour
{
    [SerializeField] RectTransform rt_readyButton = null;
    [SerializeField] UI_Button_ChangeColorOnPointerEnter UI_Button_ChangeColorOnPointerEnter_ReadyButton = null;
    [SerializeField] TMP_Text tmp_readyButton = null;

    [SerializeField] RectTransform rt_startGameButton = null;
    [SerializeField] RectTransform rt_startGameButton_force_start_loading_bar = null;
    [SerializeField] UI_Button_ChangeColorOnPointerEnter UI_Button_ChangeColorOnPointerEnter_StartGameButton = null;

    [SerializeField] MultiplayerLobbyUI multiplayerLobbyUI = null;

    /// <summary>
    /// Set on pointer down. It is cleared on pointer up, on force start, or when Update finds a
    /// countdown running or the button enabled.
    /// </summary>
    bool is_pointer_holding_down_start_game_button;
    float time_pointer_started_holding_down_start_game_button;
    float time_to_hold_down_start_game_button_before_force_starting_game = 3f;
    float time_elapsed_since_pointer_started_holding_down_start_game_button;
    float force_start_game_loading_bar_multiplier;

    void Start()
    {
        if (NetworkServer.active)
        {
        }
        else
        {
            // CLIENT
            rt_startGameButton.gameObject.SetActive(false);
            // Setting offsetMax.x to 0 puts the ready button's right edge on its right anchor.
            rt_readyButton.offsetMax = new Vector2(0, rt_readyButton.offsetMax.y);
        }
    }

    void Update()
    {
        update_force_start_game();
    }

    void update_force_start_game()
    {
        if (!is_pointer_holding_down_start_game_button)
            return;

        // A hold only counts while the button is disabled and no countdown is running; otherwise
        // it is cancelled.
        if (GameMaster.GM.getMultiplayerLobbyManager().getIsCountingDownToGameStart() || !UI_Button_ChangeColorOnPointerEnter_StartGameButton.getIsDisableButton())
        {
            set_is_pointer_down_on_start_game_button(false);
            return;
        }

        time_elapsed_since_pointer_started_holding_down_start_game_button = Time.time - time_pointer_started_holding_down_start_game_button;
        // This is the fraction of the 3 s hold done: holding 1.5 s gives 0.5, so the bar is at
        // half its x scale. Once it reaches 1, force_start_game runs in the same frame and hides
        // the bar.
        force_start_game_loading_bar_multiplier = time_elapsed_since_pointer_started_holding_down_start_game_button / time_to_hold_down_start_game_button_before_force_starting_game;
        rt_startGameButton_force_start_loading_bar.localScale = new Vector2(force_start_game_loading_bar_multiplier, 1);

        if (force_start_game_loading_bar_multiplier >= 1)
        {
            force_start_game();
        }
    }

    public void setLocalPlayerReadyState(bool isReadyState)
    {
        if (isReadyState)
        {
            tmp_readyButton.GetComponent<Localize>().SetTerm(StringSettings.MULTIPLAYERLOBBY_BUTTON_YOU_ARE_READY);
            UI_Button_ChangeColorOnPointerEnter_ReadyButton.setIsSelected(true);
        }
        else
        {
            tmp_readyButton.GetComponent<Localize>().SetTerm(StringSettings.MULTIPLAYERLOBBY_BUTTON_CLICK_TO_READY);
            UI_Button_ChangeColorOnPointerEnter_ReadyButton.setIsSelected(false);
        }
    }

    public void setPlayerReadyState(ulong playerID, bool isReadyState)
    {
        // If the player has no list entry yet, this only logs and nothing is marked.
        if (multiplayerLobbyUI.getMultiplayerLobbyUI_PlayerList_and_Teams().getDictionary_playerID_to_MultiplayerLobby_PlayerList_PlayerObject().TryGetValue(playerID, out MultiplayerLobby_PlayerList_PlayerObject multiplayerLobby_PlayerList_PlayerObject))
        {
            multiplayerLobby_PlayerList_PlayerObject.setReady(isReadyState);
        }
        else
        {
            Debug.Log("setPlayerReadyState ERROR player: " + playerID + " not found. " + isReadyState);
        }
    }

    public void OnClick_ReadyButton(BaseEventData baseEventData)
    {
        // Sends the opposite of the lobby manager's current local ready state; this method does
        // not change the button itself.
        GameMaster.GM.getNetworkMaster().getNetworkRoomManagerExt().getLocalNetworkRoomPlayerExt().setClientReadyState(!GameMaster.GM.getMultiplayerLobbyManager().getIsLocalClientReadyState());
    }

    public void OnClick_StartGameButton(BaseEventData baseEventData)
    {
        // Clicks on a disabled button are ignored here; the press-and-hold path in
        // OnPointerDown_StartGameButton handles that button instead.
        if (UI_Button_ChangeColorOnPointerEnter_StartGameButton.getIsDisableButton())
        {
            return;
        }

        if (!GameMaster.GM.getMultiplayerLobbyManager().getIsCountingDownToGameStart())
        {
            GameMaster.GM.getMultiplayerLobbyManager().startCoroutine_countdown_then_start_host();
        }
        else
        {
            GameMaster.GM.getMultiplayerLobbyManager().stopCoroutine_countdown_then_start_host();
        }
    }

    void force_start_game()
    {
        set_is_pointer_down_on_start_game_button(false);
        GameMaster.GM.getMultiplayerLobbyManager().startCoroutine_countdown_then_start_host();
    }

    /// <summary>
    /// A pointer down matters only on a disabled button. During a countdown it cancels the
    /// countdown; otherwise it starts the hold timer.
    /// </summary>
    public void OnPointerDown_StartGameButton(BaseEventData baseEventData)
    {
        if (!UI_Button_ChangeColorOnPointerEnter_StartGameButton.getIsDisableButton())
        {
            return;
        }

        if (GameMaster.GM.getMultiplayerLobbyManager().getIsCountingDownToGameStart())
        {
            GameMaster.GM.getMultiplayerLobbyManager().stopCoroutine_countdown_then_start_host();
        }
        else
            set_is_pointer_down_on_start_game_button(true);
    }
    public void OnPointerUp_StartGameButton(BaseEventData baseEventData)
    {
        set_is_pointer_down_on_start_game_button(false);
    }
    /// <summary>
    /// The bar is shown or hidden to match the flag, and the start time is stamped only when a hold
    /// begins.
    /// </summary>
    void set_is_pointer_down_on_start_game_button(bool is_pointer_down_on_start_game_button)
    {
        is_pointer_holding_down_start_game_button = is_pointer_down_on_start_game_button;
        rt_startGameButton_force_start_loading_bar.gameObject.SetActive(is_pointer_down_on_start_game_button);
        if(is_pointer_down_on_start_game_button)
        {
            time_pointer_started_holding_down_start_game_button = Time.time;
        }
    }

    public UI_Button_ChangeColorOnPointerEnter getUI_Button_ChangeColorOnPointerEnter_StartGameButton()
    {
        return UI_Button_ChangeColorOnPointerEnter_StartGameButton;
    }
}
