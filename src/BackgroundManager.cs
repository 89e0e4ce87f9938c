/*
 * Keeps a layered space backdrop attached to the in-game camera. Every Cinemachine camera update
 * moves this object onto the camera, rescales it from the orthographic size, then offsets each
 * layer against the camera position, so that layers which scroll more slowly look farther away.
 * Start picks which main background and foreground objects are visible, either at random or from
 * the static selections in Options_Video_BackgroundSettings. Random picks are written back to the
 * options preview. The layer multipliers are static, so every instance shares them.
 */
using Cinemachine;
using UnityEngine;
using UnityEngine.Events;
using static Options_Video_BackgroundSettings;

public class BackgroundManager : MonoBehaviour
{
    //camera zoom stuff
    public float camera_zoom_start = 50f;
    /// <summary>
    /// update_scale divides by camera_zoom_start and adds camera_zoom_ratio; see the worked example
    /// there.
    /// </summary>
    private float camera_zoom_ratio = 0.01f;


    private Camera camera_background;
    [SerializeField]
    private Transform background_MAIN;
    [SerializeField]
    private Transform background_stars_farDistance;
    [SerializeField]
    private Transform background_stars_mediumDistance;
    [SerializeField]
    private Transform background_stars_closeDistance;
    [SerializeField]
    private Transform background_FOREGROUND;
    [SerializeField]
    private System.Collections.Generic.List<GameObject> list_obj_MAIN_BACKGROUNDS;
    [SerializeField]
    private System.Collections.Generic.List<GameObject> list_obj_FOREGROUND;

    //parallax move speed o settings: TESTED, these are all good movespeeds to use.
    public static float moveSpeedMultiplier_darkEmptySpace = 0.995f;
    /// <summary>
    /// Each layer is offset by minus the camera position times (1 - multiplier), so a multiplier
    /// nearer 1 gives a smaller offset. For example, at camera x = 1000, 0.995 gives local x = -5
    /// and 0.975 gives -25, so the foreground shifts five times as far as the far stars.
    /// </summary>
    public static float moveSpeedMultiplier_farDistance = 0.995f;
    public static float moveSpeedMultiplier_mediumDistance = 0.99f;
    public static float moveSpeedMultiplier_closeDistance = 0.985f;
    public static float moveSpeedMultiplier_Foreground_objects = 0.975f;

    /// <summary>
    /// Scratch value that update_scale overwrites on each call.
    /// </summary>
    float new_scale_value = 0;


    private void OnEnable()
    {
        // UnityEvent listeners can be added twice, so removing first leaves exactly one
        // subscription and the parallax update runs once per camera update.
        CinemachineCore.CameraUpdatedEvent.RemoveListener(OnCameraPositionUpdate);
        CinemachineCore.CameraUpdatedEvent.AddListener(OnCameraPositionUpdate);
    }
    private void OnDisable()
    {
        CinemachineCore.CameraUpdatedEvent.RemoveListener(OnCameraPositionUpdate);
    }
    void OnCameraPositionUpdate(CinemachineBrain cinemachineBrain)
    {
        updateBackgroundLayerParallaxEffect();
    }
    void Start()
    {
        //Set background and foreground images:
        if (STATIC_IS_RANDOM_BACKGROUND_EVERY_MATCH)
        {
            setRandomMainBackgroundImage();
            setRandomForegroundImage();
        }
        else
        {
            // Stored indices are applied with false, so the options preview is not sent back the
            // value it was read from.
            setBackgroundIndex(STATIC_SELECTED_BACKGROUND_PREVIEW_INDEX, false);
            setForegroundIndex(STATIC_SELECTED_FOREGROUND_PREVIEW_INDEX, false);
        }

        // Runs after the foreground index is chosen and toggles only the parent, so the chosen
        // child stays selected while hidden.
        setShowForeground(STATIC_IS_SHOW_FOREGROUND_OBJECTS);
    }

    //called on every cinemachine camera position update
    public void updateBackgroundLayerParallaxEffect()
    {
        // This object's position and scale are set first, then the child layers' local offsets,
        // all from the camera position read during this Cinemachine update.
        update_position_and_rotation();
        update_scale();
        updateBackgroundLayerMovement();
    }

    public void update_position_and_rotation()
    {
        // Assigning a Vector2 sets z to 0, so the backdrop follows the camera in x and y only and
        // keeps a fixed depth.
        transform.position = new Vector2(CameraManager_InGame.cameraManager_InGame.getCamera().transform.position.x, CameraManager_InGame.cameraManager_InGame.getCamera().transform.position.y);
    }

    public void updateBackgroundLayerMovement()
    {
        // The main background uses the dark empty space multiplier. All offsets are local to this
        // object, which update_position_and_rotation has already centred on the camera.
        background_MAIN.localPosition = new Vector3(-CameraManager_InGame.cameraManager_InGame.getCamera().transform.position.x * (1 - moveSpeedMultiplier_darkEmptySpace), -CameraManager_InGame.cameraManager_InGame.getCamera().transform.position.y * (1 - moveSpeedMultiplier_darkEmptySpace));
        background_stars_farDistance.localPosition = new Vector3(-CameraManager_InGame.cameraManager_InGame.getCamera().transform.position.x * (1 - moveSpeedMultiplier_farDistance), -CameraManager_InGame.cameraManager_InGame.getCamera().transform.position.y * (1 - moveSpeedMultiplier_farDistance));
        background_stars_mediumDistance.localPosition = new Vector3(-CameraManager_InGame.cameraManager_InGame.getCamera().transform.position.x * (1 - moveSpeedMultiplier_mediumDistance), -CameraManager_InGame.cameraManager_InGame.getCamera().transform.position.y * (1 - moveSpeedMultiplier_mediumDistance));
        background_stars_closeDistance.localPosition = new Vector3(-CameraManager_InGame.cameraManager_InGame.getCamera().transform.position.x * (1 - moveSpeedMultiplier_closeDistance), -CameraManager_InGame.cameraManager_InGame.getCamera().transform.position.y * (1 - moveSpeedMultiplier_closeDistance));
        background_FOREGROUND.localPosition = new Vector3(-CameraManager_InGame.cameraManager_InGame.getCamera().transform.position.x * (1 - moveSpeedMultiplier_Foreground_objects), -CameraManager_InGame.cameraManager_InGame.getCamera().transform.position.y * (1 - moveSpeedMultiplier_Foreground_objects));
    }

    public void update_scale()
    {
        // Simplifies to orthographicSize / camera_zoom_start + camera_zoom_ratio. With the
        // defaults, size 50 gives 1.01 and size 100 gives 2.01, so the backdrop grows with the
        // visible area plus a small fixed margin.
        new_scale_value = CameraManager_InGame.cameraManager_InGame.getCamera().orthographicSize / camera_zoom_start * (1 + camera_zoom_start / CameraManager_InGame.cameraManager_InGame.getCamera().orthographicSize * camera_zoom_ratio);
        transform.localScale = new Vector2(new_scale_value, new_scale_value);
    }

    public void setRandomMainBackgroundImage()
    {
        // The int overload of Random.Range excludes the maximum, so the index falls in 0..Count-1.
        int randomIndex = UnityEngine.Random.Range(0, list_obj_MAIN_BACKGROUNDS.Count);

        // Passing true pushes the random pick into the options preview.
        setBackgroundIndex(randomIndex, true);
    }

    public void setRandomForegroundImage()
    {
        int randomIndex = UnityEngine.Random.Range(0, list_obj_FOREGROUND.Count);

        setForegroundIndex(randomIndex, true);
    }

    public void setBackgroundIndex(int index, bool isUpdateOptionsBackgroundPreview)
    {
        // Exactly the entry at index is activated and every other entry is deactivated; an index
        // outside 0..Count-1 leaves all main backgrounds hidden.
        for (int i = 0; i < list_obj_MAIN_BACKGROUNDS.Count; i++)
        {
            if (i == index)
            {
                list_obj_MAIN_BACKGROUNDS[i].SetActive(true);
            }
            else
            {
                list_obj_MAIN_BACKGROUNDS[i].SetActive(false);
            }
        }

        if (isUpdateOptionsBackgroundPreview)
        {
            GameMaster.GM.getOptions_Main().getOptions_Video().getOptions_Video_BackgroundSettings().setSelectedBackgroundPreviewIndex(index, false);
        }
    }

    public void setForegroundIndex(int index, bool isUpdateOptionsBackgroundPreview)
    {
        // Same rule as setBackgroundIndex: an out-of-range index hides every foreground object.
        for (int i = 0; i < list_obj_FOREGROUND.Count; i++)
        {
            if (i == index)
            {
                list_obj_FOREGROUND[i].SetActive(true);
            }
            else
            {
                list_obj_FOREGROUND[i].SetActive(false);
            }
        }

        if (isUpdateOptionsBackgroundPreview)
        {
            GameMaster.GM.getOptions_Main().getOptions_Video().getOptions_Video_BackgroundSettings().setSelectedForegroundPreviewIndex(index, false);
        }
    }

    public void setShowForeground(bool isShow)
    {
        // Toggles only the foreground parent, so the selected child keeps its own active state and
        // reappears when the parent is shown again.
        background_FOREGROUND.gameObject.SetActive(isShow);
    }
}
