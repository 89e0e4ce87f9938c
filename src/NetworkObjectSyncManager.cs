/*
 * A round-robin scheduler. It runs only in the multiplayer in-game scene and only while the server
 * is active. Each frame it asks up to 10 registered MapObjectSync2r objects to check and send
 * their sync data, then resumes the next frame where it stopped, so the objects take turns.
 * Objects join and leave through the list methods.
 */
using Mirror;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


public class NetworkObjectSyncManager : MonoBehaviour
{
    private List<MapObjectSync2r> list_MapObjectSync2r;

    private int number_of_map_objects_to_sync_per_update = 10;

    /// <summary>
    /// The position where the next frame resumes; it persists between frames.
    /// </summary>
    private int list_index = 0;

    // Set in awake
    void Awake()
    {
        list_MapObjectSync2r = new List<MapObjectSync2r>();
    }


    void Update()
    {
        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_multiplayerInGame)
        {
            if (NetworkServer.active)
            {
                update_Server();
            }
        }
    }

    #region Update Methods:

    // Update_Server():
    private void update_Server()
    {
        int count = 0;

        // Restarts at 0 if the list has shrunk below the saved position; with an empty list the
        // loop below does not run.
        if (list_index >= list_MapObjectSync2r.Count) list_index = 0;
        int starting_index = list_index;

        // For example, with 25 objects starting at 20, it visits 20 to 24, wraps, then visits 0 to
        // 4; the count reaches 10 at index 4, so the next frame starts at 5.
        for (; list_index < list_MapObjectSync2r.Count; list_index++)
        {
            // Null entries are skipped and do not count toward the limit.
            if (list_MapObjectSync2r[list_index] != null)
            {
                list_MapObjectSync2r[list_index].update_SERVER_CheckSendSyncData(false);
                count++;
            }

            // Setting -1 lets the next increment land on index 0.
            if (list_index >= (list_MapObjectSync2r.Count - 1))
                list_index = -1;

            // The second test ends a full lap when there are fewer than 10 entries. For 3 objects
            // from index 0, it visits 0, 1 and 2, the index wraps to -1, and -1 + 1 equals the
            // start, so it saves 0.
            if (count >= number_of_map_objects_to_sync_per_update || list_index + 1 == starting_index)
            {
                list_index++;
                return;
            }
        }
    }

    #endregion Update Methods:





    #region List Methods:
    public void list_add_MapObjectSync2r(MapObjectSync2r mapObjectSync2r)
    {
        list_MapObjectSync2r.Add(mapObjectSync2r);
    }
    public void list_remove_MapObjectSync2r(MapObjectSync2r mapObjectSync2r)
    {
        list_MapObjectSync2r.Remove(mapObjectSync2r);
    }
    #endregion List Methods:


}
