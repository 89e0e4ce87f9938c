/*
 * Holds the scene's Camera, camera controller and Cinemachine brain behind a static instance that
 * other code reaches through cameraManager_InGame. Awake keeps the first instance and destroys any
 * later duplicate, and OnDestroy clears the reference. While the game is paused the brain moves to
 * LateUpdate, because FixedUpdate does not run at timeScale zero.
 */
using Cinemachine;
using UnityEngine;

public class CameraManager_InGame : MonoBehaviour
{
    [Header("ADD THESE IN EDITOR")]
    [SerializeField]
    private Camera camera_current;
    [SerializeField]
    private CameraController cameraController_InGame;
    [SerializeField]
    private CinemachineBrain cinemachineBrain;





    [Header("OTHER")]
    public static CameraManager_InGame cameraManager_InGame;




    /// <summary>
    /// Subscribing in OnEnable and unsubscribing in OnDisable keeps the static pause event from
    /// calling a disabled or destroyed manager.
    /// </summary>
    private void OnEnable()
    {
        Pause_and_Time_Manager.OnPauseGameChanged += do_OnPauseGameChanged;
    }

    private void OnDisable()
    {
        Pause_and_Time_Manager.OnPauseGameChanged -= do_OnPauseGameChanged;
    }

    void do_OnPauseGameChanged()
    {
        if (Pause_and_Time_Manager.GET_IS_GAME_PAUSED())
        {
            cinemachineBrain.m_UpdateMethod = CinemachineBrain.UpdateMethod.LateUpdate;
        }
        else
        {
            cinemachineBrain.m_UpdateMethod = CinemachineBrain.UpdateMethod.FixedUpdate;
        }
    }



    private void Awake()
    {
        if (cameraManager_InGame == null)
        {
            cameraManager_InGame = this;
        }
        else
        {
            Debug.LogError("[CameraManager_InGame] CameraManager already exist.");
            // Destroys the whole duplicate GameObject, including its camera and brain, not just
            // this component.
            Destroy(this.gameObject);
        }
    }

    public CameraController getCameraController_InGame()
    {
        return cameraController_InGame;
    }

    public Camera getCamera()
    {
        return camera_current;
    }

    private void OnDestroy()
    {
        // Clears the static reference only if it points to this instance, so destroying a
        // duplicate leaves the real one registered.
        if (cameraManager_InGame == this)
        {
            cameraManager_InGame = null;
        }
    }
}
