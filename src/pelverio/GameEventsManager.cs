/*
 * Holds inspector-assigned references to six groups of game events: loading, game modes,
 * spacecraft, system, bots and UI. Each group is handed out through its own getter. The getters
 * return the serialized field as is, so an unassigned group comes back null.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace pelverio
{
    public class GameEventsManager : MonoBehaviour
    {
        /// <summary>
        /// All six fields come from the inspector; nothing in this class assigns them.
        /// </summary>
        [SerializeField]
        private GameEvents_Loading gameEvents_Loading;
        [SerializeField]
        private GameEvents_GameModes gameEvents_GameModes;
        [SerializeField]
        private GameEvents_Spacecrafts gameEvents_Spacecrafts;
        [SerializeField]
        private GameEvents_System gameEvents_System;
        [SerializeField]
        private GameEvents_Bots gameEvents_Bots;
        [SerializeField]
        private GameEvents_UI gameEvents_UI;


        public GameEvents_Loading Get_GameEvents_Loading()
        {
            return gameEvents_Loading;
        }

        public GameEvents_GameModes Get_GameEvents_GameModes()
        {
            return gameEvents_GameModes;
        }

        public GameEvents_Spacecrafts Get_GameEvents_Spacecrafts()
        {
            return gameEvents_Spacecrafts;
        }

        public GameEvents_System Get_GameEvents_System()
        {
            return gameEvents_System;
        }

        public GameEvents_Bots Get_GameEvents_Bots()
        {
            return gameEvents_Bots;
        }

        public GameEvents_UI Get_GameEvents_UI()
        {
            return gameEvents_UI;
        }
    }
}
