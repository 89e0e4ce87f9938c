/*
 * A UI entry for one saved ship, used both in the ship browser and in the selected-for-combat
 * section. It holds the ship record and its path, shows the name, and shows a warning icon when
 * requirements are not met. A star icon reflects whether the ship's ID is in
 * ShipsSelectedForCombatManager's static dictionary: full when it is, outline when it is not.
 * Clicking a star selects or deselects the ship, updates that dictionary and the combat section,
 * and then refreshes the icon with DOTween effects. Hovering mirrors the hover state onto the
 * entry with the same ship ID in the other list and switches which ship is previewed.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ShipSelecter_ShipObject : MonoBehaviour
{
    [SerializeField]
    private string shipPath;
    [SerializeField]
    private TMP_Text tmp_shipName;
    [SerializeField]
    private Image img_warningSign;
    [SerializeField]
    private EventTrigger eventTrigger_button_main_background;
    [SerializeField]
    private GameObject obj_star_full;
    [SerializeField]
    private GameObject obj_star_outline;
    [SerializeField]
    private Image img_star_full_star;
    [SerializeField]
    private Image img_star_full_glowCircle;
    [SerializeField]
    private Color star_full_glowCircle_startColor;
    [SerializeField]
    private Color star_full_glowCircle_endColor;
    [SerializeField]
    private Image img_star_outline_star;
    [SerializeField]
    private UI_Button_ChangeColorOnPointerEnter uI_Button_ChangeColorOnPointerEnter;

    private SavedShip_v1 savedShip_v1;
    private static ulong button_with_pointer_inside_shipID;
    private bool _isPointerInside_icon_Star_Full = false;
    private bool _isPointerInside_icon_Star_Outline = false;
    /// <summary>
    /// Incremented on entering any star or cross icon area; any exit resets it to 0 rather than
    /// decrementing. A positive value marks a selected ship as having the pointer over its icons.
    /// </summary>
    private int _number_of_OnPointerEnters_active_on_icon_area = 0;



    ShipSelector_ShipObject_SelectedForCombatStatus selectedForCombatStatus = ShipSelector_ShipObject_SelectedForCombatStatus.NotSelected;

    /// <summary>
    /// Decides which list hover is mirrored to and which scroll handler is used, and it blocks
    /// selecting again from within the combat section.
    /// </summary>
    private bool isButtonInSelectedForCombatSection = false;

    void Start()
    {
        // setShip must have run before Start, because the status refresh reads
        // savedShip_v1.shipID.
        updateSelectedForCombatStatus();
    }

    public void setShip(string ship_file_full_path)
    {
        // Loads the record from disk through the file manager, then shows its name and
        // requirements warning.
        SavedShip_v1 savedShip = ShipStorageManager_ShipFileManager.Get_SavedShip_v1_from_full_file_path(ship_file_full_path);
        shipPath = ship_file_full_path;
        savedShip_v1 = savedShip;
        tmp_shipName.text = savedShip.shipName;
        setDoesShipMeetRequirements(this.savedShip_v1.isShipRequirementsMet);
    }

    public void setShip(SavedShip_v1 savedShip, string shipPath)
    {
        this.savedShip_v1 = savedShip;
        this.shipPath = shipPath;
        tmp_shipName.text = savedShip.shipName;
        setDoesShipMeetRequirements(this.savedShip_v1.isShipRequirementsMet);
    }

    public void updateSelectedForCombatStatus()
    {
        // Before both icons are hidden, a pointer-exit with null event data is sent through the
        // EventTrigger of whichever icon the pointer is over, so that its registered exit handlers
        // run.
        if (_isPointerInside_icon_Star_Full)
        {
            obj_star_full.GetComponent<EventTrigger>().OnPointerExit(null);
        }
        if (_isPointerInside_icon_Star_Outline)
        {
            obj_star_outline.GetComponent<EventTrigger>().OnPointerExit(null);
        }

        obj_star_full.SetActive(false);
        obj_star_outline.SetActive(false);



        // Priority among selected states: an entry in the combat section comes first, then the
        // pointer being over the icon area, then plain selected. All three show the full star.
        if (ShipsSelectedForCombatManager.STATIC_DICTIONARY_SHIPS_SELECTED_FOR_COMBAT.ContainsKey(savedShip_v1.shipID))
        {
            if (this.isButtonInSelectedForCombatSection)
            {
                selectedForCombatStatus = ShipSelector_ShipObject_SelectedForCombatStatus.Selected_InSelectedForCombatArea;
            }
            else if (this._number_of_OnPointerEnters_active_on_icon_area > 0)
            {
                selectedForCombatStatus = ShipSelector_ShipObject_SelectedForCombatStatus.Selected_with_pointer_inside;
            }
            else
            {
                selectedForCombatStatus = ShipSelector_ShipObject_SelectedForCombatStatus.Selected;
            }
        }
        else
        {
            selectedForCombatStatus = ShipSelector_ShipObject_SelectedForCombatStatus.NotSelected;
        }

        // Both flags are cleared because the icons were just hidden; enter events on the newly
        // shown icon set them again.
        this._isPointerInside_icon_Star_Full = false;
        this._isPointerInside_icon_Star_Outline = false;

        if (selectedForCombatStatus == ShipSelector_ShipObject_SelectedForCombatStatus.Selected_InSelectedForCombatArea || selectedForCombatStatus == ShipSelector_ShipObject_SelectedForCombatStatus.Selected || selectedForCombatStatus == ShipSelector_ShipObject_SelectedForCombatStatus.Selected_with_pointer_inside)
        {
            obj_star_full.SetActive(true);

            // The new state's effect starts while the other state's tweens are jumped to their end
            // with DOComplete, so the two effects never run together.
            play_ShipObjectSelectedForCombat_effect(true);
            play_ShipObjectDeSelectedForCombat_effect(false);
        }
        else if (selectedForCombatStatus == ShipSelector_ShipObject_SelectedForCombatStatus.NotSelected)
        {
            obj_star_outline.SetActive(true);

            play_ShipObjectSelectedForCombat_effect(false);
            play_ShipObjectDeSelectedForCombat_effect(true);
        }
    }

    private void play_ShipObjectSelectedForCombat_effect(bool isStart)
    {
        if (isStart)
        {
            // resetting scale
            img_star_full_star.transform.localScale = Vector3.one;
            // Scale is reset to 1 first, so repeated toggles do not compound. The punch adds up to
            // +1 on each axis over 0.2 s, with 10 vibrations and elasticity 1.
            img_star_full_star.transform.DOPunchScale(new Vector3(1, 1, 1), 0.2f, 10, 1f);


            // The glow grows from zero to full size while fading from the start color to the end
            // color, both over 0.2 s.
            img_star_full_glowCircle.transform.localScale = Vector3.zero;
            img_star_full_glowCircle.transform.DOScale(new Vector3(1, 1, 1), 0.2f).SetEase(Ease.OutCubic);
            img_star_full_glowCircle.color = star_full_glowCircle_startColor;
            img_star_full_glowCircle.DOColor(star_full_glowCircle_endColor, 0.2f).SetEase(Ease.Linear);
        }
        else
        {

            img_star_full_star.transform.DOComplete();
            img_star_full_glowCircle.transform.DOComplete();
            img_star_full_glowCircle.DOComplete();
        }
    }

    private void play_ShipObjectDeSelectedForCombat_effect(bool isStart)
    {
        if (isStart)
        {
            // resetting scale
            img_star_outline_star.transform.localScale = Vector3.one;
            // The same punch as the full star, only smaller (+0.3).
            img_star_outline_star.transform.DOPunchScale(new Vector3(0.3f, 0.3f, 0.3f), 0.2f, 10, 1f);
        }
        else
        {

            img_star_outline_star.transform.DOComplete();
        }
    }

    /// <summary>
    /// On select, the call is refused when this entry already sits in the combat section. If the
    /// static list rejects the ship, a too-many-ships message is shown and the method returns
    /// without refreshing the icon. On deselect, the ship leaves the static list, the storage
    /// manager also removes it when this entry is in the combat section, and the combat-section
    /// entry is always removed.
    /// </summary>
    private void setShipSelectedForCombat(bool isSelected)
    {
        Debug.Log("AAA setShipSelectedForCombat() - isSelected: " + isSelected + ", isButtonInSelectedForCombatSection: " + isButtonInSelectedForCombatSection);
        if (isSelected) // select ship for combat
        {
            if (this.isButtonInSelectedForCombatSection) // if this is supposed to add ship when it's already added
            {
                Debug.LogError("[ShipSelecter_ShipObject] setShipSelectedForCombat() - isSelected: " + isSelected + ", isButtonInSelectedForCombatSection: " + isButtonInSelectedForCombatSection);
                return;
            }
            // Only when the static list accepts the ship is a matching entry, with its path, added
            // to the combat section.
            if (ShipsSelectedForCombatManager.Add_Ship_to_SELECTED_FOR_COMBAT_list(savedShip_v1.shipID, savedShip_v1))
            {
                GameMaster.GM.getShipStorageManager().getShipStorageManager_ShipsSelectedForCombat().addShipSelectedForCombat(savedShip_v1, shipPath);
            }
            else
            {
                GameMaster.GM.getScreenMessagesUIManager().addSreenMessage(ScreenMessageType.ShipManager_too_many_spacecrafts_selected_for_combat, null);
                return;
            }
        }
        else // deselect ship for combat
        {
            ShipsSelectedForCombatManager.Remove_Ship_from_SELECTED_FOR_COMBAT_list(savedShip_v1.shipID);
            if (this.isButtonInSelectedForCombatSection)
            {
                GameMaster.GM.getShipStorageManager().remove_Ship_as_selected_for_combat(savedShip_v1.shipID);
            }
            else
            {

            }
            GameMaster.GM.getShipStorageManager().getShipStorageManager_ShipsSelectedForCombat().removeShipSelectedForCombat(savedShip_v1.shipID);
        }

        updateSelectedForCombatStatus();
    }

    // event trigger funtions

    public void OnPointer_enter_and_exit(BaseEventData data)
    {
        // Hover is copied to the first entry with the same ship ID in the opposite list, so the
        // same ship shows as hovered in both places.
        if (isButtonInSelectedForCombatSection)
        {
            for (int i = 0; i < GameMaster.GM.getShipStorageManager().get_list_ShipSelecter_ShipObjects().Count; i++)
            {
                if (GameMaster.GM.getShipStorageManager().get_list_ShipSelecter_ShipObjects()[i].getSavedShip_v1().shipID == savedShip_v1.shipID)
                {
                    GameMaster.GM.getShipStorageManager().get_list_ShipSelecter_ShipObjects()[i].getUI_Button_ChangeColorOnPointerEnter().setIsHovered(uI_Button_ChangeColorOnPointerEnter.getIsHovered());
                    break;
                }
            }
        }
        else
        {
            for (int i = 0; i < GameMaster.GM.getShipStorageManager().getShipStorageManager_ShipsSelectedForCombat().get_list_ShipSelecter_ShipObjects().Count; i++)
            {
                if (GameMaster.GM.getShipStorageManager().getShipStorageManager_ShipsSelectedForCombat().get_list_ShipSelecter_ShipObjects()[i].getSavedShip_v1().shipID == savedShip_v1.shipID)
                {
                    GameMaster.GM.getShipStorageManager().getShipStorageManager_ShipsSelectedForCombat().get_list_ShipSelecter_ShipObjects()[i].getUI_Button_ChangeColorOnPointerEnter().setIsHovered(uI_Button_ChangeColorOnPointerEnter.getIsHovered());
                    break;
                }
            }
        }

        // Hovering previews this ship, and un-hovering returns the preview to the selected ship.
        if (uI_Button_ChangeColorOnPointerEnter.getIsHovered())
        {
            GameMaster.GM.getShipStorageManager().Set_Previewed_Ship(getSavedShip_v1(), getShipPath());
        }
        else
        {
            GameMaster.GM.getShipStorageManager().Set_Previewed_Ship_to_selected_ship();
        }

    }

    public void OnPointerClick(BaseEventData baseEventData)
    {
        GameMaster.GM.getShipStorageManager().OnClick_ShipObject(this);
    }

    public void OnScroll(BaseEventData baseEventData)
    {
        // Scrolling is routed to whichever list holds this entry.
        if (isButtonInSelectedForCombatSection)
            GameMaster.GM.getShipStorageManager().getShipStorageManager_ShipsSelectedForCombat().OnScroll_when_pointer_is_over_map_or_folder_object(baseEventData.currentInputModule.input.mouseScrollDelta.y);
        else
            GameMaster.GM.getShipStorageManager().OnScroll_when_pointer_is_over_map_or_folder_object(baseEventData.currentInputModule.input.mouseScrollDelta.y);
    }

    public void OnPointerClick_SelectShipForCombat(BaseEventData baseEventData)
    {
        setShipSelectedForCombat(true);
    }

    public void OnPointerClick_DeSelectShipForCombat(BaseEventData baseEventData)
    {
        setShipSelectedForCombat(false);
    }

    public void OnPointerEnter_Star_Full(BaseEventData data)
    {
        _number_of_OnPointerEnters_active_on_icon_area++;
        _isPointerInside_icon_Star_Full = true;
    }

    public void OnPointerExit_Star_Full(BaseEventData data)
    {
        // Resetting to 0 on any exit clears the count for every icon area at once.
        _number_of_OnPointerEnters_active_on_icon_area = 0;
        _isPointerInside_icon_Star_Full = false;
    }

    public void OnPointerEnter_Star_Outline(BaseEventData data)
    {
        _number_of_OnPointerEnters_active_on_icon_area++;
        _isPointerInside_icon_Star_Outline = true;
    }

    public void OnPointerExit_Star_Outline(BaseEventData data)
    {
        _number_of_OnPointerEnters_active_on_icon_area = 0;
        _isPointerInside_icon_Star_Outline = false;
    }

    /// <summary>
    /// The cross icons only change the counter and set no inside flag, so
    /// updateSelectedForCombatStatus sends them no exit event.
    /// </summary>
    public void OnPointerEnter_Cross_Full(BaseEventData data)
    {
        _number_of_OnPointerEnters_active_on_icon_area++;
    }

    public void OnPointerExit_Cross_Full(BaseEventData data)
    {
        _number_of_OnPointerEnters_active_on_icon_area = 0;
    }

    public void OnPointerEnter_Cross_Outline(BaseEventData data)
    {
        _number_of_OnPointerEnters_active_on_icon_area++;
    }

    public void OnPointerExit_Cross_Outline(BaseEventData data)
    {
        _number_of_OnPointerEnters_active_on_icon_area = 0;
    }

    // Common getter and setters

    public string getShipPath()
    {
        return shipPath;
    }



    public SavedShip_v1 getSavedShip_v1()
    {
        return savedShip_v1;
    }

    public void setDoesShipMeetRequirements(bool doesMapMeetRequirements)
    {
        // The warning is shown when the requirements are not met.
        img_warningSign.enabled = !doesMapMeetRequirements;
    }

    public void setButtonInSelectedForCombatSection(bool isButtonInSelectedForCombatSection)
    {
        this.isButtonInSelectedForCombatSection = isButtonInSelectedForCombatSection;
    }

    public UI_Button_ChangeColorOnPointerEnter getUI_Button_ChangeColorOnPointerEnter()
    {
        return uI_Button_ChangeColorOnPointerEnter;
    }

}
