/*
 * Runs the Controls page of the options menu. It shows or hides its panel through a CanvasGroup
 * and owns the category lists that each KeyRebindingField joins in its Start. It also drives
 * loading, resetting and duplicate checking across those fields. Awake builds the lists and a
 * master list of them before any field's Start adds to them. One frame after Start a coroutine
 * loads every field's saved bindings with input switched off, then runs the duplicate check; a
 * single warning image shows whether any checked pair of categories conflicted.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;
using static pelverio.Player_Input_Manager;
using System;

/*
  Position in CanvasGroup List.
  
  1) Options_Main
  2) Options_Audio
  3) Options_Video
  4) Options_Controls
  5) Options_Gameplay
  
  GameObjectHolder_Options
 */
public class Options_Controls : MonoBehaviour
{
    private CanvasGroup canvasGroup;

    private bool isOpen;

    /// <summary>
    /// Master list holding the same six list objects as the public fields below, so loops over it
    /// reach every registered field.
    /// </summary>
    private List<List<KeyRebindingField>> list_of_all_KeyRebindingFields_lists;

    public List<KeyRebindingField> list_KeyRebindingFields_In_Game;
    public List<KeyRebindingField> list_KeyRebindingFields_In_Game_and_Muliplayer_Lobby;
    public List<KeyRebindingField> list_KeyRebindingFields_Hangar;
    public List<KeyRebindingField> list_KeyRebindingFields_Map_Editor;
    public List<KeyRebindingField> list_KeyRebindingFields_Multiplayer_Lobby;
    public List<KeyRebindingField> list_KeyRebindingFields_Used_Everywhere;

    [SerializeField] private InputActionAsset inputActionAsset;
    private PlayerInput playerInput;

    [SerializeField] private Image img_Options_Controls_warningSign;

    private void Awake(){
        // Child index 3 is zero-based, so this is the fourth child, matching this page's place in
        // the list above.
        canvasGroup = transform.GetChild(3).GetComponent<CanvasGroup>();  

        list_KeyRebindingFields_In_Game = new List<KeyRebindingField>();
        list_KeyRebindingFields_In_Game_and_Muliplayer_Lobby = new List<KeyRebindingField>();
        list_KeyRebindingFields_Hangar = new List<KeyRebindingField>();
        list_KeyRebindingFields_Map_Editor = new List<KeyRebindingField>();
        list_KeyRebindingFields_Multiplayer_Lobby = new List<KeyRebindingField>();
        list_KeyRebindingFields_Used_Everywhere = new List<KeyRebindingField>();

        list_of_all_KeyRebindingFields_lists = new List<List<KeyRebindingField>>();
        list_of_all_KeyRebindingFields_lists.Add(list_KeyRebindingFields_In_Game);
        list_of_all_KeyRebindingFields_lists.Add(list_KeyRebindingFields_In_Game_and_Muliplayer_Lobby);
        list_of_all_KeyRebindingFields_lists.Add(list_KeyRebindingFields_Hangar);
        list_of_all_KeyRebindingFields_lists.Add(list_KeyRebindingFields_Map_Editor);
        list_of_all_KeyRebindingFields_lists.Add(list_KeyRebindingFields_Multiplayer_Lobby);
        list_of_all_KeyRebindingFields_lists.Add(list_KeyRebindingFields_Used_Everywhere);
    }

    //=========================================================================================================

    private System.Collections.IEnumerator Coroutine_DoStuffToAllKeybindingFieldsOnFirstUpdate()
    {
        // Waiting one frame lets every KeyRebindingField run its Start and register before
        // loading, since Start order between objects is not fixed.
        yield return null;
        loadAllKeybindSettings();
    }

    void Start() {
        StartCoroutine(Coroutine_DoStuffToAllKeybindingFieldsOnFirstUpdate());
    }


    //=========================================================================================================
    //	Open/Closing Settings

    public void setOpenOptionsCategory(bool setOpenOptions){
        // Stores the open state and shows or hides the panel; alpha, raycast blocking and
        // interactability change together, so a hidden panel neither draws nor takes clicks.
        isOpen = setOpenOptions;

        if (isOpen){
            openOptions();
        }
        else{
            closeOptions();
        }
    }

    public void openOptions() {
        canvasGroup.alpha = 1;
        canvasGroup.blocksRaycasts = true;
        canvasGroup.interactable = true;
    }

    public void closeOptions(){
        canvasGroup.alpha = 0;
        canvasGroup.blocksRaycasts = false;
        canvasGroup.interactable = false;
    }

    //=========================================================================================================

    public void OnClick_ResetKeybindings(){
        resetAllKeybindSettings_to_Default();
    }

    //=========================================================================================================

    private bool check_for_duplicate_key_binds(List<KeyRebindingField> list_KeyRebindingFields){
        // Clears each field's flag and records every string seen more than once in a second list.
        // A second pass then flags every field whose string is in that list. Example: the strings
        // A, B, A give seen A, B and duplicates A, so fields 0 and 2 are flagged and true is
        // returned; an empty list returns false.
        bool is_Found_dublicates_return = false;

        List<string> list_tmpStrings = new List<string>();
        List<string> list_tmpStrings_duplicates = new List<string>();

        for (int i = 0; i < list_KeyRebindingFields.Count; i++){
            list_KeyRebindingFields[i].setGotDuplicateKeyBind(false);
            

            if (list_tmpStrings.Contains(list_KeyRebindingFields[i].getKeyBindingDisplayString_SAVE_ONLY())){
                if (!list_tmpStrings_duplicates.Contains(list_KeyRebindingFields[i].getKeyBindingDisplayString_SAVE_ONLY()))
                    list_tmpStrings_duplicates.Add(list_KeyRebindingFields[i].getKeyBindingDisplayString_SAVE_ONLY());
            }
                
            else
                list_tmpStrings.Add(list_KeyRebindingFields[i].getKeyBindingDisplayString_SAVE_ONLY());
        }


        for (int i = 0; i < list_KeyRebindingFields.Count; i++)
        {
            if (list_tmpStrings_duplicates.Contains(list_KeyRebindingFields[i].getKeyBindingDisplayString_SAVE_ONLY()))
            {
                is_Found_dublicates_return = true;
                list_KeyRebindingFields[i].setGotDuplicateKeyBind(true);
            }
        }
   
        return is_Found_dublicates_return;
    }

    private void reset_all_keys_flagged_as_duplicate_key_bind()
    {
        for (int i = 0; i < list_of_all_KeyRebindingFields_lists.Count; i++)
        {
            for (int j = 0; j < list_of_all_KeyRebindingFields_lists[i].Count; j++)
            {
                list_of_all_KeyRebindingFields_lists[i][j].setGotDuplicateKeyBind(false);
            }
        }

    }

    /// <summary>
    /// Runs the same two-pass check as the single-list version, but across several lists at once,
    /// so a string conflicts with the same string in any list passed, including its own. It only
    /// ever sets flags to true, which is why checkForDuplicateKeyBinds clears all flags first.
    /// </summary>
    private bool check_for_duplicate_key_binds_multiple_entries(params List<KeyRebindingField>[] array_KeyRebindingFields)
    {
        bool is_Found_dublicates_return = false;

        List<string> list_tmpStrings = new List<string>();
        List<string> list_tmpStrings_duplicates = new List<string>();

        for (int i = 0; i < array_KeyRebindingFields.Length; i++)
        {
            for (int j = 0; j < array_KeyRebindingFields[i].Count; j++)
            {
                if (list_tmpStrings.Contains(array_KeyRebindingFields[i][j].getKeyBindingDisplayString_SAVE_ONLY()))
                {
                    if (!list_tmpStrings_duplicates.Contains(array_KeyRebindingFields[i][j].getKeyBindingDisplayString_SAVE_ONLY()))
                        list_tmpStrings_duplicates.Add(array_KeyRebindingFields[i][j].getKeyBindingDisplayString_SAVE_ONLY());
                }

                else
                    list_tmpStrings.Add(array_KeyRebindingFields[i][j].getKeyBindingDisplayString_SAVE_ONLY());
            }
            
        }


        for (int i = 0; i < array_KeyRebindingFields.Length; i++)
        {
            for (int j = 0; j < array_KeyRebindingFields[i].Count; j++)
            {
                if (list_tmpStrings_duplicates.Contains(array_KeyRebindingFields[i][j].getKeyBindingDisplayString_SAVE_ONLY()))
                {
                    is_Found_dublicates_return = true;
                    array_KeyRebindingFields[i][j].setGotDuplicateKeyBind(true);
                }
            }
        }

        return is_Found_dublicates_return;
    }

    /// <summary>
    /// Clears every flag, then checks each category only against the categories it can share a key
    /// with. In_Game, Hangar and Map_Editor are each checked against Used_Everywhere.
    /// In_Game_and_Muliplayer_Lobby is checked against In_Game, the multiplayer lobby list and
    /// Used_Everywhere. Categories that are never paired, such as Hangar and Map_Editor, may reuse
    /// a key without a warning.
    /// </summary>
    public void checkForDuplicateKeyBinds(){
        reset_all_keys_flagged_as_duplicate_key_bind();
        bool is_Found_dublicates = false;


        if (check_for_duplicate_key_binds_multiple_entries(list_KeyRebindingFields_In_Game, list_KeyRebindingFields_Used_Everywhere))
        {
            is_Found_dublicates = true;
        }

        if (check_for_duplicate_key_binds_multiple_entries(list_KeyRebindingFields_In_Game_and_Muliplayer_Lobby, list_KeyRebindingFields_In_Game) ||
            check_for_duplicate_key_binds_multiple_entries(list_KeyRebindingFields_In_Game_and_Muliplayer_Lobby, list_KeyRebindingFields_Multiplayer_Lobby) ||
            check_for_duplicate_key_binds_multiple_entries(list_KeyRebindingFields_In_Game_and_Muliplayer_Lobby, list_KeyRebindingFields_Used_Everywhere))
        {
            is_Found_dublicates = true;
        }


        if (check_for_duplicate_key_binds_multiple_entries(list_KeyRebindingFields_Hangar, list_KeyRebindingFields_Used_Everywhere))
        {
            is_Found_dublicates = true;
        }


        if (check_for_duplicate_key_binds_multiple_entries(list_KeyRebindingFields_Map_Editor, list_KeyRebindingFields_Used_Everywhere))
        {
            is_Found_dublicates = true;
        }




        // The page-level warning image reflects whether any checked pair reported a conflict.
        img_Options_Controls_warningSign.enabled = is_Found_dublicates;
    }

    
    /// <summary>
    /// Loads each registered field with input switched off, turns input back on, and runs the
    /// duplicate check once at the end instead of once per field.
    /// </summary>
    public void loadAllKeybindSettings(){
        setChangeActionMap_to_NoInput(true);

        for (int i = 0; i < list_of_all_KeyRebindingFields_lists.Count; i++)
        {
            for (int j = 0; j < list_of_all_KeyRebindingFields_lists[i].Count; j++)
            {
                list_of_all_KeyRebindingFields_lists[i][j].loadKeybindSetting();
            }
        }


        setChangeActionMap_to_NoInput(false);


        checkForDuplicateKeyBinds();
    }

    /// <summary>
    /// Removes overrides from every map in the asset, not only from actions that have a field. It
    /// then saves each field so its PlayerPrefs entry holds the cleared state, and refreshes the
    /// labels before one duplicate check.
    /// </summary>
    public void resetAllKeybindSettings_to_Default(){
        foreach (InputActionMap inputActionMap in inputActionAsset.actionMaps){
            inputActionMap.RemoveAllBindingOverrides();
        }

        for (int i = 0; i < list_of_all_KeyRebindingFields_lists.Count; i++)
        {
            for (int j = 0; j < list_of_all_KeyRebindingFields_lists[i].Count; j++)
            {
                list_of_all_KeyRebindingFields_lists[i][j].saveKeybindSetting();
                list_of_all_KeyRebindingFields_lists[i][j].setKeyBindingDisplayString(false);
            }
        }

        checkForDuplicateKeyBinds();
    }

    private bool hasSet_keyBindingDisplayStrings = false;



    /// <summary>
    /// Rebinding and loading call this in true/false pairs; the enabling and disabling itself is
    /// done by the static player_Input_Manager member of Player_Input_Manager.
    /// </summary>
    public void setChangeActionMap_to_NoInput(bool isDisableInput){
            if (isDisableInput)
            {
                player_Input_Manager.Set_Disable_Action_Maps();
            }
            else
            {
                player_Input_Manager.Set_Enable_Action_Maps();
            }
    }
}
