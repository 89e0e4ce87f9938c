/*
 * Drives an in-game status bar and a separate "slapdown" banner. setGameStateText reads the synced
 * game state number and flags on the local player, then picks a localized term, a text color and a
 * position. It shows or hides the bar through setShowGameStatusInfoBar. A powerup-pickup message
 * is timed in FixedUpdate and refreshes the text again when it expires. The slapdown banner fades
 * in and out by coroutine, can end by calling the UI manager's setGameEnded, and is cut short when
 * the loading screen is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;
using I2.Loc;
public class GameStatusInfoBar : MonoBehaviour
{

	//--------------------------------------
	// Graphics
	
	[SerializeField] Transform canvas_main;
	/// <summary>
	/// Used by setHideCanvas to hide the whole canvas through alpha and input flags, leaving the
	/// individual components enabled.
	/// </summary>
	[SerializeField] CanvasGroup canvas_main_canvasGroup;
	[SerializeField] Image background_main_image;
	[SerializeField] TMP_Text tmp_text;
	[SerializeField] RectTransform rt_textSlapdown_area;
	[SerializeField] Image image_slapdownBackground;
	[SerializeField] TMP_Text tmp_slapdownText;

	[SerializeField] Color color_slapdownText = Color.white;
	/// <summary>
	/// Background alpha at full fade is 80/255; doSomethingWithUpdatedLerpValue multiplies it by
	/// lerp_value, so at 0.5 it is about 40/255.
	/// </summary>
	[SerializeField] Color color_slapdownBackgroundImage = new Color(1f, 1f, 1f, 80f / 255f);

	/// <summary>
	/// These three colors are not serialized, so the inspector cannot change them.
	/// </summary>
	Color color_text_normal = Color.white;
	Color color_text_warning = Color.red;
	Color color_text_countdown_ship_is_spawning = Color.yellow;

	[SerializeField] LocalizationParamsManager localizationParamsManager_infoBar;

	//--------------------------------------

	byte powerUp_itemID;
	string string_localPlayerJustPickedUpPowerup;
	/// <summary>
	/// Checked last among the game-state-5 cases, so any higher-priority message hides the pickup
	/// message while its timer keeps running.
	/// </summary>
	bool isShow_LocalPlayerJustPickedUpPowerup;
	float time_elapsed_since_localPlayerJustPickedUpPowerup;

	/// <summary>
	/// Mirrors the current visibility of the bar, so setShowGameStatusInfoBar only touches
	/// components on a real change.
	/// </summary>
	bool isShowing;
	/// <summary>
	/// Fade progress from 0 to 1, shared by the coroutine and the visual update methods.
	/// </summary>
	float lerp_value;

	//--------------------------------------

	void Awake()
	{
		// Setting true first makes the following call see a change, so the image and text are
		// really disabled whatever the inspector state was.
		isShowing = true;
		setShowGameStatusInfoBar(false);
		image_slapdownBackground.enabled = false;
		tmp_slapdownText.enabled = false;
	}


	void OnEnable()
	{
		// Paired with the removal in OnDisable, so a disabled bar is not reached by the
		// loading-screen event.
		LoadingScreen_UI.OnShowLoadingScreen += doWhenLoadingScreenIsSetActive;
	}

	void OnDisable()
	{
		LoadingScreen_UI.OnShowLoadingScreen -= doWhenLoadingScreenIsSetActive;
	}

	//--------------------------------------

	public void setShowGameStatusInfoBar(bool isShow)
	{
		if (isShowing != isShow)
		{
			isShowing = isShow;

			if (isShow)
			{
				background_main_image.enabled = true;
				tmp_text.enabled = true;
			}
			else
			{
				background_main_image.enabled = false;
				tmp_text.enabled = false;
			}
		}
	}

	//--------------------------------------

	void FixedUpdate()
	{
		// Time.deltaTime inside FixedUpdate returns the fixed step, so the pickup timer advances
		// per physics step and follows timeScale.
		update_isShow_LocalPlayerJustPickedUpPowerup();
	}

	//--------------------------------------

	void doWhenLoadingScreenIsSetActive()
	{
		// Stops every coroutine on this component, including a queued fade-out, so a pending
		// setGameEnded call from a slapdown will not happen.
		StopAllCoroutines();
		image_slapdownBackground.enabled = false;
		tmp_slapdownText.enabled = false;
	}

	//--------------------------------------

	public void setTextColor(Color color) {
		tmp_text.color = color;
	}

	public void setGameStateText()
	{
		bool isShowStatusBar = false;

		// Reset on every call; only states 2, 3 and 4 move the bar up above the ship selector.
		set_Game_State_Text_position(Enum_GameStatusInfoBar_Game_State_Text_position.Normal);

		// The test ship scene never shows the bar, whatever the game state is.
		if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene)
		{
			isShowStatusBar = false;
		}
		else
		{
			if (GameMaster.GM.getGameManager().getGameSyncVars().get_GAME_STATE_NUMBER() == 7)
			{
				isShowStatusBar = false;
			}
			else if (GameMaster.GM.getGameManager().getGameSyncVars().get_GAME_STATE_NUMBER() == 2)
			{

				Debug.Log("[GameInfoStatusBar] setGameStateText() GAME_STATE_NUMBER_IS_WAITING_FOR_ENOUGH_PLAYERS_TO_SELECT_SHIP_TO_START_COUNTDOWN");

				set_Game_State_Text_position(Enum_GameStatusInfoBar_Game_State_Text_position.Above_Ship_Selecter);

				tmp_text.color = color_text_normal;
				tmp_text.GetComponent<Localize>().SetTerm(StringSettings.INGAME_GAME_STATUS_INFO_BAR_WAITING_FOR_PLAYERS_TO_SELECT_TEAM_AND_SHIP);
				isShowStatusBar = true;
			}
			else if (GameMaster.GM.getGameManager().getGameSyncVars().get_GAME_STATE_NUMBER() == 3 
				|| GameMaster.GM.getGameManager().getGameSyncVars().get_GAME_STATE_NUMBER() == 4)
			{

				Debug.Log("[GameInfoStatusBar] setGameStateText() GAME_STATE_NUMBER_IS_COUNTING_DOWN & GAME_STATE_NUMBER_IS_COUNTING_DOWN_AND_HAS_STARTED_SPAWNING_SHIPS_BEFORE_GAME_STARTS");

				set_Game_State_Text_position(Enum_GameStatusInfoBar_Game_State_Text_position.Above_Ship_Selecter);

				// Parameters are set before SetTerm so the new translation already has the current
				// seconds and color tag.
				localizationParamsManager_infoBar.SetParameterValue("secColor", "<color=green>");
				localizationParamsManager_infoBar.SetParameterValue("seconds", GameMaster.GM.getGameManager().getGameSyncVars().getTimeUntilGameStarts().ToString());

				tmp_text.color = color_text_normal;
				tmp_text.GetComponent<Localize>().SetTerm(StringSettings.INGAME_GAME_STATUS_INFO_BAR_GAME_STARTING_IN);
				isShowStatusBar = true;
			}
			else if (GameMaster.GM.getGameManager().getGameSyncVars().get_GAME_STATE_NUMBER() == 5)
			{

				// Returns without calling setShowGameStatusInfoBar, so the bar keeps its previous
				// visibility, though its position was already reset to Normal.
				if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer() == null
					|| GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer() == null)
				{
					Debug.Log("[GameInfoStatusBar] setGameStateText() GAME_STATE_NUMBER_GAME_STARTED FAILED. PLAYER == NULL");
					return;
				}
				else if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getSyncVar_isPlayerForcedToSelectNewShipAfterShipStorageRemoval())
				{
					// Within state 5 the priority is: forced ship reselection, then respawn
					// countdown, then the carry warning, then the pickup message, else hidden.
					tmp_text.color = color_text_warning;
					tmp_text.GetComponent<Localize>().SetTerm(StringSettings.INGAME_GAME_STATUS_INFO_BAR_SELECTED_SHIP_UNAVAILABLE_SELECT_NEW_SHIP);
					isShowStatusBar = true;
				}
				else if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getIsRespawnTimerUIActive() == true)
				{

                    // The blocked-spawn message can only appear in the last seconds. For example,
                    // with the setting at 3, remaining times 2, 1 and 0 check the spawn point,
                    // while 5 shows a plain countdown.
                    if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getInt_time_until_respawning() <=
                        GameSettingsManager.getCurrentGameSettings().time_fromStartingShipCreationToSpawningShip - 1)
                    {

                        if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().shipSpawnPoint.get_is_unableToSpawnShip_because_something_is_inside_spawnPoint())
                        {
                            tmp_text.color = color_text_countdown_ship_is_spawning;
                            tmp_text.GetComponent<Localize>().SetTerm(StringSettings.INGAME_GAME_STATUS_INFO_BAR_SPAWN_POINT_BLOCKED_RESPAWNING_DELAYED);
                        }
                        else
                        {
                            localizationParamsManager_infoBar.SetParameterValue("secColor", "<color=green>");
                            // Displays remaining time plus one, so a remaining 0 reads as 1 and 4
                            // reads as 5.
                            localizationParamsManager_infoBar.SetParameterValue("seconds", (1 + GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getInt_time_until_respawning()).ToString());

                            tmp_text.color = color_text_normal;
                            tmp_text.GetComponent<Localize>().SetTerm(StringSettings.INGAME_GAME_STATUS_INFO_BAR_SPAWNING_IN_X_SECONDS);
                        }
                    }
                    else
                    {
                        localizationParamsManager_infoBar.SetParameterValue("secColor", "<color=green>");
                        localizationParamsManager_infoBar.SetParameterValue("seconds", (1 + GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getInt_time_until_respawning()).ToString());

                        tmp_text.color = color_text_normal;
                        tmp_text.GetComponent<Localize>().SetTerm(StringSettings.INGAME_GAME_STATUS_INFO_BAR_SPAWNING_IN_X_SECONDS);
                    }

					isShowStatusBar = true;
				}
				else if ((GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getIsLocalPlayerTryingToCaptureItemPickupArea_LocalOnly())
					&& (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().syncVar_isPlayerShipCarryingItemPickup))
				{

					Debug.Log("[GameInfoStatusBar] setGameStateText() 5");

					tmp_text.color = color_text_warning;
					tmp_text.GetComponent<Localize>().SetTerm(StringSettings.INGAME_GAME_STATUS_INFO_BAR_YOU_CAN_ONLY_CARRY_ONE_POWERUP_AT_A_TIME);
					isShowStatusBar = true;
				}
				else if (isShow_LocalPlayerJustPickedUpPowerup)
				{
					tmp_text.color = color_text_normal;
					tmp_text.GetComponent<Localize>().SetTerm(StringSettings.INGAME_GAME_STATUS_INFO_BAR_YOU_RECEIVED_POWERUP_WEAPON);
					isShowStatusBar = true;
				}
				else
				{
					isShowStatusBar = false;
				}
			}
			else
			{
				isShowStatusBar = false;
			}
		}

		// The one place where the chosen visibility is applied; every branch except the
		// null-player return reaches it.
		setShowGameStatusInfoBar(isShowStatusBar);
	}

	//--------------------------------------

	public void setLocalPlayer_just_picked_up_powerup(byte powerUp_itemID) {
		// Resetting here means a second pickup restarts the full display window instead of
		// extending the old one.
		time_elapsed_since_localPlayerJustPickedUpPowerup = 0f;
		setLocalPlayerJustPickedUpPowerup_string(powerUp_itemID);
		setIsShow_LocalPlayerJustPickedUpPowerup(true);
	}

	void setLocalPlayerJustPickedUpPowerup_string(byte powerUp_itemID)
	{
		this.powerUp_itemID = powerUp_itemID;
		// The weapon name is not set as a parameter here; OnLocalizeCallback inserts it when the
		// term is translated.
		setWeaponNameParameter();
	}


    public void OnLocalizeCallback()
	{
		// Skips work while inactive or when there is no translation to edit.
		if (!isActiveAndEnabled) return;
		if (string.IsNullOrEmpty(Localize.MainTranslation)) return;

		// Uses powerUp_itemID, which holds 0 until the first pickup; Replace leaves terms without
		// the placeholder unchanged.
		string weaponName = LocalizationManager.GetTranslation(StaticWeaponSettings.getStruct_Weapon_BaseSettings_from_Current_Game_Settings(powerUp_itemID).weapon_name_localization_key);
		Localize.MainTranslation = Localize.MainTranslation.Replace("{[weaponName]}", "[<color=orange>" + weaponName + "</color>]");
	}

	public void setWeaponNameParameter() { }

	void setIsShow_LocalPlayerJustPickedUpPowerup(bool isShow_LocalPlayerJustPickedUpPowerup)
	{
		this.isShow_LocalPlayerJustPickedUpPowerup = isShow_LocalPlayerJustPickedUpPowerup;
		// Each change of the flag refreshes the text at once rather than waiting for another
		// caller.
		setGameStateText();
	}

	void update_isShow_LocalPlayerJustPickedUpPowerup()
	{
		if (isShow_LocalPlayerJustPickedUpPowerup)
		{
			time_elapsed_since_localPlayerJustPickedUpPowerup += Time.deltaTime;
			// For example, with a threshold of 3 seconds and a 0.02 s fixed step, the message
			// hides after 150 steps.
			if (time_elapsed_since_localPlayerJustPickedUpPowerup >= ClientSettings.time_to_show_local_player_just_picked_up_powerup)
			{
				setIsShow_LocalPlayerJustPickedUpPowerup(false);
				time_elapsed_since_localPlayerJustPickedUpPowerup = 0f;
			}
		}
	}

	//-----------------------------------

	public void startSlapdownText(string TERM_KEY, float time_visibleBeforeFadingOut, bool isOpenScoreboardAfter) {
		// Starting from 0 makes every slapdown fade in from invisible and small.
		lerp_value = 0f;
		image_slapdownBackground.enabled = true;
		tmp_slapdownText.enabled = true;

		tmp_slapdownText.rectTransform.localScale = new Vector2 (1f,1f);

		tmp_slapdownText.GetComponent<Localize>().SetTerm(TERM_KEY);
		tmp_slapdownText.color = new Color(color_slapdownText.r,color_slapdownText.g,color_slapdownText.b, lerp_value);
		
		StartCoroutine(coroutine_LerpFunction(1f, 0.25f, true, time_visibleBeforeFadingOut, isOpenScoreboardAfter));
	}

	IEnumerator coroutine_LerpFunction(float endValue, float duration, bool isFadeIn, float time_visibleBeforeFadingOut, bool set_UIManager_gameEnded_whenTextFades)
	{
		float time = 0;
		// Captured once so a fade-out begins from wherever lerp_value stands, normally 1.
		float startValue = lerp_value;

		doSomethingWhenLerpStarts(lerp_value);

		while (time < duration)
		{
			float t = time / duration;
			// Sine ease-out: t = 0.5 becomes sin(pi/4), about 0.707, so most of the change happens
			// early.
			t = Mathf.Sin(t * Mathf.PI * 0.5f);
			lerp_value = Mathf.Lerp(startValue, endValue, t);

			// Unscaled time keeps the fade running even when timeScale is 0.
			time += Time.unscaledDeltaTime;

			doSomethingWithUpdatedLerpValue();

			yield return null;
		}

		// The loop exits before t reaches 1, so the end value is applied explicitly;
		// doSomethingWhenLerpEnds relies on the exact 0.
		lerp_value = endValue;
		doSomethingWithUpdatedLerpValue();

		doSomethingWhenLerpEnds(lerp_value);

		if (isFadeIn) {
			
			// A realtime wait, so the hold also ignores timeScale.
			yield return new WaitForSecondsRealtime(time_visibleBeforeFadingOut);

            // Chains a 0.25 s fade-out to 0 and passes the game-ended flag on, so setGameEnded
            // only runs after the text has faded.
            StartCoroutine(coroutine_LerpFunction(0.0f, 0.25f, false, 0f, set_UIManager_gameEnded_whenTextFades));
        }
		else {
			if (set_UIManager_gameEnded_whenTextFades) {
				GameMaster.GM.getGameManager().inGameUIManager.setGameEnded();
			}
		}
	}

	public void doSomethingWhenLerpStarts(float startValue) {}

	public void doSomethingWithUpdatedLerpValue() {
		// As lerp_value goes from 0 to 1, both alphas rise, the text shrinks from scale 1 to 0.5,
		// and the background grows from 0 to 1.
		tmp_slapdownText.color = new Color(color_slapdownText.r, color_slapdownText.g, color_slapdownText.b, color_slapdownText.a * lerp_value);
		image_slapdownBackground.color = new Color(color_slapdownBackgroundImage.r, color_slapdownBackgroundImage.g, color_slapdownBackgroundImage.b, color_slapdownBackgroundImage.a * lerp_value);
		tmp_slapdownText.rectTransform.localScale = new Vector2(1f - 0.50f*lerp_value, 1f - 0.50f * lerp_value);
		image_slapdownBackground.rectTransform.localScale = new Vector2(1f*lerp_value, 1f * lerp_value);
	}

	public void doSomethingWhenLerpEnds(float endValue) {
		// True only after a fade-out, since a fade-in ends at exactly 1.
		if (lerp_value == 0f) {
			image_slapdownBackground.enabled = false;
			tmp_slapdownText.enabled = false;
		}
	}

	//-----------------------------------

	public void hideUIOnGameEnd()
	{
		setHideCanvas(true);
	}

	public void setHideCanvas(bool isHide)
	{
		if (isHide)
		{
			// Hides by alpha and input flags only, so setGameStateText can still update components
			// while the canvas is invisible.
			canvas_main_canvasGroup.alpha = 0f;
			canvas_main_canvasGroup.blocksRaycasts = false;
			canvas_main_canvasGroup.interactable = false;
		}
		else
		{
			canvas_main_canvasGroup.alpha = 1f;
			canvas_main_canvasGroup.blocksRaycasts = true;
			canvas_main_canvasGroup.interactable = true;
		}
	}

	//-----------------------------------

	void set_Game_State_Text_position(Enum_GameStatusInfoBar_Game_State_Text_position enum_GameStatusInfoBar_Game_State_Text_position)
    {
        if (enum_GameStatusInfoBar_Game_State_Text_position == Enum_GameStatusInfoBar_Game_State_Text_position.Normal)
        {
			// The Normal position sits 100 units down; Above_Ship_Selecter raises it to 25 units
			// down.
			background_main_image.rectTransform.anchoredPosition = new Vector2(0f, -100f);
        } 
		else if (enum_GameStatusInfoBar_Game_State_Text_position == Enum_GameStatusInfoBar_Game_State_Text_position.Above_Ship_Selecter)
        {
			background_main_image.rectTransform.anchoredPosition = new Vector2(0f, -25f);
        }
    }
	//-----------------------------------
}
