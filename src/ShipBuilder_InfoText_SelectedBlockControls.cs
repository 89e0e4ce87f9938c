/*
 * Shows the keys currently bound to rotating and flipping the selected block in the ship builder,
 * and sizes a background box behind each key label to fit its text. The labels are refreshed once
 * at Start and again each time the manager's static event fires. The event subscription is held
 * only while the component is enabled. The key strings are read through the manager's static
 * instance, so that instance must already be assigned before Start or any event runs.
 */
using UnityEngine;
using TMPro;

public class ShipBuilder_InfoText_SelectedBlockControls : MonoBehaviour
{
    /// <summary>
    /// Extra width added to each label's width for its background; for example, a text rect 40 wide
    /// gets a background 48 wide, with the same height as the text.
    /// </summary>
    private float keyBackground_borderSize_x = 8;
    
    
    [SerializeField]
    private TMP_Text tmp_rotateBlockLeft_key;
    [SerializeField]
    private RectTransform rt_rotateBlockLeft_key_background;
    [SerializeField]
    private TMP_Text tmp_rotateBlockRight_key;
    [SerializeField]
    private RectTransform rt_rotateBlockRight_key_background;
    [SerializeField]
    private TMP_Text tmp_flipBlock_Vertically_key;
    [SerializeField]
    private RectTransform rt_flipBlock_Vertically_key_background;
    [SerializeField]
    private TMP_Text tmp_flipBlock_Horizontally_key;
    [SerializeField]
    private RectTransform rt_flipBlock_Horizontally_key_background;
    
    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps the static event from calling this
    /// component while it is disabled or after it is destroyed.
    /// </summary>
    private void OnEnable()
    {
        Options_Controls_KeyBindsChangedManager.OnKeyBindsChanged += OnKeybindsChanged;
    }

    private void OnDisable()
    {
        Options_Controls_KeyBindsChangedManager.OnKeyBindsChanged -= OnKeybindsChanged;
    }

    void Start()
    {
        setKeybindString();
    }

    public void OnKeybindsChanged()
    {
        setKeybindString();
    }


    public void setKeybindString()
    {        
        tmp_rotateBlockLeft_key.text = Options_Controls_KeyBindsChangedManager.current_Options_Controls_KeyBindsChangedManager.krf_ShipBuilder_RotateSelectedBlockLeft.getKeyBindingDisplayString_DisplayUI();
        tmp_rotateBlockRight_key.text = Options_Controls_KeyBindsChangedManager.current_Options_Controls_KeyBindsChangedManager.krf_ShipBuilder_RotateSelectedBlockRight.getKeyBindingDisplayString_DisplayUI();
        tmp_flipBlock_Horizontally_key.text = Options_Controls_KeyBindsChangedManager.current_Options_Controls_KeyBindsChangedManager.krf_ShipBuilder_FlipSelectedBlockHorizontally.getKeyBindingDisplayString_DisplayUI();
        tmp_flipBlock_Vertically_key.text = Options_Controls_KeyBindsChangedManager.current_Options_Controls_KeyBindsChangedManager.krf_ShipBuilder_FlipSelectedBlockVertically.getKeyBindingDisplayString_DisplayUI();        
        // Runs pending canvas layout so any layout that sizes the text rects picks up the new
        // strings before their sizeDelta is read below; otherwise the backgrounds would be sized
        // to the previous text.
        Canvas.ForceUpdateCanvases();
        // Each background takes its label's width plus the border, and the label's height
        // unchanged.
        rt_rotateBlockLeft_key_background.sizeDelta = new Vector2(tmp_rotateBlockLeft_key.rectTransform.sizeDelta.x + keyBackground_borderSize_x , tmp_rotateBlockLeft_key.rectTransform.sizeDelta.y);        
        rt_rotateBlockRight_key_background.sizeDelta = new Vector2(tmp_rotateBlockRight_key.rectTransform.sizeDelta.x + keyBackground_borderSize_x , tmp_rotateBlockRight_key.rectTransform.sizeDelta.y);        
        rt_flipBlock_Horizontally_key_background.sizeDelta = new Vector2(tmp_flipBlock_Horizontally_key.rectTransform.sizeDelta.x + keyBackground_borderSize_x , tmp_flipBlock_Horizontally_key.rectTransform.sizeDelta.y);        
        rt_flipBlock_Vertically_key_background.sizeDelta = new Vector2(tmp_flipBlock_Vertically_key.rectTransform.sizeDelta.x + keyBackground_borderSize_x , tmp_flipBlock_Vertically_key.rectTransform.sizeDelta.y);      
    }
}
