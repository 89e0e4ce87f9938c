/*
 * Keeps screen-edge arrows pointing at targets that are outside the camera view. Every frame
 * Update recomputes a rectangle inset borderSize pixels from the screen edges and its corners in
 * world space, and caches the compass centre in world and screen space. For each active arrow it
 * then decides whether the target is out of view and, if so, rotates the arrow toward the target.
 * It places the arrow where the segment from the centre to the target crosses the rectangle.
 * Arrows are created by addCompassArrow, handed back through an out parameter, and removed and
 * destroyed by removeCompassArrow. The many fields are per-call scratch values, so the bounds and
 * placement code depends on Update refreshing the lines and centre first.
 */
using System.Collections.Generic;
using UnityEngine;

public class Compass : MonoBehaviour
{
    public GameObject prefab_CompassArrow;

    [SerializeField]
    private Transform transform_centerOfCompass;

    [SerializeField]
    private Vector2 compassCenter_position;

    /// <summary>
    /// Screen position of the centre, recomputed each frame before any arrow is handled.
    /// </summary>
    private Vector2 compassCenter_position_screen_position;

    // compass and arrows
    private List<CompassArrow> list_compassArrows;
    /// <summary>
    /// Inset in pixels; on 1920×1080 the rectangle corners are (5,1075), (1915,1075), (5,5) and
    /// (1915,5).
    /// </summary>
    private float borderSize = 5f;
    private Vector2 compassScreenLine_topLeft;
    private Vector2 compassScreenLine_topRight;
    private Vector2 compassScreenLine_bottomLeft;
    private Vector2 compassScreenLine_bottomRight;

    /// <summary>
    /// The inset corners converted to world space, compared against each checker's radius.
    /// </summary>
    private Vector2 screen_corner_topLeft_world_position;
    private Vector2 screen_corner_topRight_world_position;
    private Vector2 screen_corner_bottomLeft_world_position;
    private Vector2 screen_corner_bottomRight_world_position;
    /// <summary>
    /// Scratch values for the bounds check, overwritten for every arrow.
    /// </summary>
    private Vector2 compassArrow_insideCameraBoundsChecker_screen_position;
    private Vector2 compassArrow_insideCameraBoundsChecker_vector_towards_compass_center;
    private Vector2 compassArrow_insideCameraBoundsChecker_vector_towards_compass_center_screen_position;

    /// <summary>
    /// Target position in world and screen space, overwritten for every arrow.
    /// </summary>
    private Vector2 compassArrow_position_to_point_towards;
    private Vector2 compassArrow_position_to_point_towards_screen_position;

    private RectTransform pointerRectTransform;

    private void Awake()
    {
        list_compassArrows = new List<CompassArrow>();
    }

    private void Start()
    {
        // Start fills the lines before the first frame; Update recomputes them every frame, so
        // resolution changes are followed.
        setCompassScreenLines();
    }

    private void Update()
    {
        setCompassScreenLines();

        // The serialized centre value is overwritten each frame from the centre transform.
        compassCenter_position = transform_centerOfCompass.position;
        compassCenter_position_screen_position = CameraManager_InGame.cameraManager_InGame.getCamera().WorldToScreenPoint(compassCenter_position);

        for (int i = 0; i < list_compassArrows.Count; i++)
        {
            // Inactive arrows are neither repositioned nor updated.
            if (list_compassArrows[i].getIsCompassArrowActive())
            {
                update_compassArrowPositionAndRotation(list_compassArrows[i]);

                list_compassArrows[i].update();
            }
        }
    }

    // ********** COMPASS CONTROLS **********

    private bool isTargetObjectOutsideCameraBounds(CompassArrow compassArrow)
    {
        // First test: a checker centre strictly inside the screen counts as visible.
        compassArrow_insideCameraBoundsChecker_screen_position = CameraManager_InGame.cameraManager_InGame.getCamera().WorldToScreenPoint(compassArrow.insideCameraBoundsChecker.getInsideCameraBoundsChecker_position());

        if (compassArrow_insideCameraBoundsChecker_screen_position.x > 0 && compassArrow_insideCameraBoundsChecker_screen_position.x < Screen.width
            && compassArrow_insideCameraBoundsChecker_screen_position.y > 0 && compassArrow_insideCameraBoundsChecker_screen_position.y < Screen.height)
        {
            return false;
        }
        else
        {
            // The vector from the checker toward the compass centre, clamped to the checker
            // radius, ends at the point of the checker's circle nearest the compass centre when
            // that centre is farther away than the radius.
            compassArrow_insideCameraBoundsChecker_vector_towards_compass_center = compassCenter_position - compassArrow.insideCameraBoundsChecker.getInsideCameraBoundsChecker_position();

            // allows for the checker to only be used like a circle by reducing it's size
            compassArrow_insideCameraBoundsChecker_vector_towards_compass_center = Vector2.ClampMagnitude(compassArrow_insideCameraBoundsChecker_vector_towards_compass_center, compassArrow.insideCameraBoundsChecker.getRadius());
            compassArrow_insideCameraBoundsChecker_vector_towards_compass_center_screen_position = CameraManager_InGame.cameraManager_InGame.getCamera().WorldToScreenPoint(compassArrow.insideCameraBoundsChecker.getInsideCameraBoundsChecker_position() + compassArrow_insideCameraBoundsChecker_vector_towards_compass_center);

            // Second test: any inset corner lying inside the checker's circle counts as visible.
            if (Vector2.Distance(screen_corner_topLeft_world_position, compassArrow.insideCameraBoundsChecker.getInsideCameraBoundsChecker_position()) < compassArrow.insideCameraBoundsChecker.getRadius())
            {
                return false;
            }
            else if (Vector2.Distance(screen_corner_topRight_world_position, compassArrow.insideCameraBoundsChecker.getInsideCameraBoundsChecker_position()) < compassArrow.insideCameraBoundsChecker.getRadius())
            {
                return false;
            }
            else if (Vector2.Distance(screen_corner_bottomLeft_world_position, compassArrow.insideCameraBoundsChecker.getInsideCameraBoundsChecker_position()) < compassArrow.insideCameraBoundsChecker.getRadius())
            {
                return false;
            }
            else if (Vector2.Distance(screen_corner_bottomRight_world_position, compassArrow.insideCameraBoundsChecker.getInsideCameraBoundsChecker_position()) < compassArrow.insideCameraBoundsChecker.getRadius())
            {
                return false;
            }
            else
            {
                // Final test: if the screen segment from the checker centre to that nearest circle
                // point crosses any inset edge, part of the circle is on screen and the target
                // counts as visible; otherwise it is out of view.
                Vector2 intersection_point = default(Vector2);

                // top
                if (StaticMethods.LineIntersection_between_two_segments(compassScreenLine_topLeft, compassScreenLine_topRight, compassArrow_insideCameraBoundsChecker_screen_position, compassArrow_insideCameraBoundsChecker_vector_towards_compass_center_screen_position, ref intersection_point))
                {
                    return false;
                }
                // right
                else if (StaticMethods.LineIntersection_between_two_segments(compassScreenLine_topRight, compassScreenLine_bottomRight, compassArrow_insideCameraBoundsChecker_screen_position, compassArrow_insideCameraBoundsChecker_vector_towards_compass_center_screen_position, ref intersection_point))
                {
                    return false;
                }
                // bottom
                else if (StaticMethods.LineIntersection_between_two_segments(compassScreenLine_bottomRight, compassScreenLine_bottomLeft, compassArrow_insideCameraBoundsChecker_screen_position, compassArrow_insideCameraBoundsChecker_vector_towards_compass_center_screen_position, ref intersection_point))
                {
                    return false;
                }
                // left
                else if (StaticMethods.LineIntersection_between_two_segments(compassScreenLine_bottomLeft, compassScreenLine_topLeft, compassArrow_insideCameraBoundsChecker_screen_position, compassArrow_insideCameraBoundsChecker_vector_towards_compass_center_screen_position, ref intersection_point))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
    }

    public void update_compassArrowPositionAndRotation(CompassArrow compassArrow)
    {
        // A missing arrow or target leaves the arrow unchanged.
        if (compassArrow == null || compassArrow.getTransform_to_point_towards() == null) { return; }

        compassArrow_position_to_point_towards = compassArrow.getTransform_to_point_towards().position;
        compassArrow_position_to_point_towards_screen_position = CameraManager_InGame.cameraManager_InGame.getCamera().WorldToScreenPoint(compassArrow_position_to_point_towards);

        pointerRectTransform = compassArrow.getRectTransform();

        // True means out of view: the arrow is shown and moved; otherwise it is hidden.
        if (isTargetObjectOutsideCameraBounds(compassArrow))
        {
            compassArrow.setShowCompassArrow(true);

            // updating rotation
            Vector3 vector_towards_point = (compassArrow_position_to_point_towards - compassCenter_position).normalized;
            // The angle of the centre-to-target direction, offset by 270 and reduced by the centre
            // transform's own z rotation, becomes the arrow's local z rotation.
            float angle_from_vector = StaticMethods.getAngleFromVectorFloat(vector_towards_point);
            pointerRectTransform.localEulerAngles = new Vector3(0, 0, 270f + angle_from_vector - transform_centerOfCompass.localEulerAngles.z);

            // updating position
            Vector2 intersection_point = default(Vector2);

            // top
            if (StaticMethods.LineIntersection_between_two_segments(compassScreenLine_topLeft, compassScreenLine_topRight, compassCenter_position_screen_position, compassArrow_position_to_point_towards_screen_position, ref intersection_point))
            {
                // A crossing point not strictly inside the screen is not applied, so the arrow
                // keeps its previous position.
                if (intersection_point.x > 0 && intersection_point.x < Screen.width
                    && intersection_point.y > 0 && intersection_point.y < Screen.height)
                {
                    pointerRectTransform.position = intersection_point;
                }
            }
            // right
            else if (StaticMethods.LineIntersection_between_two_segments(compassScreenLine_topRight, compassScreenLine_bottomRight, compassCenter_position_screen_position, compassArrow_position_to_point_towards_screen_position, ref intersection_point))
            {
                if (intersection_point.x > 0 && intersection_point.x < Screen.width
                    && intersection_point.y > 0 && intersection_point.y < Screen.height)
                {
                    pointerRectTransform.position = intersection_point;
                }
            }
            // bottom
            else if (StaticMethods.LineIntersection_between_two_segments(compassScreenLine_bottomRight, compassScreenLine_bottomLeft, compassCenter_position_screen_position, compassArrow_position_to_point_towards_screen_position, ref intersection_point))
            {
                if (intersection_point.x > 0 && intersection_point.x < Screen.width
                    && intersection_point.y > 0 && intersection_point.y < Screen.height)
                {
                    pointerRectTransform.position = intersection_point;
                }
            }
            // left
            else if (StaticMethods.LineIntersection_between_two_segments(compassScreenLine_bottomLeft, compassScreenLine_topLeft, compassCenter_position_screen_position, compassArrow_position_to_point_towards_screen_position, ref intersection_point))
            {
                if (intersection_point.x > 0 && intersection_point.x < Screen.width
                    && intersection_point.y > 0 && intersection_point.y < Screen.height)
                {
                    pointerRectTransform.position = intersection_point;
                }
            }
            else
            {
                // With no crossing on any edge the arrow keeps its new rotation, stays shown, and
                // stays at its old position.
                Debug.Log("[Compass] no intersection point were found on any screen lines");
                return;
            }
        }
        else
        {
            // A visible target hides its arrow.
            compassArrow.setShowCompassArrow(false);
        }
    }

    public void setCompassScreenLines()
    {
        // compass screen square
        compassScreenLine_topLeft = new Vector2(borderSize, Screen.height - borderSize);
        compassScreenLine_topRight = new Vector2(Screen.width - borderSize, Screen.height - borderSize);
        compassScreenLine_bottomLeft = new Vector2(borderSize, borderSize);
        compassScreenLine_bottomRight = new Vector2(Screen.width - borderSize, borderSize);

        // The inset corners are converted to world space for the radius tests in
        // isTargetObjectOutsideCameraBounds.
        screen_corner_topLeft_world_position = CameraManager_InGame.cameraManager_InGame.getCamera().ScreenToWorldPoint(compassScreenLine_topLeft);
        screen_corner_topRight_world_position = CameraManager_InGame.cameraManager_InGame.getCamera().ScreenToWorldPoint(compassScreenLine_topRight);
        screen_corner_bottomLeft_world_position = CameraManager_InGame.cameraManager_InGame.getCamera().ScreenToWorldPoint(compassScreenLine_bottomLeft);
        screen_corner_bottomRight_world_position = CameraManager_InGame.cameraManager_InGame.getCamera().ScreenToWorldPoint(compassScreenLine_bottomRight);
    }

    public void addCompassArrow(Transform transform_to_point_towards, CompassArrowType compassArrowType, CompassObject_InsideCameraBoundsChecker insideCameraBoundsChecker, out CompassArrow out_compassArrow)
    {
        // The arrow is instantiated with no parent given here.
        GameObject instantiatedGameObject = Instantiate(prefab_CompassArrow);
        CompassArrow compassArrow = instantiatedGameObject.GetComponent<CompassArrow>();
        compassArrow.setTransform_to_point_towards(transform_to_point_towards);
        compassArrow.setCompassArrowType(compassArrowType);
        // The checker is read on every bounds test, so each arrow needs one.
        compassArrow.insideCameraBoundsChecker = insideCameraBoundsChecker;

        // Only arrows in this list are updated, recoloured or hidden by the compass.
        list_compassArrows.Add(compassArrow);

        out_compassArrow = compassArrow;

        // Arrows created after the game has ended start hidden like the existing ones.
        if(GameMaster.GM.getGameManager().getGameSyncVars().getSyncVar_isGameEnded())
        {
            compassArrow.hideUIOnGameEnd();
        }
    }

    public void removeCompassArrow(CompassArrow compassArrow)
    {
        // Removal from the list comes before destruction, so Update never reaches a destroyed
        // arrow.
        list_compassArrows.Remove(compassArrow);
        Destroy(compassArrow.gameObject);
    }

    public void setTransform_centerOfCompass(Transform transform_centerOfCompass)
    {
        // The next Update reads the new centre's position and rotation.
        this.transform_centerOfCompass = transform_centerOfCompass;
    }

    public void updateFriendlyEnemyTeamColors()
    {
        for (int i = 0; i < list_compassArrows.Count; i++)
        {
            // Each arrow recolours itself, e.g. after team colours change.
            list_compassArrows[i].setColorToCompassArrow();
        }
    }

    public void hideUIOnGameEnd()
    {
        for (int i = 0; i < list_compassArrows.Count; i++)
        {
            list_compassArrows[i].hideUIOnGameEnd();
        }
    }

    // ********** VIDEO SETTINGS **********

    public void setShowCompassArrows(bool isShow)
    {
        // Active arrows with a target get their visibility recomputed in the next Update,
        // overriding this value.
        for (int i = 0; i < list_compassArrows.Count; i++)
        {
            list_compassArrows[i].setShowCompassArrow(isShow);
        }
    }

    public void setCompassArrowsOpacity()
    {
        for (int i = 0; i < list_compassArrows.Count; i++)
        {
            // Each arrow applies the opacity setting itself.
            list_compassArrows[i].setCompassArrowOpacity();
        }
    }

    public void setCompassArrowsSize(float value)
    {
        for (int i = 0; i < list_compassArrows.Count; i++)
        {
            // Each arrow applies the scale setting itself.
            list_compassArrows[i].setCompassArrowScale();
        }
    }
}
