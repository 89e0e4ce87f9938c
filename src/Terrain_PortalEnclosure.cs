/*
 * Wraps a body that leaves the square portal enclosure around to the opposite side.
 * portal_target_to_new_position draws a long line through the body along its velocity and
 * intersects it with the four sides of a square sized from this object's edge collider. It then
 * moves the body to whichever hit lies farther from it. How the move is carried out depends on the
 * active scene and on which network sync component the body carries.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Mirror;

public class Terrain_PortalEnclosure : NetworkBehaviour
{


    [SerializeField]
    private Terrain_OuterMapBorder terrain_OuterMapBorder;


    public void portal_target_to_new_position(Rigidbody2D rigidbody2d)
    {
        // The three sync components are looked up once; the first one found in the branch below
        // decides how the move is sent.
        NetworkTransform networkTransform_thisIsTheOne = rigidbody2d.transform.GetComponent<NetworkTransform>();
        FirstGearGames.Mirrors.Assets.ReactivePhyics.ReactivePhysicsObject reactivePhysicsObject = rigidbody2d.transform.GetComponent<FirstGearGames.Mirrors.Assets.ReactivePhyics.ReactivePhysicsObject>();
        MapObjectSync2r mapObjectSync2r_remoteReactiveOrHowever = rigidbody2d.transform.GetComponent<MapObjectSync2r>();
        Vector2 intersectionPoint = new Vector2();
        Vector2 newPos = new Vector2();
        Vector2 intersectionPoint1 = new Vector2();

        Vector2 intersectionPoint2 = new Vector2();


        // Scaling the unit velocity by 10000 makes p1 to p2 a 20000-unit segment centred on the
        // body. A body at rest gives a zero vector, so p1 and p2 coincide.
        Vector2 normalizedVelocity = rigidbody2d.velocity.normalized;

        normalizedVelocity *= 10000;

        // TRY MOVE THIS LINE OM THE DIRECTION OF VELOCITY
        Vector2 p1 = new Vector2(rigidbody2d.transform.position.x + normalizedVelocity.x, rigidbody2d.transform.position.y + normalizedVelocity.y);
        Vector2 p2 = new Vector2(rigidbody2d.transform.position.x - normalizedVelocity.x, rigidbody2d.transform.position.y - normalizedVelocity.y);

        // scan in a square around position
        float boundary = -GetComponent<EdgeCollider2D>().points[0].x;


        // Sides are tested top, bottom, left, right. The first hit goes to intersectionPoint1,
        // which is recognised by still being zero; every later hit overwrites intersectionPoint2.
        if (StaticMethods.LineIntersection_between_two_segments(
            new Vector2(-boundary, boundary), new Vector2(boundary, boundary), p1, p2, ref intersectionPoint))
        {
            if (intersectionPoint1 == Vector2.zero)
                intersectionPoint1 = new Vector2(intersectionPoint.x, intersectionPoint.y);
            else
                intersectionPoint2 = new Vector2(intersectionPoint.x, intersectionPoint.y);
        }


        if (StaticMethods.LineIntersection_between_two_segments(
            new Vector2(-boundary, -boundary), new Vector2(boundary, -boundary), p1, p2, ref intersectionPoint))
        {
            if (intersectionPoint1 == Vector2.zero)
                intersectionPoint1 = new Vector2(intersectionPoint.x, intersectionPoint.y);
            else
                intersectionPoint2 = new Vector2(intersectionPoint.x, intersectionPoint.y);
        }


        if (StaticMethods.LineIntersection_between_two_segments(
            new Vector2(-boundary, -boundary), new Vector2(-boundary, boundary), p1, p2, ref intersectionPoint))
        {
            if (intersectionPoint1 == Vector2.zero)
                intersectionPoint1 = new Vector2(intersectionPoint.x, intersectionPoint.y);
            else
                intersectionPoint2 = new Vector2(intersectionPoint.x, intersectionPoint.y);
        }


        if (StaticMethods.LineIntersection_between_two_segments(
            new Vector2(boundary, -boundary), new Vector2(boundary, boundary), p1, p2, ref intersectionPoint))
        {
            if (intersectionPoint1 == Vector2.zero)
                intersectionPoint1 = new Vector2(intersectionPoint.x, intersectionPoint.y);
            else
                intersectionPoint2 = new Vector2(intersectionPoint.x, intersectionPoint.y);
        }




        // find out which is the farthest point away and transport this object to that position.

        if (Vector2.Distance(rigidbody2d.transform.position, intersectionPoint1) > Vector2.Distance(rigidbody2d.transform.position, intersectionPoint2))
        {
            // Worked case: boundary 10, body at (8, 0) moving in +x. The left side hits first at
            // (-10, 0), then the right side at (10, 0). Distances of 18 and 2 pick (-10, 0), so
            // the body reappears on the side opposite the one it was heading for.
            newPos = intersectionPoint1;
        }
        else
        {
            newPos = intersectionPoint2;
        }

        // In the map maker scene the position is written directly, with no network call.
        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_mapMakerScene)
        {
            rigidbody2d.transform.position = newPos;
        }
        else
        {
            // Outside the map maker scene, a body with none of the three components is not moved.
            if (networkTransform_thisIsTheOne != null)
            {
                // NetworkTransform bodies are moved through its teleport RPC rather than by
                // writing the position.
                networkTransform_thisIsTheOne.RpcTeleport(newPos);
            }
            else if (reactivePhysicsObject != null)
            {
                // Reactive physics bodies get AllowTeleport before the position write.
                reactivePhysicsObject.AllowTeleport();
                rigidbody2d.transform.position = newPos;
            }
            else if (mapObjectSync2r_remoteReactiveOrHowever != null)
            {
                rigidbody2d.transform.position = newPos;
                // The position is written first so the sync-data check that follows, run with
                // true, sees the new position.
                mapObjectSync2r_remoteReactiveOrHowever.update_SERVER_CheckSendSyncData(true);
            }
        }
    }
}
