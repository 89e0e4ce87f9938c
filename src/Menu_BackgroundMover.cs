/*
 * Scrolls four menu background layers to the left at different speeds for a parallax effect. Each
 * layer wraps back by a fixed distance, so it never drifts far from its start. The positions are
 * copied into static fields every frame and applied again in Awake, so a newly loaded menu
 * continues from where the previous one left off instead of restarting.
 */
using UnityEngine;

public class Menu_BackgroundMover : MonoBehaviour
{
    [SerializeField] private Transform dark_empty_space_all;
    [SerializeField] private Transform stars_far_distance_all;
    [SerializeField] private Transform stars_medium_distance_all;
    [SerializeField] private Transform stars_close_distance_all;

    /// <summary>
    /// These fields are static so the values outlive this component; -150 matches start_position_x
    /// for the first run.
    /// </summary>
    public static float dark_empty_space_all_x_pos = -150f;
    public static float stars_far_distance_all_x_pos = -150f;
    public static float stars_medium_distance_all_x_pos = -150f;
    public static float stars_close_distance_all_all_x_pos = -150f;

    private float start_position_x = -150f;
    private float background_moveSpeed;
    /// <summary>
    /// A layer wraps once it is this far left of the start, and it then jumps right by the same
    /// distance.
    /// </summary>
    private float position_offset_limit = 125f;

    private float moveDistanceThisUpdate_darkEmptySpace;
    private float moveDistanceThisUpdate_stars_farDistance;
    private float moveDistanceThisUpdate_stars_mediumDistance;
    private float moveDistanceThisUpdate_stars_closeDistance;

    private void Awake() {
        background_moveSpeed = 1f;

        // Each layer keeps its own y position; only x is restored.
        dark_empty_space_all.localPosition = new Vector2(dark_empty_space_all_x_pos, dark_empty_space_all.localPosition.y);
        stars_far_distance_all.localPosition = new Vector2(stars_far_distance_all_x_pos, stars_far_distance_all.localPosition.y);
        stars_medium_distance_all.localPosition = new Vector2(stars_medium_distance_all_x_pos, stars_medium_distance_all.localPosition.y);
        stars_close_distance_all.localPosition = new Vector2(stars_close_distance_all_all_x_pos, stars_close_distance_all.localPosition.y);
    }

    private void Update() {
        // At speed 1 the two farthest layers move 1 unit per second, while the medium and close
        // layers move 1.5 and 2 times that.
        moveDistanceThisUpdate_darkEmptySpace = Time.deltaTime * background_moveSpeed * 1f;
        moveDistanceThisUpdate_stars_farDistance = moveDistanceThisUpdate_darkEmptySpace * 1f;
        moveDistanceThisUpdate_stars_mediumDistance = moveDistanceThisUpdate_darkEmptySpace * 1.5f;
        moveDistanceThisUpdate_stars_closeDistance = moveDistanceThisUpdate_darkEmptySpace * 2f;

        updateBackroundMovement();
    }

    public void updateBackroundMovement() {
        dark_empty_space_all.localPosition = new Vector2(dark_empty_space_all.localPosition.x - moveDistanceThisUpdate_darkEmptySpace, dark_empty_space_all.localPosition.y);
        stars_far_distance_all.localPosition = new Vector2(stars_far_distance_all.localPosition.x - moveDistanceThisUpdate_stars_farDistance, stars_far_distance_all.localPosition.y);
        stars_medium_distance_all.localPosition = new Vector2(stars_medium_distance_all.localPosition.x - moveDistanceThisUpdate_stars_mediumDistance, stars_medium_distance_all.localPosition.y);
        stars_close_distance_all.localPosition = new Vector2(stars_close_distance_all.localPosition.x - moveDistanceThisUpdate_stars_closeDistance, stars_close_distance_all.localPosition.y);

        movePositionIfOffsetIsTooBig(dark_empty_space_all);
        movePositionIfOffsetIsTooBig(stars_far_distance_all);
        movePositionIfOffsetIsTooBig(stars_medium_distance_all);
        movePositionIfOffsetIsTooBig(stars_close_distance_all);

        // The values are stored after wrapping, so a saved value never lies past the wrap point.
        dark_empty_space_all_x_pos = dark_empty_space_all.localPosition.x;
        stars_far_distance_all_x_pos = stars_far_distance_all.localPosition.x;
        stars_medium_distance_all_x_pos = stars_medium_distance_all.localPosition.x;
        stars_close_distance_all_all_x_pos = stars_close_distance_all.localPosition.x;
    }

    public void movePositionIfOffsetIsTooBig(Transform sprites_all) {
        // For example, the close layer at 2 units per second goes from -150 to -275 in 62.5
        // seconds and then jumps back to about -150; any small overshoot is kept.
        if (sprites_all.localPosition.x <= start_position_x - position_offset_limit) {
            sprites_all.localPosition = new Vector2(sprites_all.localPosition.x + position_offset_limit, sprites_all.localPosition.y);
        }
    }
}
