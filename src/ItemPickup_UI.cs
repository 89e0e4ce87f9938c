/*
 * Controls the power-up HUD, which holds two countdowns: time left while item pickup areas are
 * active, and time until the next areas go active. Each countdown has a cached visibility flag,
 * and its setter changes objects only when the requested state differs from that flag.
 * update_time_until_itemPickupActivation_Text reads the item pickup manager and game state, then
 * shows, hides or fills each countdown through localization parameters. The whole canvas is hidden
 * by setting the CanvasGroup alpha, which leaves child objects active.
 */
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ItemPickup_UI : MonoBehaviour
{
    [SerializeField]
    private Canvas canvas_itemPickup;
    [SerializeField]
    private GameObject obj_powerupActiveCountdown;
    [SerializeField]
    private TMP_Text text_powerupActive;
    [SerializeField]
    private GameObject obj_powerupSpawnCountdown;
    [SerializeField]
    private TMP_Text text_powerupSpawnCountdown;

    [SerializeField]
    private LocalizationParamsManager localizationParamsManager_powerupActive;
    [SerializeField]
    private LocalizationParamsManager localizationParamsManager_spawningPowerup;

    private bool isShowPowerupActiveCountdown;
    private bool isShowPowerupSpawningCountdown;

    void Awake()
    {
        
    }

    /// <summary>
    /// Both flags are forced to true first, so the following false calls see a change and really
    /// deactivate the objects, whatever state the prefab was saved in.
    /// </summary>
    void Start()
    {
        isShowPowerupActiveCountdown = true;
        isShowPowerupSpawningCountdown = true;
        setShowPowerupActiveCountdown(false);
        setShowPowerupSpawnCountdown(false);

        if (GameMaster.GM.getGameManager().gameObjectiveManager.getItemPickupManager() != null)
        {
            update_time_until_itemPickupActivation_Text();
        }

        // In the ship test scene, or when power-up spawning is turned off in the game settings,
        // the canvas starts hidden.
        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene || !GameSettingsManager.getCurrentGameSettings().settings_PowerupArea.is_enable_powerup_spawning)
        {
            setShow(false);
        }
    }

    public void setShowPowerupActiveCountdown(bool isShow)
    {
        if (isShowPowerupActiveCountdown != isShow)
        {
            isShowPowerupActiveCountdown = isShow;
            obj_powerupActiveCountdown.SetActive(isShow);
            text_powerupActive.enabled = isShow;
        }

    }

    public void setShowPowerupSpawnCountdown(bool isShow)
    {
        if (isShowPowerupSpawningCountdown != isShow)
        {
            isShowPowerupSpawningCountdown = isShow;
            obj_powerupSpawnCountdown.SetActive(isShow);
            text_powerupSpawnCountdown.enabled = isShow;
        }
    }

    /// <summary>
    /// Returns early when the mode has no item pickup manager. Before the game starts, both
    /// countdowns are hidden.
    /// </summary>
    public void update_time_until_itemPickupActivation_Text()
    {
        if (GameMaster.GM.getGameManager().gameObjectiveManager.getItemPickupManager() == null) return;

        if (GameMaster.GM.getGameManager().getGameSyncVars().hasGameStarted())
        {
            if (GameMaster.GM.getGameManager().gameObjectiveManager.getItemPickupManager().getIsOneOrMoreIteamPickupAreasActive())
            {
                if (isShowPowerupActiveCountdown == false)
                {
                    setShowPowerupActiveCountdown(true);
                }

                if (GameMaster.GM.getGameManager().gameObjectiveManager.getItemPickupManager().getInt_time_until_itemPickupDeactivation_UI_text() >= 0)
                {
                    localizationParamsManager_powerupActive.SetParameterValue("secColor", "<color=green>");
                    // Shows one more than the whole seconds left, so 0 remaining shows 1 and the
                    // countdown never displays 0 while areas are active. A negative value skips
                    // the parameters and writes text directly.
                    localizationParamsManager_powerupActive.SetParameterValue("seconds", ((1 + GameMaster.GM.getGameManager().gameObjectiveManager.getItemPickupManager().getInt_time_until_itemPickupDeactivation_UI_text()).ToString()));
                }
                else
                {
                    set_PowerupActiveCountdown_Text("ItemPickup_UI HALLO?");
                }
            }
            else
            {
                if (isShowPowerupActiveCountdown == true)
                {
                    setShowPowerupActiveCountdown(false);
                }
            }

            // The spawn countdown appears only inside the settings window. For example, with a
            // window of 10 and 9 seconds to go, it shows and displays 10. At 10 or more it stays
            // hidden.
            if (GameMaster.GM.getGameManager().gameObjectiveManager.getItemPickupManager().getInt_time_until_nextItemPickupActivation_UI_text() < GameSettingsManager.getCurrentGameSettings().settings_PowerupArea.time_to_decide_itemPickupAreaGroups_before_they_go_active)
            {
                if (isShowPowerupSpawningCountdown == false)
                {
                    setShowPowerupSpawnCountdown(true);
                }

                localizationParamsManager_spawningPowerup.SetParameterValue("secColor", "<color=yellow>");
                localizationParamsManager_spawningPowerup.SetParameterValue("seconds", ((1 + GameMaster.GM.getGameManager().gameObjectiveManager.getItemPickupManager().getInt_time_until_nextItemPickupActivation_UI_text()).ToString()));
            }
            else
            {
                if (isShowPowerupSpawningCountdown == true)
                {
                    setShowPowerupSpawnCountdown(false);
                }
            }
        }
        else
        {
            if (isShowPowerupActiveCountdown == true || isShowPowerupSpawningCountdown == true)
            {
                setShowPowerupActiveCountdown(false);
                setShowPowerupSpawnCountdown(false);
            }
        }
    }

    public void set_PowerupActiveCountdown_Text(string text)
    {
        text_powerupActive.text = text;
    }

    public void set_PowerupSpawnCountdown_Text(string text)
    {
        text_powerupSpawnCountdown.text = text;
    }

    /// <summary>
    /// A show request is ignored in the ship test scene, so the canvas cannot be made visible
    /// there. Hiding works in every scene.
    /// </summary>
    public void setShow(bool isShow)
    {
        if (isShow)
        {
            if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene) return;
            canvas_itemPickup.GetComponent<CanvasGroup>().alpha = 1;
        }
        else
        {
            canvas_itemPickup.GetComponent<CanvasGroup>().alpha = 0;
        }
    }

    /// <summary>
    /// Alpha 0 hides the whole canvas, including the active countdown, whose visibility flag is
    /// left unchanged.
    /// </summary>
    public void hideUIOnGameEnd()
    {
        setShowPowerupSpawnCountdown(false);
        canvas_itemPickup.GetComponent<CanvasGroup>().alpha = 0;
    }
}
