/*
 * Shows two toggle buttons that let the local player choose what happens on respawn: open the
 * spacecraft selector or respawn instantly. The choice lives in a static field, so Start
 * highlights whichever option was last picked. A click stores the new value, updates the
 * highlight, then sends it to the server through the local networked player's command object and
 * refreshes the ship selector's new-ship button. Respawn Instantly also asks again for the ship
 * already selected when the player currently has no active ship.
 */
using UnityEngine;

namespace pelverio
{
    public class ShipSelecter_Select_What_To_Do_When_Respawning : MonoBehaviour
    {
        [SerializeField] UI_Button_ChangeColorOnPointerEnter button_Open_Spacecraft_Selecter;

        [SerializeField] UI_Button_ChangeColorOnPointerEnter button_Respawn_Instantly;


        /// <summary>
        /// Being static, the value is shared by every instance of this panel and outlives any one
        /// of them; a value matching neither enum case leaves both buttons unselected.
        /// </summary>
        public static ENUM_ShipSelecter_Select_What_To_Do_When_Respawning STATIC_ENUM_ShipSelecter_Select_What_To_Do_When_Respawning;
        void Start()
        {
            set_button_selected();
        }

        /// <summary>
        /// Both buttons are cleared first, so at most one ends up selected even if the stored value
        /// changed since the last call.
        /// </summary>
        void set_button_selected()
        {
            this.button_Open_Spacecraft_Selecter.setIsSelected( false );
            this.button_Respawn_Instantly.setIsSelected( false );

            if ( STATIC_ENUM_ShipSelecter_Select_What_To_Do_When_Respawning == ENUM_ShipSelecter_Select_What_To_Do_When_Respawning.Open_Spacecraft_Selecter )
                this.button_Open_Spacecraft_Selecter.setIsSelected( true );
            else if ( STATIC_ENUM_ShipSelecter_Select_What_To_Do_When_Respawning == ENUM_ShipSelecter_Select_What_To_Do_When_Respawning.Respawn_Instantly )
                this.button_Respawn_Instantly.setIsSelected( true );
        }

        /// <summary>
        /// The static field is written before the two calls below because both of them read it
        /// rather than the parameter.
        /// </summary>
        void set_button_clicked( ENUM_ShipSelecter_Select_What_To_Do_When_Respawning enum_ShipSelecter_Select_What_To_Do_When_Respawning )
        {
            STATIC_ENUM_ShipSelecter_Select_What_To_Do_When_Respawning = enum_ShipSelecter_Select_What_To_Do_When_Respawning;
            set_button_selected();

            send_selection_to_server();
        }

        void send_selection_to_server()
        {
            // Without a game manager or local networked player the method returns quietly and the
            // choice is kept only in the static field.
            if ( GameMaster.GM.getGameManager() == null ) return;
            if ( GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer() == null ) return;

            /*
            Set it on the server right away
            */
            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().network_commands.Cmd_Set_ENUM_ShipSelecter_Select_What_To_Do_When_Respawning( STATIC_ENUM_ShipSelecter_Select_What_To_Do_When_Respawning );

            /*
            We want to enable the new spacecraft button now
            */
            GameMaster.GM.getGameManager().inGameUIManager.getShipSelector().EnableDisableButton_SelectNewShipToSpawnWith();
        }

        /// <summary>
        /// The signature fits an EventTrigger callback; the event data is not used.
        /// </summary>
        public void OnClick_Button_Open_Spacecraft_Selecter( UnityEngine.EventSystems.BaseEventData data ) 
        {
            set_button_clicked(ENUM_ShipSelecter_Select_What_To_Do_When_Respawning.Open_Spacecraft_Selecter);
        }

        public void OnClick_Button_Respawn_Instantly( UnityEngine.EventSystems.BaseEventData data )
        {
            set_button_clicked(ENUM_ShipSelecter_Select_What_To_Do_When_Respawning.Respawn_Instantly);
            // set_button_clicked has already run, so Respawn_Instantly was sent to the server
            // before this ship request is made.
            if( GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip() == null 
                && ! GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().Get_has_Server_Confirmed_New_Ship_Selection_Waiting_To_Respawn_LocalOnly() 
               && GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getSyncVar_hasPlayerSelectedShipAfterSelectingTeam() )
            { 
                /*
                If this player is dead, has already selected a ship and the server has not yet confirmed a new ship selection waiting
                to respawn, request the selected ship again to simulate the 'Respawn Instantly' choice.
                */
                GameMaster.GM.getGameManager().inGameUIManager.getShipSelector().clientRequestToSelectNewShipToSpawnWith( GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getSyncVar_selectedShipStruct().playerID, GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getSyncVar_selectedShipStruct().shipID );
            }
        }
    }
}
