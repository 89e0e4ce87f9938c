/*
 * Shows a panel beside the cursor while it hovers over a server entry in the server list. Entries
 * report enter and exit through the two Set_Cursor methods. Entering records the entry, makes the
 * panel visible with canvas group alpha 1 and loads the localized text for that entry. Exiting
 * hides it with alpha 0. While the hover flag is set, Update moves the panel to the cursor
 * position every frame. Hiding only changes alpha, so the object stays active and Update keeps
 * running.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using TMPro;
using System.Xml.Serialization;
using Steamworks;

namespace pelverio {
    public class ServerList_Server_Info_Window : MonoBehaviour {
        [Header("Set these in editor")]
        [SerializeField] private CanvasGroup canvasGroup;
        [SerializeField] private RectTransform rt_main_position;
        [SerializeField] private VerticalLayoutGroup verticalLayoutGroup_1;
        [SerializeField] private VerticalLayoutGroup verticalLayoutGroup_2;
        [SerializeField] private I2.Loc.Localize i2_localize_text;

        // Private var's:
        private ServerDetailsEntry_Steam current_serverDetailsEntry_Steam;

        /// <summary>
        /// Controls whether Update repositions the panel. It is set on enter and cleared on exit,
        /// including an exit triggered by a destroyed entry.
        /// </summary>
        private bool is_cursor_inside_server_entry_in_server_list = false;



        // Other methods:
        void Awake() {
            // Starts hidden; the close method ignores its argument, so null is fine here.
            Set_Close_Weapon_Info_Window(null);
        }

        void Update() {
            update_window_position();
        }

        private void update_window_position() {
            if (!is_cursor_inside_server_entry_in_server_list) {
                return;
            }

            transform.position = GameMaster.GM.cursorScreenPosition;
        }

        public void Set_Cursor_Enter_Server_In_ServerList(ServerDetailsEntry_Steam serverDetailsEntry_Steam) {
            // Only enter updates the current entry; exit leaves it in place.
            current_serverDetailsEntry_Steam = serverDetailsEntry_Steam;

            is_cursor_inside_server_entry_in_server_list = true;

            Set_Open_Weapon_Info_Window(serverDetailsEntry_Steam);
        }

        public void Set_Cursor_Exit_Server_In_ServerList(ServerDetailsEntry_Steam serverDetailsEntry_Steam) {
            is_cursor_inside_server_entry_in_server_list = false;

            Set_Close_Weapon_Info_Window(serverDetailsEntry_Steam);
        }

        public void Set_Open_Weapon_Info_Window(ServerDetailsEntry_Steam serverDetailsEntry_Steam) {
            canvasGroup.alpha = 1.0f;
            Set_Localization_Terms(serverDetailsEntry_Steam);
        }

        public void Set_Close_Weapon_Info_Window(ServerDetailsEntry_Steam serverDetailsEntry_Steam) {
            canvasGroup.alpha = 0.0f;
        }

        /// <summary>
        /// Meant for an entry that is going away. If it is the last entry entered, the panel is
        /// hidden and the hover flag is cleared, so it stops following the cursor. Because exit
        /// does not clear the current entry, this also matches an entry the cursor already left,
        /// which just hides an already hidden panel again.
        /// </summary>
        public void Check_if_cursor_is_over_destroyed_server_entry(ServerDetailsEntry_Steam serverDetailsEntry_Steam) {
            if (current_serverDetailsEntry_Steam == serverDetailsEntry_Steam) {
                Set_Cursor_Exit_Server_In_ServerList(serverDetailsEntry_Steam);
            }
        }

        private void Set_Localization_Terms(ServerDetailsEntry_Steam serverDetailsEntry_Steam) {

            string localization_term = StringSettings.STATIC_Get_Localization_Term_for_ServerEntry_in_ServerList(serverDetailsEntry_Steam);

            // With no term for this entry, the panel is hidden right after being shown. The hover
            // flag stays set, so the invisible panel keeps following the cursor.
            if (localization_term == null) {
                Set_Close_Weapon_Info_Window(null);
                return;
            }

            i2_localize_text.SetTerm(localization_term);

            // Update graphics group:
            Canvas.ForceUpdateCanvases();

            // After the forced canvas update, both layout groups are switched off and on so they
            // lay out again around the new text. Group 2 is toggled before group 1.
            verticalLayoutGroup_2.enabled = false;
            verticalLayoutGroup_2.enabled = true;

            verticalLayoutGroup_1.enabled = false;
            verticalLayoutGroup_1.enabled = true;

        }
    }
}
