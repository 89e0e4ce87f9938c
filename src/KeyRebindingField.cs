/*
 * Rebinds one input action from an options button and keeps its overrides in PlayerPrefs as JSON.
 * In Start the field joins one category list on Options_Controls. Options_Controls later loads
 * every registered field and compares the fields' saved display strings to find duplicates. A
 * click disables input and starts an interactive rebind; on completion input and the button come
 * back, the label is refreshed with a duplicate check, and the binding is saved. Both saving and
 * loading copy the first binding's override path onto the linked actions.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;

public class KeyRebindingField : MonoBehaviour
{
    [SerializeField] private bool isAllowedToRebindToMouse = false;

    [SerializeField] private Options_Main options_Main;
    [SerializeField] private Options_Controls options_Controls;

    [SerializeField] private InputActionReference action;

    [SerializeField] private Button button_key;

    [SerializeField] private TMPro.TMP_Text tmp_KeyDisplayText;
    [SerializeField] private TMPro.TMP_Text tmp_WaitingForInput;

    [SerializeField] private GameObject obj_dublicate_keybind_warningSign;

    [SerializeField] private Enum_InputAction_Check_For_Duplicate_Category enum_InputAction_Check_For_Duplicate_Category;

    /// <summary>
    /// Actions that receive this action's first binding override path on each save or load; a null
    /// list skips that step.
    /// </summary>
    [SerializeField] private List<InputActionReference> list_InputActions_to_also_change; 

	private InputActionRebindingExtensions.RebindingOperation rebindingOperation;

    private string keyBindingDisplayString_DisplayUI;
    /// <summary>
    /// Raw display string of binding zero; Options_Controls treats two fields as conflicting only
    /// when these strings are identical.
    /// </summary>
    private string keyBindingDisplayString_SAVE_ONLY;

    private string actionName;
    /// <summary>
    /// Fixed prefix plus the action name, so actions that share a name also share one PlayerPrefs
    /// entry.
    /// </summary>
    private string playerPrefSaveString;

    /// <summary>
    /// Adds the field to at most one list, chosen by the category; with NOT_SET it only logs an
    /// error, so Options_Controls never loads, resets or checks this field. Options_Controls
    /// creates these lists in its Awake, which must have run before this Start.
    /// </summary>
    private void Start(){
        actionName = action.action.name;
        playerPrefSaveString = FinalSettings.PlayerPrefKey_keybindSetting + actionName;

        if(enum_InputAction_Check_For_Duplicate_Category == Enum_InputAction_Check_For_Duplicate_Category.NOT_SET)
            Debug.LogError("[KeyRebindingField] Enum_InputAction_Check_For_Duplicate_Category.NOT_SET");
        
        else if(enum_InputAction_Check_For_Duplicate_Category == Enum_InputAction_Check_For_Duplicate_Category.In_Game)
            options_Controls.list_KeyRebindingFields_In_Game.Add(this);

        else if(enum_InputAction_Check_For_Duplicate_Category == Enum_InputAction_Check_For_Duplicate_Category.In_Game_and_Multiplayer_Lobby)
            options_Controls.list_KeyRebindingFields_In_Game_and_Muliplayer_Lobby.Add(this);

        else if(enum_InputAction_Check_For_Duplicate_Category == Enum_InputAction_Check_For_Duplicate_Category.Hangar)
            options_Controls.list_KeyRebindingFields_Hangar.Add(this);

        else if(enum_InputAction_Check_For_Duplicate_Category == Enum_InputAction_Check_For_Duplicate_Category.Map_Editor)
            options_Controls.list_KeyRebindingFields_Map_Editor.Add(this);

        else if(enum_InputAction_Check_For_Duplicate_Category == Enum_InputAction_Check_For_Duplicate_Category.Used_Everywhere)
            options_Controls.list_KeyRebindingFields_Used_Everywhere.Add(this);
    }

	public void startRebinding(){
		Debug.Log("[KeyRebindingField] startRebinding() BEFORE key: " + action.action.GetBindingDisplayString());

        Debug.Log("[KeyRebindingField] rebindComplete() BEFORE key: " + action.action.bindings[0].GetHashCode());
        Debug.Log("[KeyRebindingField] rebindComplete() BEFORE key: " + action.action.bindings[0].ToDisplayString());
        Debug.Log("[KeyRebindingField] rebindComplete() BEFORE key: " + action.action.bindings[0].ToString());


        options_Controls.setChangeActionMap_to_NoInput(true);

        button_key.interactable = false;
        tmp_KeyDisplayText.enabled = false;
        tmp_WaitingForInput.enabled = true;
        options_Main.setWaitingForKeyRebingInput(true);

        // OnMatchWaitForAnother(0.1f) keeps listening for a tenth of a second after a match so a
        // better control can still win; both branches end in rebindComplete.
        if (isAllowedToRebindToMouse){
            rebindingOperation = action.action.PerformInteractiveRebinding()    
                .WithExpectedControlType("axis") // Only allows Mouse movement.
                .OnMatchWaitForAnother(0.1f)
                .OnComplete(operation => rebindComplete())
                .Start();
        }
        else{
            rebindingOperation = action.action.PerformInteractiveRebinding()    
                .WithControlsExcluding("Mouse")
                .OnMatchWaitForAnother(0.1f)
                .OnComplete(operation => rebindComplete())
                .Start();
        }



	}

    
	/// <summary>
	/// Disposes the finished operation, then restores input and the button, refreshes the label
	/// with a duplicate check and clears the waiting state. It saves last, so the linked actions
	/// pick up the new path.
	/// </summary>
	private void rebindComplete(){
		rebindingOperation.Dispose();

		Debug.Log("[KeyRebindingField] rebindComplete() AFTER key: " + action.action.GetBindingDisplayString());

        Debug.Log("[KeyRebindingField] rebindComplete() AFTER key: " + action.action.bindings[0].GetHashCode());
        Debug.Log("[KeyRebindingField] rebindComplete() AFTER key: " + action.action.bindings[0].ToDisplayString());
        Debug.Log("[KeyRebindingField] rebindComplete() AFTER key: " + action.action.bindings[0].ToString());


        options_Controls.setChangeActionMap_to_NoInput(false);
        button_key.interactable = true;
        setKeyBindingDisplayString(true);

        options_Main.setWaitingForKeyRebingInput(false);
        saveKeybindSetting();

	}



	public void saveKeybindSetting() {
        Debug.Log("[KeyRebindingField] saveKeybindSettings() " + actionName);


        string rebinds = action.action.SaveBindingOverridesAsJson();
		PlayerPrefs.SetString(playerPrefSaveString, rebinds);
        Debug.Log(rebinds);

        load_saved_keybind_to_all_actions_that_use_same_key();
    }




    /// <summary>
    /// With no saved entry the action keeps its current bindings; the label skips the duplicate
    /// check because loadAllKeybindSettings runs one check after all fields have loaded.
    /// </summary>
    public void loadKeybindSetting() {
		string rebinds = PlayerPrefs.GetString(playerPrefSaveString, string.Empty);
		
		if (!string.IsNullOrEmpty(rebinds)) {
			action.action.LoadBindingOverridesFromJson(rebinds);
		}

        
        setKeyBindingDisplayString(false);

        load_saved_keybind_to_all_actions_that_use_same_key();
    }

    /// <summary>
    /// Returns early when there is no list or no saved entry; otherwise each linked action gets
    /// binding zero's override path from this action, so it follows this binding.
    /// </summary>
    void load_saved_keybind_to_all_actions_that_use_same_key()
    {
        if (list_InputActions_to_also_change == null)
            return;

        string rebinds = PlayerPrefs.GetString(playerPrefSaveString, string.Empty);

        if (string.IsNullOrEmpty(rebinds))
            return;

        for (int i = 0; i < list_InputActions_to_also_change.Count; i++) {
            list_InputActions_to_also_change[i].action.ApplyBindingOverride(action.action.bindings[0].overridePath);          
        }

    }
    


    public void resetKeybind_to_Default(){
    }

    public void OnClick_RebindKey(){
        startRebinding();
    }

    


    public void setKeyBindingDisplayString(bool isCheckForDuplicates){
        // Drops the first six characters, so the display string must have at least six; a
        // ten-character string leaves its last four characters for the label.
        keyBindingDisplayString_DisplayUI = action.action.GetBindingDisplayString().Substring(6, action.action.GetBindingDisplayString().Length - 6);
        

        // Save Only
        keyBindingDisplayString_SAVE_ONLY = action.action.bindings[0].ToDisplayString();


        tmp_KeyDisplayText.text = keyBindingDisplayString_DisplayUI;

        tmp_KeyDisplayText.enabled = true;
        tmp_WaitingForInput.enabled = false;

        // Batch callers pass false and run checkForDuplicateKeyBinds once themselves; the changed
        // flag is set on every call.
        if(isCheckForDuplicates)
            options_Controls.checkForDuplicateKeyBinds();
        Options_Controls_KeyBindsChangedManager.current_Options_Controls_KeyBindsChangedManager.setKeyBindsChangedLastUpdate(true);
    }

    public void setGotDuplicateKeyBind(bool gotDuplicateKeyBind){
        obj_dublicate_keybind_warningSign.SetActive(gotDuplicateKeyBind);
    }

    public string getKeyBindingDisplayString_SAVE_ONLY(){
        return keyBindingDisplayString_SAVE_ONLY;
    }
    public string getKeyBindingDisplayString_DisplayUI(){
        return keyBindingDisplayString_DisplayUI;
    }

}
