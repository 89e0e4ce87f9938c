/*
 * Turns on the wishlist object and the demo notice only in demo builds. Clicking the wishlist
 * button opens the game's store page through the Steam overlay manager.
 */
using UnityEngine.EventSystems;
using UnityEngine;

namespace pelverio
{
    public class MultiplayerLobby_DEMO_APP_Manager : MonoBehaviour
    {
        [SerializeField] private GameObject obj_Wishlist_or_Buy_Full_Game_DEMO_ONLY;
        [SerializeField] private GameObject obj_Demp_App_Notice;
        private void Awake()
        {
            obj_Wishlist_or_Buy_Full_Game_DEMO_ONLY.SetActive(Static_SteamMethods.IsDemo());
            obj_Demp_App_Notice.SetActive(Static_SteamMethods.IsDemo());
        }

        public void Do_OnToggle_when_DEMO_APP_disables_UI(bool input_bool)
        {
            // Ignores the toggle value and always posts the message that some server settings are
            // locked.
            GameMaster.GM.getScreenMessagesUIManager().addSreenMessage(ScreenMessageType.DEMO_APP_GameLobby_Some_Server_Settings_Are_Locked, null);
        }
        
        public void OnClick_Wishlist_On_Steam(BaseEventData data)
        {
            GameMaster.GM.getSteamManager().getSteamEventCalls_OverlayManager().OpenGameStorePage();
        }
    }
}
