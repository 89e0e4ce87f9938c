/*
 * Snapshot of a capture point's state: the game time it was updated, its capture progress, and how
 * many players from each team are on it.
 */
using Unity.Mathematics;

public struct Struct_CaptureThePoint_PointCaptureData
{
    public double gameTime_structUpdated;
    public float point_captureProgress;
    /// <summary>
    /// Both team counts are bytes, so each ranges from 0 to 255.
    /// </summary>
    public byte numberOfTeam1PlayersOnPoint;
    public byte numberOfTeam2PlayersOnPoint;

    public Struct_CaptureThePoint_PointCaptureData(double gameTime_structUpdated, float point_captureProgress, byte numberOfTeam1PlayersOnPoint, byte numberOfTeam2PlayersOnPoint)
    {
        this.gameTime_structUpdated = gameTime_structUpdated;
        this.point_captureProgress = point_captureProgress;
        this.numberOfTeam1PlayersOnPoint = numberOfTeam1PlayersOnPoint;
        this.numberOfTeam2PlayersOnPoint = numberOfTeam2PlayersOnPoint;
    }
}
