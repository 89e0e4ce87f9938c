using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;


/// <summary>
/// Background and foreground choices: statics hold the live state, PlayerPrefs keeps it, and the
/// running match is told of changes.
/// </summary>
public class Options_Video_BackgroundSettings : MonoBehaviour
{
    //  set whether random background should be chosen every match (TRUE/FALSE)
    //  called:
    //  - when tick box value is updated.
    //  - sets internal to also toggle.
    public void setIsRandomBackgroundEveryMatch(bool isOn)
    {
        //  save to prefs.
        PlayerPrefs.SetInt(FinalSettings.PlayerPrefKey_BackgroundSettings_isRandomBackgroundEveryMatch, (isOn == true) ? 1 : 0);

        //  set internal value.
        STATIC_IS_RANDOM_BACKGROUND_EVERY_MATCH = isOn;
    }
    //  set whether foreground background should we rendered (TRUE/FALSE)
    //  called:
    //  - when tick box value is updated.
    //  - sets internal to also toggle.
    public void setIsShowForegroundObjects(bool isOn)
    {
        //  save to prefs.
        PlayerPrefs.SetInt(FinalSettings.PlayerPrefKey_BackgroundSettings_isShowForegroundObjects, (isOn == true) ? 1 : 0);

        //  set internal value.
        STATIC_IS_SHOW_FOREGROUND_OBJECTS = isOn;

        //  update background manager to actually update the state of the foreground to reflect the currently new state.
        if(GameMaster.GM.getGameManager() != null && GameMaster.GM.getGameManager().backgroundManager != null)
        {
            // Outside a match there is no game manager, so only the pref and the static change.
            GameMaster.GM.getGameManager().backgroundManager.setShowForeground(STATIC_IS_SHOW_FOREGROUND_OBJECTS);
        }
    }




    //  switch to the previous background index.
    public void OnClick_BackgroundSelectionArrow_Left(BaseEventData data)
    {
        STATIC_SELECTED_BACKGROUND_PREVIEW_INDEX--;         // decremenet the selected background preview index
        // Wraps around: stepping left from 0 goes to the last background, e.g. 4 of 5 entries.
        if(STATIC_SELECTED_BACKGROUND_PREVIEW_INDEX < 0)
        {
            STATIC_SELECTED_BACKGROUND_PREVIEW_INDEX = list_MainBackgrounds_ImagePreview.Count - 1;
        }

        //  save the current selected background preview index into player preference
        PlayerPrefs.SetInt(FinalSettings.PlayerPrefKey_BackgroundSettings_LastSelectedBackgroundIndex, STATIC_SELECTED_BACKGROUND_PREVIEW_INDEX);

        //  update the display to reflect the newly decremented selected background preview index.
        setSelectedBackgroundPreviewIndex(STATIC_SELECTED_BACKGROUND_PREVIEW_INDEX, isUpdateBackgroundManager: true);
    }
    //  switch to the next background index.
    public void OnClick_BackgroundSelectionArrow_Right(BaseEventData data)
    {
        STATIC_SELECTED_BACKGROUND_PREVIEW_INDEX++;         // increment tht selected background preview index
        // Wraps around: stepping right from the last background goes back to 0.
        if(STATIC_SELECTED_BACKGROUND_PREVIEW_INDEX >= list_MainBackgrounds_ImagePreview.Count)
        {
            STATIC_SELECTED_BACKGROUND_PREVIEW_INDEX = 0;
        }

        //  save the current selected background preview index into player preference
        PlayerPrefs.SetInt(FinalSettings.PlayerPrefKey_BackgroundSettings_LastSelectedBackgroundIndex, STATIC_SELECTED_BACKGROUND_PREVIEW_INDEX);

        //  update the display to reflect the newly incremented selected background preview index.
        setSelectedBackgroundPreviewIndex(STATIC_SELECTED_BACKGROUND_PREVIEW_INDEX, isUpdateBackgroundManager: true);
    }

    //  switch to the previous foreground index.
    public void OnClick_ForegroundSelectionArrow_Left(BaseEventData data)
    {
        STATIC_SELECTED_FOREGROUND_PREVIEW_INDEX--;         // decremenet the selected foreground preview index
        if(STATIC_SELECTED_FOREGROUND_PREVIEW_INDEX < 0)
        {
            STATIC_SELECTED_FOREGROUND_PREVIEW_INDEX = list_ForegroundBackgrounds_ImagePreview.Count - 1;
        }

        //  save the current selected foreground preview index into player preference
        PlayerPrefs.SetInt(FinalSettings.PlayerPrefKey_BackgroundSettings_LastSelectedForegroundIndex, STATIC_SELECTED_FOREGROUND_PREVIEW_INDEX);

        //  update the display to reflect the newly decremented selected foreground preview index.
        setSelectedForegroundPreviewIndex(STATIC_SELECTED_FOREGROUND_PREVIEW_INDEX, isUpdateBackgroundManager: true);
    }
    //  switch to the next foreground index.
    public void OnClick_ForegroundSelectionArrow_Right(BaseEventData data)
    {
        STATIC_SELECTED_FOREGROUND_PREVIEW_INDEX++;         // increment tht selected foreground preview index
        if(STATIC_SELECTED_FOREGROUND_PREVIEW_INDEX >= list_ForegroundBackgrounds_ImagePreview.Count)
        {
            STATIC_SELECTED_FOREGROUND_PREVIEW_INDEX = 0;
        }

        //  save the current selected foreground preview index into player preference
        PlayerPrefs.SetInt(FinalSettings.PlayerPrefKey_BackgroundSettings_LastSelectedForegroundIndex, STATIC_SELECTED_FOREGROUND_PREVIEW_INDEX);

        //  update the display to reflect the newly incremented selected foreground preview index.
        setSelectedForegroundPreviewIndex(STATIC_SELECTED_FOREGROUND_PREVIEW_INDEX, isUpdateBackgroundManager: true);
    }








    //  set the selected background preview index.
    public void setSelectedBackgroundPreviewIndex(int index, bool isUpdateBackgroundManager)
    {
        //  set the selected background preview index.
        STATIC_SELECTED_BACKGROUND_PREVIEW_INDEX = index;


        //  update the image background preview.
        img_backgroundPreview.sprite = list_MainBackgrounds_ImagePreview[index];
        //   update the tmp text for the background preview name.
        tmp_backgroundPreviewName.text = list_backgroundPreviewNames[index];


        //  if told to also update the background manager
        if(isUpdateBackgroundManager == true)
        {
            //  update background manager to actively display the newly selected background
            if(GameMaster.GM != null && GameMaster.GM.getGameManager() != null && GameMaster.GM.getGameManager().backgroundManager != null)
            {
                // giveFeedback false keeps the background manager from reacting as if the player
                // asked for it in match.
                GameMaster.GM.getGameManager().backgroundManager.setBackgroundIndex(STATIC_SELECTED_BACKGROUND_PREVIEW_INDEX, isUpdateOptionsBackgroundPreview: false);
            }
        }
    }
    //  set the selected foreground preview index.
    public void setSelectedForegroundPreviewIndex(int index, bool isUpdateBackgroundManager)
    {
        //  set the selected foreground preview index.
        STATIC_SELECTED_FOREGROUND_PREVIEW_INDEX = index;


        //  update the image foreground preview.
        img_foregroundPreview.sprite = list_ForegroundBackgrounds_ImagePreview[index];
        //   update the tmp text for the foreground preview name.
        tmp_foregroundPreviewName.text = list_foregroundPreviewNames[index];


        //  if told to also update the background manager
        if(isUpdateBackgroundManager == true)
        {
            //  update background manager to actively display the newly selected foreground
            if(GameMaster.GM != null && GameMaster.GM.getGameManager() != null && GameMaster.GM.getGameManager().backgroundManager != null)
            {
                GameMaster.GM.getGameManager().backgroundManager.setForegroundIndex(STATIC_SELECTED_FOREGROUND_PREVIEW_INDEX, isUpdateOptionsBackgroundPreview: false);
            }
        }
    }








    /// <summary>
    /// Default background index 3 needs at least four entries; with fewer, LoadSettings falls back
    /// to 0.
    /// </summary>
    private int defaultSetting_SELECTED_BACKGROUND_PREVIEW_INDEX = 3;                           // initial setting for the currently selected background preview index.
    private int defaultSetting_SELECTED_FOREGROUND_PREVIEW_INDEX = 0;                           // initial setting for the currently selected foreground preview index.

    private int defaultSetting_isRandomBackgroundEveryMatch = 0;                                // initial setting for whether to randomize the background shown per match.
    private int defaultSetting_isShowForegroundObjects = 1;                                     // initial setting for whether to show the foreground objects in the backgroud.



    [SerializeField]
    private Image img_backgroundPreview;                                        // retrieved via unity editor.
    [SerializeField]
    private TMP_Text tmp_backgroundPreviewName;                                 // retrieved via unity editor.

    [SerializeField]
    private Image img_foregroundPreview;                                        // retrieved via unity editor.
    [SerializeField]
    private TMP_Text tmp_foregroundPreviewName;                                 // retrieved via unity editor.



    [SerializeField]
    private Toggle toggle_isRandomBackgroundEveryMatch;                         // retrieved via unity editor.
    [SerializeField]
    private Toggle toggle_isShowForegroundObjects;                              // retrieved via unity editor.



    [SerializeField]
    private List<Sprite>  list_MainBackgrounds_ImagePreview = new List<Sprite>();        // retrieved via unity editor.
    [SerializeField]
    private List<string> list_backgroundPreviewNames = new List<string>();               // retrieved via unity editor.


    [SerializeField]
    private List<Sprite>  list_ForegroundBackgrounds_ImagePreview = new List<Sprite>();          // retrieved via unity editor.
    [SerializeField]
    private List<string>  list_foregroundPreviewNames = new List<string>();                       // retrieved via unity editor.






    /// <summary>
    /// Static so the choice stays the same when scenes change between the main menu and the in-game
    /// menu.
    /// </summary>
    public static int STATIC_SELECTED_BACKGROUND_PREVIEW_INDEX;                                 // the currently selected background preview index.              // set as static to save state if switch between the in-game menu and main menu occurs.
    public static int STATIC_SELECTED_FOREGROUND_PREVIEW_INDEX;                                 // the currently selected foreground preview index.              // set as static to save state if switch between the in-game menu and main menu occurs.

    public static bool STATIC_IS_RANDOM_BACKGROUND_EVERY_MATCH;                                // whether to randomize the background shown per match.
    public static bool STATIC_IS_SHOW_FOREGROUND_OBJECTS;                                      // whether to show the foreground objects in the backgroud.











    /*
     *=================================================================================
     *=================================================================================
     *  LOADING SETTINGS
     *=================================================================================
     *=================================================================================
    */

    void Awake()
    {
        // Loading in Awake, before listeners are added in Start, means setting the toggles here
        // does not run the setters or save back.
        LoadSettings();
    }

    void Start()
    {
        setListeners();
    }

    public void setListeners()
    {
        toggle_isRandomBackgroundEveryMatch.onValueChanged.AddListener(setIsRandomBackgroundEveryMatch);
        toggle_isShowForegroundObjects.onValueChanged.AddListener(setIsShowForegroundObjects);
    }


    //  load the most recent settings in terms of the settings for the slider and toggle in this menu option.
    private void LoadSettings()
    {
        //  load the value that was stored into prefs. (0/1)
        STATIC_IS_RANDOM_BACKGROUND_EVERY_MATCH = PlayerPrefs.GetInt(FinalSettings.PlayerPrefKey_BackgroundSettings_isRandomBackgroundEveryMatch, defaultSetting_isRandomBackgroundEveryMatch) > 0;
        // The toggle is set before its listener is added, so no pref write happens.
        toggle_isRandomBackgroundEveryMatch.isOn = STATIC_IS_RANDOM_BACKGROUND_EVERY_MATCH;


        //  load the value that was stored into prefs. (0/1)
        STATIC_IS_SHOW_FOREGROUND_OBJECTS = PlayerPrefs.GetInt(FinalSettings.PlayerPrefKey_BackgroundSettings_isShowForegroundObjects, defaultSetting_isShowForegroundObjects) > 0;
        toggle_isShowForegroundObjects.isOn = STATIC_IS_SHOW_FOREGROUND_OBJECTS;




        //  load the last selected background index from prefs.
        STATIC_SELECTED_BACKGROUND_PREVIEW_INDEX = PlayerPrefs.GetInt(FinalSettings.PlayerPrefKey_BackgroundSettings_LastSelectedBackgroundIndex, defaultSetting_SELECTED_BACKGROUND_PREVIEW_INDEX);
        //  set to 0 if the loaded index is larger than expected.
        if (!(STATIC_SELECTED_BACKGROUND_PREVIEW_INDEX < list_MainBackgrounds_ImagePreview.Count)) STATIC_SELECTED_BACKGROUND_PREVIEW_INDEX = 0;


        //  load the last selected foreground index from prefs.
        STATIC_SELECTED_FOREGROUND_PREVIEW_INDEX = PlayerPrefs.GetInt(FinalSettings.PlayerPrefKey_BackgroundSettings_LastSelectedForegroundIndex, defaultSetting_SELECTED_FOREGROUND_PREVIEW_INDEX);
        //  set to 0 if the loaded index is larger than expected.
        if (!(STATIC_SELECTED_FOREGROUND_PREVIEW_INDEX < list_ForegroundBackgrounds_ImagePreview.Count)) STATIC_SELECTED_FOREGROUND_PREVIEW_INDEX = 0;


        //  update the panel preview to reflect the current background and foreground preview indexes.
        setSelectedBackgroundPreviewIndex(STATIC_SELECTED_BACKGROUND_PREVIEW_INDEX, isUpdateBackgroundManager: true);
        //  update the panel preview to reflect the current background and foreground preview indexes.
        setSelectedForegroundPreviewIndex(STATIC_SELECTED_FOREGROUND_PREVIEW_INDEX, isUpdateBackgroundManager: true);
    }
    /*
     *=================================================================================
     *=================================================================================
     *=================================================================================
    */
}
