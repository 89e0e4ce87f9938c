using UnityEngine;

namespace pelverio
{
    // These are what Bots will do as default behaviour when there are no specific commands is given

    public enum ENUM_Bot_Behaviour_State_Type
    {
        /// <summary>
        /// The default behaviour a bot falls back to when it has no specific command.
        /// </summary>
        Idle, // do nothing

        /// <summary>
        /// Both patrol states roam without investigating when no enemy is found.
        /// </summary>
        Patrol_whole_map_randomly, // Avoid investigating if there are no enemies found
        Patrol_area_randomly, // Avoid investigating if there are no enemies found

        Seek_enemies, // Drone investigates any enemies via sight or radar
        Hunt_and_attack_specific_enemy, // Attack only the specific enemy

        Flank_enemy,

        Capture_point,
        Defend_point,

        Contest_powerup_area,

        /// <summary>
        /// Holds a standoff distance, moves in for a short attack, then backs off, and repeats
        /// until a command arrives.
        /// </summary>
        Keep_distance_from_target_and_wait_for_command, // if not under attack, set delay and move in to have the target in immediate range, move back to original distance and repeat

        Retreat,

        Assist_teammate,
    }
}
