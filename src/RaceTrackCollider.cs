/*
 * Marks one line of a race track. It passes a ship engine's contact to its RaceTrackManager, which
 * uses the start and finish flags and the checkpoint number to decide what the contact means. In
 * Start, every line that is neither start nor finish adds itself to the manager's static
 * checkpoint total and hides its line sprite. Only the start line keeps its direction arrow.
 */
using UnityEngine;
using Steamworks;
using Mirror;
using TMPro;

public class RaceTrackCollider : MonoBehaviour
{
    
    /// <summary>
    /// Checkpoints are only accepted in order 1, 2, 3 and so on, so the numbers on a track must run
    /// from 1 up to the checkpoint count without gaps.
    /// </summary>
    [SerializeField]
    private int checkPointNumber = 1;
    [SerializeField]
    private bool isStartLine;
    [SerializeField]
    private bool isFinishLine;
    [SerializeField]
    private RaceTrackManager raceTrackManager;

    [SerializeField]
    private SpriteRenderer sr_line;
    [SerializeField]
    private SpriteRenderer sr_directionArrow;
    private void Start()
    {
        if (!isStartLine)
        {
            sr_directionArrow.enabled = false;
        }

        if (!isStartLine && !isFinishLine)
        {
            // This count is only correct if RaceTrackManager.Awake has already cleared it back to
            // 0.
            RaceTrackManager.static_TotalNumberOfCheckpoints++;
            sr_line.enabled = false;
        }
    }

    private void Update()
    {
        
    }

    public void setCollisionWithShipEngine(ShipFixture shipFixture)
    {
        Debug.Log("[RaceTrackCollider] setCollisionWithShipEngine");
        raceTrackManager.setRaceTrackCollider_collision_with_ship(this, shipFixture);
    }

    public bool getIsStartLine()
    {
        return isStartLine;
    }

    public bool getIsFinishLine()
    {
        return isFinishLine;
    }

    public int getCheckPointNumber()
    {
        return checkPointNumber;
    }
}
