/*
 * Exposes the configured key-rebinding fields through a static reference to the instance that last
 * ran Awake, and broadcasts a static event when bindings change. Callers only raise a flag with
 * setKeyBindsChangedLastUpdate(true). The next Update fires the event once and clears the flag, so
 * subscribers refresh in a later frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Options_Controls_KeyBindsChangedManager : MonoBehaviour
{  
    // public
    public static Options_Controls_KeyBindsChangedManager current_Options_Controls_KeyBindsChangedManager;

    public delegate void KeyBindsChanged();    
    public static event KeyBindsChanged OnKeyBindsChanged;

    [SerializeField] public KeyRebindingField krf_ShowScoreboard;
    [SerializeField] public KeyRebindingField krf_OpenShipSelecter;
    [SerializeField] public KeyRebindingField krf_ActivateSelfDestruct;

    [SerializeField] public KeyRebindingField krf_ShipBuilder_RotateSelectedBlockLeft;
    [SerializeField] public KeyRebindingField krf_ShipBuilder_RotateSelectedBlockRight;
    [SerializeField] public KeyRebindingField krf_ShipBuilder_FlipSelectedBlockVertically;
    [SerializeField] public KeyRebindingField krf_ShipBuilder_FlipSelectedBlockHorizontally;
    
    
    private bool didKeybindsChangeLastUpdate;
    
    

    void Awake()
    {
        current_Options_Controls_KeyBindsChangedManager = this;
    }

    private void Update()
    {
        // Several calls that set the flag within one frame still produce a single event, because
        // the flag is cleared only after firing.
        if (didKeybindsChangeLastUpdate == true)
        {
            KeybindsChanged();
            setKeyBindsChangedLastUpdate(false);
        }
    }
    
    public void KeybindsChanged()
    {        
        Debug.Log("Options_Controls_KeyBindsChangedManager - KeybindsChanged()");
        // With no subscribers the event is null, and invoking it would throw.
        if (OnKeyBindsChanged != null)
        {
            OnKeyBindsChanged();        
        }
    }                

    public void setKeyBindsChangedLastUpdate(bool didKeybindsChangeLastUpdate)
    {
        this.didKeybindsChangeLastUpdate = didKeybindsChangeLastUpdate;
    }
}
