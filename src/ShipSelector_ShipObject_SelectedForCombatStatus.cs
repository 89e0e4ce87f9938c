/*
 * Ship selection states: not selected, selected, selected with the pointer inside, or in the
 * selected-for-combat area.
 */
using UnityEngine;

public enum ShipSelector_ShipObject_SelectedForCombatStatus
{
    NotSelected,
    Selected,
    Selected_with_pointer_inside,
    Selected_InSelectedForCombatArea,
}
