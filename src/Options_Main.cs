using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// Settings menu controller: owns which category panel is shown and whether the menu is open, and
/// hands its category scripts out to other code.
/// </summary>
public class Options_Main : MonoBehaviour
{
    //  returns the value of "isOptionsOpen" in Options_Main.cs
    public bool getIsOptionsOpen()
    {
        return isOptionsOpen;
    }

    //  called after esc pressed or options button click in main menu.
    //  gets called after options are verified as closed.
    private void openOptions()
    {
        //  open the appropriate options menu.
        openSelectedOptionsCategory();

        //  open the main options menu
        canvasGroup_mainButtons.alpha = 1f;         // full visibility
        canvasGroup_mainButtons.blocksRaycasts = true; // ...can receive clicks
        canvasGroup_mainButtons.interactable = true;  // ...can receive hover events and button selection
    }

    //  called after esc while options are currently opened or options button clicked in main menu while options are currently opened.
    //  gets called after options are verified as opened.
    //  if currently in main menu, show the main menu buttons.
    private void closeOptions()
    {
        //  close all options
        closeAllOptionsCategory();

        //  close the main options menu
        canvasGroup_mainButtons.alpha = 0f;         // no visibility
        canvasGroup_mainButtons.blocksRaycasts = false; // ...cannot receive clicks
        canvasGroup_mainButtons.interactable = false;  // ...cannot receive hover events and button selection

        //  if currently in main menu, show the main menu buttons.
        if(SceneManager.GetActiveScene().name == FinalSettings.sceneName_mainMenu)
        {
            obj_mainMenu.GetComponent<MainMenu>().setShowMainMenuButtons(isShowMainMenuButtons: true);
        }
    }







    public GameObject obj_mainMenu;

    /// <summary>
    /// Found on the first child in Awake, so that child must carry a CanvasGroup.
    /// </summary>
    private CanvasGroup canvasGroup_mainButtons;

		//	options category buttons references
    [SerializeField]
    private UI_Button_ChangeColorOnPointerEnter UI_button_Video, UI_button_Sound, UI_button_Controls, UI_button_Gameplay;            // acquired via unity editor


    [SerializeField]
    private Canvas canvas_main, canvas_video, canvas_sound, canvas_controls, canvas_gameplay, canvas_blockInteractions;    // acquired via unity editor


    private Options_Video options_video;
    private Options_Sound options_sound;
    private Options_Controls options_controls;
    private Options_Gameplay options_gameplay;

    /// <summary>
    /// Starts at 0; Start selects video, so if the video constant is 0 the change check in
    /// setOptionCategorySelected skips the first call and no button is marked selected until a
    /// switch happens.
    /// </summary>
    private byte option_category_selected;      // options category that is currently selected to be shown.
    private bool isOptionsOpen;                 // whether the options are opened or closed.


    /// <summary>
    /// While true, the blocking canvas is shown so clicks cannot reach other controls during a key
    /// rebind.
    /// </summary>
    private bool isWaitingForKeyRebindInput = false;







    /*
     *  ====================================================================================
     *  ================   ON CLICK OPTIONS CATEGORY BUTTONS   =============================
     *  ====================================================================================
    */

    public void OnClick_Options_Video()
    {
        //  set the options_main options category menu to be the "Video" options menu.
        setOptionCategorySelected(FinalSettings.option_category_VIDEO);
    }
    public void OnClick_Options_Sound()
    {
        //  set the options_main options category menu to be the "sound" options menu.
        setOptionCategorySelected(FinalSettings.option_category_SOUND);
    }
    public void OnClick_Options_Controls()
    {
        //  set the options_main options category menu to be the "controls" options menu.
        setOptionCategorySelected(FinalSettings.option_category_CONTROLS);
    }
    public void OnClick_Options_Gameplay()
    {
        //  set the options_main options category menu to be the "gameplay" options menu.
        setOptionCategorySelected(FinalSettings.option_category_GAMEPLAY);
    }
    public void OnClick_Options_CloseOptions()
    {
        //  close the options
        setOpenOptions(false);
    }
    //  ====================================================================================
    //  ====================================================================================
    //  ====================================================================================










    #region RETRIEVING OPTIONS SCRIPTS COMPONENTS

    public Options_Controls getOptions_Controls()
    {
        return options_controls;
    }
    public Options_Video getOptions_Video()
    {
        return options_video;
    }

    #endregion




    /// <summary>
    /// Keeps the flag and the blocking canvas in step; set both only through this method.
    /// </summary>
    public void setWaitingForKeyRebingInput(bool isWaitingForKeyRebindInput)
    {
        this.isWaitingForKeyRebindInput = isWaitingForKeyRebindInput;

        this.canvas_blockInteractions.gameObject.SetActive(isWaitingForKeyRebindInput);
    }
    public bool get_isWaitingForKeyRebindInput()
    {
        return isWaitingForKeyRebindInput;
    }




    void Awake()
    {
        // Depends on child order in the hierarchy: child 0 must be the main button group.
        canvasGroup_mainButtons = transform.GetChild(0).GetComponent<CanvasGroup>();

        // The four category scripts must sit on this same GameObject; a missing one leaves a null
        // that breaks open and close of all categories.
        options_video = transform.GetComponent<Options_Video>();
        options_sound = transform.GetComponent<Options_Sound>();
        options_controls = transform.GetComponent<Options_Controls>();
        options_gameplay = transform.GetComponent<Options_Gameplay>();

				// The main canvas and the category canvases take separate sorting orders from
				// FinalSettings, so the category panels can be layered apart from the main
				// buttons.
				canvas_main.sortingOrder = FinalSettings.Canvas_Sorting_Order_Settings;
				canvas_video.sortingOrder = FinalSettings.Canvas_Sorting_Order_Settings2;
				canvas_sound.sortingOrder = FinalSettings.Canvas_Sorting_Order_Settings2;
				canvas_controls.sortingOrder = FinalSettings.Canvas_Sorting_Order_Settings2;
				canvas_gameplay.sortingOrder = FinalSettings.Canvas_Sorting_Order_Settings2;

        // Registers with GameMaster in Awake so other scripts can reach the menu from their Start.
        GameMaster.GM.setOptions_Main(this);       // set this Options_Main as the referenced Options_Main in the GM.
    }


    void Start()
    {
        // Closing first runs closeOptions, which in the main menu scene also turns the main menu
        // buttons back on.
        setOpenOptions(false);      // initially close the options
        setOptionCategorySelected(FinalSettings.option_category_VIDEO);     // initially have video open
    }


    //  called:
    //  - to set the options category to be selected and therefore displayed.
    public void setOptionCategorySelected(byte option_category_selected)
    {
       // Choosing the category already shown does nothing, so the panel and button state stay as
       // they are.
       if(this.option_category_selected != option_category_selected)     // if currently selected option category is NOT the input option category
       {
            //  set the selected option category.
            this.option_category_selected = option_category_selected;

            //  close all options category panel visibilities.
            closeAllOptionsCategory();

            //  if currently open, open the selected options category that is to be shown.
            if(isOptionsOpen == true)
            {
                // While the menu is closed only the choice is stored; openOptions shows the stored
                // category on the next open.
                openSelectedOptionsCategory();
            }
       }
    }

    //  called:
    //  - when options opens (esc is pressed, opens video settings option (default))
    //  - when option category is switched. (i.e., from controls to sound)
    public void openSelectedOptionsCategory()
    {
        //  show the options category that is currently selected

        if(option_category_selected == FinalSettings.option_category_VIDEO)    // if the options category selected is the video category
        {
            // Callers must close the other panels first; only closeAllOptionsCategory hides them.
            options_video.setOpenOptionsCategory(true);        // open the video panel ONLY
            UI_button_Video.setIsSelected(true);                            // set panel as active
        }
        else if (option_category_selected == FinalSettings.option_category_SOUND)    // if the options category selected is the sound category
        {
            options_sound.setOpenOptionsCategory(true);        // open the sound panel ONLY
            UI_button_Sound.setIsSelected(true);                            // set panel as active
        }
        else if (option_category_selected == FinalSettings.option_category_CONTROLS)    // if the options category selected is the controls category
        {
            options_controls.setOpenOptionsCategory(true);        // open the control panel ONLY
            UI_button_Controls.setIsSelected(true);                            // set panel as active
        }
        else if (option_category_selected == FinalSettings.option_category_GAMEPLAY)    // if the options category selected is the gameplay category
        {
            options_gameplay.setOpenOptionsCategory(true);        // open the gameplay panel ONLY
            UI_button_Gameplay.setIsSelected(true);                            // set panel as active
        }
    }


    //  called:
    //  - when options are closed.
    //  - when option category is being switched from one another.
    public void closeAllOptionsCategory()
    {
        // Hides every panel and clears every button highlight whatever is selected, so no panel
        // from an earlier choice stays visible.
        options_video.setOpenOptionsCategory(false);
        UI_button_Video.setIsSelected(false);

        options_sound.setOpenOptionsCategory(false);
        UI_button_Sound.setIsSelected(false);

        options_controls.setOpenOptionsCategory(false);
        UI_button_Controls.setIsSelected(false);

        options_gameplay.setOpenOptionsCategory(false);
        UI_button_Gameplay.setIsSelected(false);
    }


    //  called:
    //  - after esc pressed or options button clicked in main menu
    //  - at the very start of the program and initially close the options.
    //  will either close the options or open the options.
    public void setOpenOptions(bool setOpenOptions)
    {
        //  set whether the options are known to be open or closed.
        isOptionsOpen = setOpenOptions;

        //  close or open the options menu.
        if(isOptionsOpen == true)
        {
            //  opens options
            openOptions();
        }
        else
        {
            //  closes options
            closeOptions();
        }
    }
}
