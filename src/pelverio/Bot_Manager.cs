/*
 * Gives server-side bot code access to the pathfinding, spawning and per-team managers wired to
 * this object. Awake destroys the whole object unless the Mirror server is active, so on a pure
 * client this object is gone.
 */
using Mirror;
using UnityEngine;

namespace pelverio
{
    /// <summary>
    /// Assistant for spawning bot with appropriate ship.
    /// </summary>
    public class Bot_Manager : MonoBehaviour
    {
        // Components
        [SerializeField] Bot_Pathfinder_Manager bot_Pathfinder_Manager;
        [SerializeField] Bot_Spawn_Manager bot_Spawn_Manager;
        [SerializeField] Bot_Team_Manager bot_Team_Manager_TEAM_1;
        [SerializeField] Bot_Team_Manager bot_Team_Manager_TEAM_2;

        //###

        private void Awake()
        {
            if (!NetworkServer.active)
            {
                // The whole game object is destroyed, not just this component.
                Destroy(this.gameObject);
            }
        }
        public Bot_Pathfinder_Manager Get_Bot_Pathfinder_Manager()
        {
            return bot_Pathfinder_Manager;
        }
        public Bot_Spawn_Manager Get_Bot_Spawn_Manager()
        {
            return bot_Spawn_Manager;
        }
        /// <summary>
        /// Maps the two team numbers to their managers. Any other number logs an error and returns
        /// null, so callers must handle null.
        /// </summary>
        public Bot_Team_Manager Get_Bot_Team_Manager(short team_number)
        {
            if (team_number == FinalSettings.team1Number)
            {
                return bot_Team_Manager_TEAM_1;
            }
            else if (team_number == FinalSettings.team2Number)
            {
                return bot_Team_Manager_TEAM_2;
            }
            else
            {
                Debug.LogError("[Bot_Manager] Get_Bot_Team_Manager()");
                return null;
            }
        }

    }
}
