/*
 * A lobby row for a numeric game setting typed into a TextMeshPro input field. The caller passes a
 * byte, short, int or float AdjustableGameSetting. Its current value becomes the placeholder, and
 * its range is shown as "(min-max)". A shared helper then records that value as the default with
 * Lobby_Setting_Modified_Methods, attaches the caller's change and end-edit handlers, and can set
 * the localized name. Later, Set_new_current_value writes a value into the field and asks the
 * tracker to check again.
 */
using UnityEngine;
using TMPro;
using UnityEngine.Events;
using I2.Loc;

public class MultiplayerLobby_Setting_InputField : MonoBehaviour
{
    [Header("SET THESE IN EDITOR")]
    [SerializeField]
    private Lobby_Setting_Modified_Methods lobby_Setting_Modified_Methods;

    [SerializeField]
    private TMP_InputField tmp_InputField;
    [SerializeField]
    private TMP_Text tmp_InputField_placeholder_text;

    [SerializeField]
    private TMP_Text tmp_value_range;

    [SerializeField]
    private Localize I2_Localize_setting_name;



    public void Set_new_current_value(string new_value)
    {
        // Assigning text on a TMP_InputField raises onValueChanged, so the caller's handler runs
        // before the modified check.
        tmp_InputField.text = new_value;
        lobby_Setting_Modified_Methods?.checkIfSettingIsModified();
    }

    public void Set_default_value_and_listeners(AdjustableGameSetting_Byte adjustableGameSetting, UnityAction<string> onValueChanged_call, UnityAction<string> onEndEdit_call, string localization_term = null)
    {
        // The setting's current value serves both as the placeholder shown while the field is
        // empty and as the recorded default.
        string default_value = adjustableGameSetting.value.ToString();

        tmp_InputField_placeholder_text.text =    default_value;
        // For example, min 1 and max 10 give "(1-10)".
        tmp_value_range.text = "(" + adjustableGameSetting.min_value.ToString() + "-" + adjustableGameSetting.max_value.ToString() + ")";

        Set_default_value_and_listeners2(default_value, onValueChanged_call, onEndEdit_call, localization_term);
    }
    public void Set_default_value_and_listeners(AdjustableGameSetting_Short adjustableGameSetting, UnityAction<string> onValueChanged_call, UnityAction<string> onEndEdit_call, string localization_term = null)
    {
        string default_value = adjustableGameSetting.value.ToString();

        tmp_InputField_placeholder_text.text =    default_value;
        tmp_value_range.text = "(" + adjustableGameSetting.min_value.ToString() + "-" + adjustableGameSetting.max_value.ToString() + ")";

        Set_default_value_and_listeners2(default_value, onValueChanged_call, onEndEdit_call, localization_term);
    }
    public void Set_default_value_and_listeners(AdjustableGameSetting_Int adjustableGameSetting, UnityAction<string> onValueChanged_call, UnityAction<string> onEndEdit_call, string localization_term = null)
    {
        string default_value = adjustableGameSetting.value.ToString();

        tmp_InputField_placeholder_text.text =    default_value;
        tmp_value_range.text = "(" + adjustableGameSetting.min_value.ToString() + "-" + adjustableGameSetting.max_value.ToString() + ")";

        Set_default_value_and_listeners2(default_value, onValueChanged_call, onEndEdit_call, localization_term);
    }
    public void Set_default_value_and_listeners(AdjustableGameSetting_Float adjustableGameSetting, UnityAction<string> onValueChanged_call, UnityAction<string> onEndEdit_call, string localization_term = null)
    {
        // float.ToString follows the current culture, so 0.5 can appear as "0,5".
        string default_value = adjustableGameSetting.value.ToString();

        tmp_InputField_placeholder_text.text = default_value;
        tmp_value_range.text = "(" + adjustableGameSetting.min_value.ToString() + "-" + adjustableGameSetting.max_value.ToString() + ")";

        Set_default_value_and_listeners2(default_value, onValueChanged_call, onEndEdit_call, localization_term);
    }


    private void Set_default_value_and_listeners2(string default_value, UnityAction<string> onValueChanged_call, UnityAction<string> onEndEdit_call, string localization_term)
    {
        lobby_Setting_Modified_Methods?.Set_Default_Value(default_value);

        // AddListener only appends, so each call to this helper adds another copy of the handlers.
        tmp_InputField.onValueChanged.AddListener(onValueChanged_call);
        tmp_InputField.onEndEdit.AddListener(onEndEdit_call);

        // A null term leaves the name already set on the Localize component.
        if (localization_term != null)
        {
            I2_Localize_setting_name.SetTerm(localization_term);
        }
    }



    public TMP_InputField Get_tmp_InputField() { return tmp_InputField; }
    public TMP_Text Get_tmp_value_range() { return tmp_value_range; }
}
