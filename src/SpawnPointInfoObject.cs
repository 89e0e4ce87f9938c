/*
 * Holds a team number, angle and position for one spawn point; they are set once in the
 * constructor and can only be read afterwards.
 */
using UnityEngine;

public class SpawnPointInfoObject
{

    

    private short teamNumber;

    private float angle;
    private Vector2 position;








    // constructor
    public SpawnPointInfoObject(short teamNumber, float angle, Vector2 position) {
        this.teamNumber = teamNumber;

        this.angle = angle;
        this.position = position;

    }



    public short getTeamNumber() {
        return teamNumber;
    }

    public float getAngle() {
        return angle;
    }

    public Vector2 getPosition() {
        return position;

        
    }

}
