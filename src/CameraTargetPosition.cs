/*
 * Moves a transform that the camera is built around. In game it copies the followed transform's
 * position and rotation each frame, and it keeps the last known values when the target is null or
 * destroyed. In the map editor, CameraController moves it directly with set and add calls. When
 * the camera does not rotate with the ship, rotation is copied from a spawn area transform if one
 * is given, and otherwise left unchanged.
 */
using UnityEngine;

public class CameraTargetPosition : MonoBehaviour
{
    Transform transform_to_follow;
    Quaternion transformToFollow_lastKnownRotation = Quaternion.identity;
    Vector3 transformToFollow_lastKnownPosition = Vector3.zero;
    Vector3 target_position;

    Vector3 positionOffset = Vector3.zero;
    float rotationOffset = 0;

    public void updateCameraRotation_InGame(Transform t_friendly_spawnArea_to_copy_rotation_from_if_camera_does_not_rotate_with_ship)
    {
        if (ClientSettings.IS_ROTATE_CAMERA_WITH_SHIP)
        {
            // With no target, it reapplies the last known rotation, so the view keeps its angle
            // after the ship is gone.
            if (transform_to_follow != null)
            {
                transformToFollow_lastKnownRotation = transform_to_follow.rotation;

            }
            this.transform.rotation = transformToFollow_lastKnownRotation;
        }
        else
        {
            // With no spawn area given, the rotation is left as it was.
            if (t_friendly_spawnArea_to_copy_rotation_from_if_camera_does_not_rotate_with_ship != null)
            {
                transformToFollow_lastKnownRotation = t_friendly_spawnArea_to_copy_rotation_from_if_camera_does_not_rotate_with_ship.transform.rotation;
                this.transform.rotation = transformToFollow_lastKnownRotation;
            }
        }





    }

    public void updatePosition_InGame()
    {
        if (transform_to_follow != null)
        {
            // A destroyed target compares equal to null in Unity, so the last known position is
            // kept rather than read from a dead object.
            transformToFollow_lastKnownPosition = transform_to_follow.position;
        }

        target_position = transformToFollow_lastKnownPosition;


        this.transform.position = target_position;


    }

    public void updatePosition_MapEditor()
    {
    }

    /// <summary>
    /// Sets the world position outright. CameraController passes in the value it has clamped to the
    /// map bounds.
    /// </summary>
    public void setPosition_MapEditor(Vector3 positionOffset)
    {
        this.transform.position = positionOffset;
    }

    public void addToPosition_MapEditor(Vector3 positionOffset)
    {
        this.transform.position += positionOffset;
    }

    public void setTransform_to_follow(Transform transform_to_follow)
    {
        this.transform_to_follow = transform_to_follow;

        Debug.Log("setTransform_to_follow");
    }

    public Transform getTransform_to_follow()
    {
        return transform_to_follow;
    }
}
