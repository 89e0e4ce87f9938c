/*
 * Times runs on a race track from contacts reported by RaceTrackCollider. Touching the start line
 * while no run is active starts the timer and stops the ship. The checkpoints must then be touched
 * in numbered order up to the static total, and the finish line only stops the timer once all of
 * them were reached. Starting or stopping clears the checkpoint state. While the timer runs, the
 * elapsed time is pushed to the race track UI every frame. The text colour at the end shows
 * whether the run stayed flawless.
 */
using UnityEngine;
using Steamworks;
using Mirror;
using TMPro;

public class RaceTrackManager : MonoBehaviour
{
    public static int static_TotalNumberOfCheckpoints = 0;

    private bool isTimerActive = false;
    private bool hasAllCheckpointsBeenActivated = false;
    /// <summary>
    /// 0 means no checkpoint has been reached yet in this run.
    /// </summary>
    private int previousCheckPointNumberActivated = 0;
    private float time_runTime = 0;
    private bool isRunFlawless = true;

    private void Awake()
    {
        //Checkpoints count themselves in Start, so clear the count left over from an earlier load of the track
        static_TotalNumberOfCheckpoints = 0;
    }

    private void Update()
    {
        if(isTimerActive)
        {
            time_runTime += Time.deltaTime;
            GameMaster.GM.getGameManager().inGameUIManager.getRaceTrackUI().setTimeText(time_runTime);
        }
    }

    //Gets called when a RaceTrackCollider has collision with a ship's engine
    public void setRaceTrackCollider_collision_with_ship(RaceTrackCollider raceTrackCollider, ShipFixture shipFixture)
    {
        Debug.Log("[RaceTrackManager] setRaceTrackCollider_collision_with_ship. isTimerActive: " + isTimerActive + ", hasAllCheckpointsBeenActivated: " + hasAllCheckpointsBeenActivated + ", previousCheckPointNumberActivated: " + previousCheckPointNumberActivated + ", totalNumberOfCheckpoints: " + static_TotalNumberOfCheckpoints);
        if (raceTrackCollider.getIsStartLine())
        {
            Debug.Log("[RaceTrackManager] raceTrackCollider.getIsStartLine() 1");
            // Touching the start line during a run does nothing, so crossing it again does not
            // restart the timer.
            if (!isTimerActive)
            {
                Debug.Log("[RaceTrackManager] raceTrackCollider.getIsStartLine() 1");

                startTimer();
                
                // Stops both movement and rotation, so every run starts from rest.
                shipFixture.shipBody.rigidBody.velocity = Vector3.zero;
                shipFixture.shipBody.rigidBody.angularVelocity = 0;
            }
        }
        else if (raceTrackCollider.getIsFinishLine())
        {
            Debug.Log("[RaceTrackManager] raceTrackCollider.getIsFinishLine() 1");
            // A finish-line touch with checkpoints missing is ignored, and the timer keeps
            // running.
            if (isTimerActive && hasAllCheckpointsBeenActivated)
            {
                Debug.Log("[RaceTrackManager] raceTrackCollider.getIsFinishLine() 2");
                stopTimer(true);
            }
        }
        else
        {
            setCheckPointActivated(raceTrackCollider.getCheckPointNumber());
        }
    }

    public void setCheckPointActivated(int checkPointNumber)
    {
        // Example: with 2 reached, touching checkpoint 3 advances the count to 3. Touching 3
        // again, or skipping to 5, changes nothing. With a total of 4, reaching 4 sets the flag.
        // With a total of 0 the flag is never set, so the finish line cannot stop the timer.
        if (previousCheckPointNumberActivated == checkPointNumber - 1)
        {
            Debug.Log("[RaceTrackManager] setCheckPointActivated() CORRECT ORDER");
            previousCheckPointNumberActivated = previousCheckPointNumberActivated + 1;

            if(previousCheckPointNumberActivated == static_TotalNumberOfCheckpoints)
            {
                hasAllCheckpointsBeenActivated = true;
            }
        }
        else
        {
            Debug.Log("[RaceTrackManager] setCheckPointActivated() DO NOTHING. WRONG ORDER");
        }
    }

    public void startTimer()
    {
        Debug.Log("[RaceTrackManager] startTimer()");
        // Checkpoint progress is cleared here as well as in stopTimer, so progress made before the timer
        // started does not carry into the run.
        hasAllCheckpointsBeenActivated = false;
        previousCheckPointNumberActivated = 0;
        resetRunVariables();
        isTimerActive = true;

        GameMaster.GM.getGameManager().inGameUIManager.getRaceTrackUI().setTextColor(Color.white);
        GameMaster.GM.getGameManager().inGameUIManager.getRaceTrackUI().setShowRaceTrackUI(true);
    }

    public void resetRunVariables()
    {
        time_runTime = 0;
        setIsRunFlawless(true);
    }

    public void stopTimer(bool isStillShowTimer_UI)
    {
        Debug.Log("[RaceTrackManager] stopTimer()");
        isTimerActive = false;
        hasAllCheckpointsBeenActivated = false;
        previousCheckPointNumberActivated = 0;

        // Green means setIsRunFlawless was never called with false during the run; yellow means it
        // was.
        if(isRunFlawless)
        {
            GameMaster.GM.getGameManager().inGameUIManager.getRaceTrackUI().setTextColor(Color.green);
        }
        else
        {
            GameMaster.GM.getGameManager().inGameUIManager.getRaceTrackUI().setTextColor(Color.yellow);
        }

        // The finish line passes true, so the final time stays on screen.
        if(!isStillShowTimer_UI)
        {

            GameMaster.GM.getGameManager().inGameUIManager.getRaceTrackUI().setShowRaceTrackUI(false);
        }
    }

    /// <summary>
    /// Keeps the field and the UI's flawless indicator in step; resetRunVariables sets both back to
    /// true at every start.
    /// </summary>
    public void setIsRunFlawless(bool isRunFlawless)
    {
        this.isRunFlawless = isRunFlawless;
        GameMaster.GM.getGameManager().inGameUIManager.getRaceTrackUI().setFlawless(isRunFlawless);
    }

    public bool getIsTimerActive()
    {
        return isTimerActive;
    }
}
