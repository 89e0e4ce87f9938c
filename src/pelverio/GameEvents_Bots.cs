/*
 * Gives bot code a static event that fires one physics step after it is requested. The coroutine
 * waits for the next FixedUpdate and then raises the event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace pelverio
{
    public class GameEvents_Bots : MonoBehaviour
    {
        public delegate void Map_Ready_for_pathfinding_scan();
        public static event Map_Ready_for_pathfinding_scan OnMap_Ready_for_pathfinding_scan;
        public void Set_Map_Ready_for_pathfinding_scan_next_fixed_update()
        {
            StartCoroutine(Coroutine_Set_Map_Ready_for_pathfinding_scan_next_fixed_update());
        }

        private IEnumerator Coroutine_Set_Map_Ready_for_pathfinding_scan_next_fixed_update()
        {
            yield return new WaitForFixedUpdate();
            // With no subscribers the event is null, and nothing is raised.
            if(OnMap_Ready_for_pathfinding_scan != null)
            {
                OnMap_Ready_for_pathfinding_scan();
            }
        }
    }
}
