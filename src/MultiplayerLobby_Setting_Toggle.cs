/*
 * A lobby row for an on/off game setting. Setup records the default with the modification tracker,
 * attaches the caller's Toggle handler and can relabel the row. Set_new_current_value then sets
 * isOn and asks the tracker to check again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using I2.Loc;

public class MultiplayerLobby_Setting_Toggle : MonoBehaviour
{
    [Header("SET THESE IN EDITOR")]
    [SerializeField]
    private Lobby_Setting_Modified_Methods lobby_Setting_Modified_Methods;

    [SerializeField]
    private Toggle toggle;

    [SerializeField]
    private Localize I2_Localize_setting_name;

    public void Set_new_current_value(bool new_value)
    {
        // Unity's Toggle invokes onValueChanged only when isOn actually changes, so the caller's
        // handler runs only for a different value.
        toggle.isOn = new_value;
        lobby_Setting_Modified_Methods?.checkIfSettingIsModified();
    }

    public void Set_default_value_and_listeners(bool default_value, UnityAction<bool> onValueChanged_call, string localization_term = null)
    {
        lobby_Setting_Modified_Methods?.Set_Default_Value(default_value);

        // Each call adds one more listener; none are removed here.
        toggle.onValueChanged.AddListener(onValueChanged_call);

        if (localization_term != null)
        {
            I2_Localize_setting_name.SetTerm(localization_term);
        }
    }


    #region Getters:
    public Toggle Get_Toggle() { return toggle; }
    #endregion Getters:
}
