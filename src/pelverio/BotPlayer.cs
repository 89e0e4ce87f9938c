/*
 * Ties one bot-controlled Player to the shared runtime set of active bots and, on the server,
 * gives drone bots a ship. setPlayer has to run first: it stores the Player and adds this
 * component to the set, and OnServerStart and setSelectedShip then work through that stored
 * Player. OnDisable takes the component back out of the same set.
 */
using UnityEngine;
using Mirror;
using Heathen.SteamworksIntegration;
using System.Collections.Generic;
using Steamworks;
using DG.Tweening;

namespace pelverio
{
    public class BotPlayer : MonoBehaviour
    {

        public bool isDummyPlayerInTestShipArea = false;

        // runtime set that holds all active bot players in game
        private RuntimeSet_SO<BotPlayer> botPlayer_runtimeSet;

        /// <summary>
        /// The player that this BotPlayer is spawned from and follows.
        /// </summary>
        private Player player;

        #region Life cycle ---------------------------------------------------------------------

        private void OnDisable() {
            // The set is only assigned in setPlayer, so a bot disabled before being linked skips
            // the removal.
            if (botPlayer_runtimeSet != null)
            {
                botPlayer_runtimeSet.Remove(this);
            }
        }

        #endregion

        public void OnServerStart()
        {
            // Only drone-type bots get a ship here, the medium bot ship from Static_Bot_Settings;
            // other bot types are left as they are.
            if (player.Get_BOT_Entity_Type() == ENUM_BOT_ENTITY_TYPE.BOT_ENTITY_DRONE)
            {
                setSelectedShip(69, Static_Bot_Settings.Bot_Ship_MEDIUM_Ship_ID, false);
            }
        }

        public void setSelectedShip(ulong playerID, ulong shipID, bool isPlayerShipActionRecorder_active)
        {
            Debug.Log("[BotPlayer] setSelectedShip SHIP SELECTION ACCEPTED BY SERVER. playerID: " + playerID + ", shipID: " + shipID);

            player.setSyncVar_selectedShipStruct(playerID, shipID);

            player.setHasPlayerSelectedShipAfterSelectingTeam(true);
        }

        public void setPlayer(Player player, RuntimeSet_SO<BotPlayer> botPlayer_runtimeSet)
        {
            Debug.LogFormat("[BotPlayer] setPlayer {0}", player.getSyncVar_playerID());

            this.player = player;

            this.botPlayer_runtimeSet = botPlayer_runtimeSet;
            botPlayer_runtimeSet.Add(this);
        }

    }
}
