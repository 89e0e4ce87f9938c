/*
 * Holds a selected option index as a byte, with no link to the shown text.
 * Lobby_Setting_Modified_Methods compares that index with a default and tints this text.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MultiplayerLobby_UI_SideArrows : MonoBehaviour
{
    [SerializeField] private TMP_Text tmp_selected_option_text;

    /// <summary>
    /// The byte limits the index to the range 0–255.
    /// </summary>
    private byte option_selected;

    public byte GetOption_selected()
    {
        return option_selected;
    }

    public void SetOption_selected(byte option_selected)
    {
        this.option_selected = option_selected;
    }

    public TMP_Text getTmp_selected_option_text()
    {
        return tmp_selected_option_text;
    }

}
