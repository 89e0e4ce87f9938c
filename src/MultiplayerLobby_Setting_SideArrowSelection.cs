/*
 * A lobby row whose value is picked with previous and next arrows. Set_default_value_and_listeners
 * records the default with the modification tracker and adds PointerClick entries to two
 * EventTriggers that call the caller's previous and next callbacks. Set_selected_value later moves
 * the arrows to an option, can relabel the row and asks the tracker to check again.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using I2.Loc;

public class MultiplayerLobby_Setting_SideArrowSelection : MonoBehaviour
{
    [Header("SET THESE IN EDITOR")]
    [SerializeField]
    private Lobby_Setting_Modified_Methods lobby_Setting_Modified_Methods;

    [SerializeField]
    private MultiplayerLobby_UI_SideArrows sideArrows;

    [SerializeField]
    private Localize I2_Localize_setting_name;

    [SerializeField]
    private EventTrigger trigger_select_previous;

    [SerializeField]
    private EventTrigger trigger_select_next;


    public void Set_selected_value(byte new_value, string localization_term)
    {
        // The selection is applied before the modified check runs.
        sideArrows.SetOption_selected(new_value);



        if (localization_term != null)
        {
            I2_Localize_setting_name.SetTerm(localization_term);
        }

        lobby_Setting_Modified_Methods?.checkIfSettingIsModified();
    }

    #region Add Listener Methods:
    public void Set_default_value_and_listeners(short default_value, UnityAction onValueChanged_previous, UnityAction onValueChanged_next, string localization_term = null)
    {
        // The default arrives as a short, while Set_selected_value takes a byte.
        lobby_Setting_Modified_Methods?.Set_Default_Value(default_value);

        var entry_previous = new EventTrigger.Entry();
        entry_previous.eventID = EventTriggerType.PointerClick;
        // The click data is ignored, and the callback is invoked with no arguments.
        entry_previous.callback.AddListener((eventData) => { onValueChanged_previous.Invoke(); });
        // Entries are only ever added, so repeating the setup makes one click run the callback
        // more than once.
        trigger_select_previous.triggers.Add(entry_previous);

        var entry_next = new EventTrigger.Entry();
        entry_next.eventID = EventTriggerType.PointerClick;
        entry_next.callback.AddListener((eventData) => { onValueChanged_next.Invoke(); });
        trigger_select_next.triggers.Add(entry_next);




        if (localization_term != null)
        {
            I2_Localize_setting_name.SetTerm(localization_term);
        }
    }
    #endregion Add Listener Methods:


    #region Getters:
    public MultiplayerLobby_UI_SideArrows Get_SideArrows() { return sideArrows; }
    #endregion Getters:
}
