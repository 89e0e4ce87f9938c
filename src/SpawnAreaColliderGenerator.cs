using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs in the editor. Update rebuilds the edge collider and socket geometry whenever an inspector
/// value changes.
/// </summary>
[ExecuteInEditMode]
public class SpawnAreaColliderGenerator : MonoBehaviour
{

    [SerializeField] private SpawnArea spawnArea;

    /// <summary>
    /// Width is the length of the flat base. Its half is the radius of the semicircle.
    /// </summary>
    public float spawnAreaWidth = 200;
    public int numberOfSpawnPointsInSpawnArea = 4;
    public float spawnPointRadius = 25;
    public float socketWallsDistanceFromSpawnPoints = 5;
    public float spawnAreaWallsOutsideLength = 300; // how long in world units the spawnArea concave walls are


    public int numberOfCornerPointsInSpawnAreaCircle = 24; // how many corner points form the base semi-circle that makes up the spawn area
    public int numberOfCornerPointsInSpawnPointSocket = 20; // how many corner points form the walls inside the sockets that the ship spawns in

    private List<Vector2> list_spawnAreaCornerPoints;
    private List<Vector2> list_spawnPointPositions;
    
    private List<Vector2> list_spawnAreaShieldFixturePoints; // used for shield physics components

    private List<SpawnPointInfoObject> list_spawnPointInfoObjects;


    private float spawnAreaAngleInDegrees;
    private Vector2 areaCircleCenter;
    private float areaCircleRadius; // the radius of the main spawn area circle
    private float angleBetweenSpawnPointsInDegrees;

    private float spawnAreaShieldSize = 0.6f; // used for shield physics components
    private int spawnAreaShieldNumberOfPoints = 16; // used for shield physics components
    private float spawnAreaShieldThickness = 20;

    [SerializeField] private EdgeCollider2D edgeCollider2D;

    [SerializeField] private Vector2 spawnAreaCircleStart;
    [SerializeField] private Vector2 spawnAreaCircleEnd;

    private Vector2 old_transformPosition;
    private float old_spawnAreaWidth;
    private int old_spawnAreaTeamNumber;
    private int old_numberOfSpawnPointsInArea;
    private float old_spawnPointRadius;
    private float old_socketWallsDistanceFromSpawnPoints;
    private int old_numberOfCornerPointsInSpawnAreaCircle = 24;
    private int old_numberOfCornerPointsInSpawnPointSocket = 20;
    private float old_spawnAreaWallsOutsideLength;


    private float angleOffset;































    void Start()
    {
        

    }

    // Update is called once per frame
    void Update()
    {
        if(!Application.isPlaying) {
            // Rebuilds only when a shape field differs from its cached copy. The cache starts at
            // zero, apart from the two corner counts, so the first frame also rebuilds. Team
            // number is not part of the check.
            if ( !(old_spawnAreaWidth == spawnAreaWidth && old_numberOfSpawnPointsInArea == numberOfSpawnPointsInSpawnArea && old_spawnPointRadius == spawnPointRadius && old_socketWallsDistanceFromSpawnPoints == socketWallsDistanceFromSpawnPoints && old_numberOfCornerPointsInSpawnAreaCircle == numberOfCornerPointsInSpawnAreaCircle && old_numberOfCornerPointsInSpawnPointSocket == numberOfCornerPointsInSpawnPointSocket ) || !(old_spawnAreaWallsOutsideLength == spawnAreaWallsOutsideLength)) {
                old_spawnAreaWidth = spawnAreaWidth;
                old_numberOfSpawnPointsInArea = numberOfSpawnPointsInSpawnArea;
                old_spawnPointRadius = spawnPointRadius;
                old_socketWallsDistanceFromSpawnPoints = socketWallsDistanceFromSpawnPoints;
                old_numberOfCornerPointsInSpawnAreaCircle = numberOfCornerPointsInSpawnAreaCircle;
                old_numberOfCornerPointsInSpawnPointSocket = numberOfCornerPointsInSpawnPointSocket;
                old_spawnAreaWallsOutsideLength = spawnAreaWallsOutsideLength;

                createSpawnArea();
            }
            
            // Only logs the world positions of the two outermost corners, for lining zones up in a
            // map.
            if (transform.position.x != old_transformPosition.x || transform.position.y != old_transformPosition.y) {
                old_transformPosition = transform.position;
                // The list is null until createSpawnArea has run, and the shape check above makes
                // sure it has run first.
                if (list_spawnAreaCornerPoints.Count > 0) {
                    Debug.Log("Spawn Area team " + spawnArea.getSpawnArea_teamNumber() + " : Left point: " + transform.TransformPoint(list_spawnAreaCornerPoints[0]) + ", Right point: " + transform.TransformPoint(list_spawnAreaCornerPoints[list_spawnAreaCornerPoints.Count - 1]));
                }
            }
        }
    }



























    // Creates an area that ships can spawn inside.
    // It consists of a semi-circle arc with a line connecting both ends. This line serves as a kind of wall that a ship can stand on
    // The arc has 24 corner points(default)
    // In the middle of the semi-circle are multiple spawn sockets: essentialy points where the ship can spawn, with a ring around them
    // The ring is supposed to prevent the ship from spawing in the wrong direction, as well as to provide a wall that the ship can stand on
    // It's possible to call this function again after changing one of the variables in the inspector
    public void createSpawnArea() {
        Debug.Log("[SpawnAreaColliderGenerator] createSpawnArea()");

        // These are local coordinates: with a width of 200 the base runs from (-100,0) to (100,0).
        spawnAreaCircleStart = new Vector2(-spawnAreaWidth / 2, 0); // the center of the left part of the spawn area arc, such as it is added to the area corner points system, not actual world coordinates
        spawnAreaCircleEnd = new Vector2(spawnAreaWidth / 2, 0); // the center of the right part of the spawn area arc, such as it is added to the area corner points system, not actual world coordinates

        list_spawnAreaCornerPoints = new List<Vector2> { };
        list_spawnPointPositions = new List<Vector2> { };
        list_spawnAreaShieldFixturePoints = new List<Vector2> { };

        initAngleOffset();

        Vector2 circleStartPointConnectingVector = new Vector2(spawnAreaCircleStart.x, spawnAreaCircleStart.y);
        circleStartPointConnectingVector -= new Vector2(spawnAreaCircleEnd.x, spawnAreaCircleEnd.y);
        spawnAreaAngleInDegrees = StaticMethods.getAngleBetweenVectorsInDegrees2(new Vector2(spawnAreaCircleEnd.x, spawnAreaCircleEnd.y), new Vector2(spawnAreaCircleStart.x, spawnAreaCircleStart.y));

        areaCircleCenter = new Vector2((spawnAreaCircleStart.x + spawnAreaCircleEnd.x) / 2, (spawnAreaCircleStart.y + spawnAreaCircleEnd.y) / 2); // the center of the area consists of the appropriate points in between the ends of the spawn area wall
        areaCircleRadius = Vector2.Distance(spawnAreaCircleStart, areaCircleCenter);
        // This is integer division. With 4 points, 180/5 = 36, so the points sit at 36, 72, 108
        // and 144 degrees. With 6 points, 180/7 gives 25 rather than 25.7, so the spacing is
        // uneven.
        angleBetweenSpawnPointsInDegrees = 180 / (numberOfSpawnPointsInSpawnArea + 1);

        // This must run before setAreaCornerPoints, because the socket corners are offset from
        // list_spawnPointPositions.
        initSpawnPointPositions();

        setAreaCornerPoints();




        // The collider is one open polyline in this order: outside wall, arc segments with socket
        // rings between them, then the outside wall.
        edgeCollider2D.points = list_spawnAreaCornerPoints.ToArray();

    }





    // used to set the points inside the spawn area semi-circle where the ships will spawn
    public void initSpawnPointPositions() {

        // Each point lies on the arc at radius areaCircleRadius. With width 200 and 4 points that
        // is 100 units from the centre, at 36-degree steps.
        for (int k = 0; k < numberOfSpawnPointsInSpawnArea; k++) {
            Vector2 newPoint = new Vector2(0, areaCircleRadius);
            float newPointAngle = angleBetweenSpawnPointsInDegrees + angleBetweenSpawnPointsInDegrees * k + spawnAreaAngleInDegrees + angleOffset;

            newPoint = StaticMethods.rotateVectorTest3_SpawnAreaCreation(newPoint, newPointAngle);
            Debug.Log("[SpawnAreaColliderGenerator] spawn point " + k + " position: " + newPoint +  ", angle:" + newPointAngle);
            newPoint += new Vector2(areaCircleCenter.x, areaCircleCenter.y);

            list_spawnPointPositions.Add(newPoint);
        }

    }
    




    // sets the area corner points - this determines the semi-circle shape, aswell as the shape of the area walls
    public void setAreaCornerPoints() {

        // This is half the angular gap on the arc that each socket ring takes up.
        float angleToSpawnPointSocketFromCircleCenter = getSpawnPointSocketAngle(); // the angle between circleCenter and the angle to the end of the spawn point socket ring

        // Integer division. With 24 corners and 4 points, 24/5 = 4 arc corners per segment. If
        // there are more points than corners, this is 0 and the segments are straight.
        int spacePerSpawnPoint = numberOfCornerPointsInSpawnAreaCircle / (numberOfSpawnPointsInSpawnArea + 1);
        float angleBetweenCornerPoints = (180 - angleToSpawnPointSocketFromCircleCenter * 2 * numberOfSpawnPointsInSpawnArea) / (spacePerSpawnPoint*(numberOfSpawnPointsInSpawnArea+1));
        
        Vector2 point;

        // There is one arc segment more than there are spawn points. Segment k runs from the end
        // of socket k-1 to the start of socket k.
        for (int k = 0; k < numberOfSpawnPointsInSpawnArea+1; k++) {
            
            float firstAngleForSpace;
            if(k == 0) {
                firstAngleForSpace = 0 + angleOffset;
            } else {
                firstAngleForSpace = k * angleBetweenSpawnPointsInDegrees + angleToSpawnPointSocketFromCircleCenter + angleOffset;
            }

            float lastAngleForSpace;
            if(k == numberOfSpawnPointsInSpawnArea) { 
                lastAngleForSpace = 180 + angleOffset;
            } else {
                lastAngleForSpace = (k+1) * angleBetweenSpawnPointsInDegrees - angleToSpawnPointSocketFromCircleCenter + angleOffset;
            }

            float spaceBetweenFirstAndLast = lastAngleForSpace - firstAngleForSpace;
            

            // Arc corners are spaced evenly inside the segment, with both ends excluded.
            angleBetweenCornerPoints = spaceBetweenFirstAndLast / (spacePerSpawnPoint + 1);
            


            if (k == 0) { // first spawn area point

                // add the extra area walls before the common part of the spawn area wall
                if(spawnAreaWallsOutsideLength > 0) {
                    // A flat wall extends outward from the left end of the base. A length of 0
                    // leaves it out.
                    list_spawnAreaCornerPoints.Add(new Vector2(spawnAreaCircleStart.x - spawnAreaWallsOutsideLength, spawnAreaCircleStart.y));
                }

                // add the corner point for the start of the spawn area arc
                point = new Vector2(spawnAreaCircleStart.x, spawnAreaCircleStart.y);
            } else { // any other spawn area point
                // add the corner for the corner preceding the spawn sockets
                point = new Vector2(0, areaCircleRadius);
                point = StaticMethods.rotateVectorTest3_SpawnAreaCreation(point, firstAngleForSpace + spawnAreaAngleInDegrees);
                point += new Vector2(areaCircleCenter.x, areaCircleCenter.y);
            }



            list_spawnAreaCornerPoints.Add(new Vector2(point.x, point.y));



            // add the corner points for the spawn area arc

            for (int j = 0; j < spacePerSpawnPoint; j++) {
                point = new Vector2(0, areaCircleRadius);
                point = StaticMethods.rotateVectorTest3_SpawnAreaCreation(point, firstAngleForSpace + angleBetweenCornerPoints + angleBetweenCornerPoints * j + spawnAreaAngleInDegrees);
                point += new Vector2(areaCircleCenter.x, areaCircleCenter.y);

                list_spawnAreaCornerPoints.Add(new Vector2(point.x, point.y));

            }



            // add the corner for the corner following the spawn sockets
            if (k == numberOfSpawnPointsInSpawnArea) {
                point = new Vector2(spawnAreaCircleEnd.x, spawnAreaCircleEnd.y);
            } else {
                point = new Vector2(0, areaCircleRadius);
                point = StaticMethods.rotateVectorTest3_SpawnAreaCreation(point, lastAngleForSpace + spawnAreaAngleInDegrees);
                point += new Vector2(areaCircleCenter.x, areaCircleCenter.y);

            }
            list_spawnAreaCornerPoints.Add(new Vector2(point.x, point.y));


            if (k == numberOfSpawnPointsInSpawnArea) { // last spawn area point
                // add the extra area walls after the common part of the spawn area wall
                if (spawnAreaWallsOutsideLength > 0) {
                    list_spawnAreaCornerPoints.Add(new Vector2(spawnAreaCircleEnd.x + spawnAreaWallsOutsideLength, spawnAreaCircleEnd.y));
                }
            }
            





            // Only the first numberOfSpawnPointsInSpawnArea segments are followed by a socket
            // ring, and the last segment ends at the base end.
            if (k < numberOfSpawnPointsInSpawnArea) { // we don't add spawn point sockets for all spawn areas, therefore we need to stop at the last spawn point
                // add the corner points for the spawn sockets

                float spawnPointSocketCornersOffsetAngle = angleBetweenSpawnPointsInDegrees + angleBetweenSpawnPointsInDegrees * k + spawnAreaAngleInDegrees; // the angle at which the wall next to the spawn area should appear: just add it to the spawn point socket corner offset and then rotate it

                for (int j = 0; j < numberOfCornerPointsInSpawnPointSocket; j++) {
                    // Integer division. With 20 corners, 180/21 gives 8 degrees.
                    float angleBetweenSpawnSocketCornerPoints = 180 / (numberOfCornerPointsInSpawnPointSocket + 1);
                    // The ring radius is the spawn radius plus the gap. With 25 and 5 that is 30
                    // units around the point.
                    point = new Vector2(spawnPointRadius + socketWallsDistanceFromSpawnPoints, 0);
                    point = StaticMethods.rotateVectorTest3_SpawnAreaCreation(point, spawnPointSocketCornersOffsetAngle + angleBetweenSpawnSocketCornerPoints + angleBetweenSpawnSocketCornerPoints * j);
                    point = StaticMethods.rotateVector(point, -90f); // this part is the only way to change whether the spawn point sockets' walls i directly behind the semi-circle area wall, or directly behind the spawn points themselves. We need the gap between the ship and the wall in case the ship has read/write errors, so that the wall doesn't get read as the ship - therefore we just rotata the spawn point so that the side walls are behind the spawn points instead of the area wall

                    point += new Vector2(list_spawnPointPositions[k].x, list_spawnPointPositions[k].y);
                    list_spawnAreaCornerPoints.Add(new Vector2(point.x, point.y));
                }
            }



            
        }
    }

    // gets the angle of the line that goes from circleCenter to the connection part between the spawn area arc and the spawn socket
    // this angle is the same for both ends of the spawn area arc
    public float getSpawnPointSocketAngle() {

        float angle;
        
        // Gives atan(ring radius / area radius). With 30 and 100 that is about 16.7 degrees.
        Vector2 vector1 = new Vector2(areaCircleRadius, 0);
        Vector2 vector2 = new Vector2(areaCircleRadius, spawnPointRadius + socketWallsDistanceFromSpawnPoints);

        angle = StaticMethods.getAngleBetweenVectorsInDegrees(vector1, vector2);

        return angle; 
    }

    // removes some discrepancies in specific angles
    public void initAngleOffset() {
        // Always 0. Both branches give the same value.
        angleOffset = 0;
        if(spawnAreaCircleStart.x >= 0) {
            angleOffset = 0;
        }
    }


}
