/*
 * Turns three developer input actions into static C# events and toggles bot debug drawing, all
 * only while GameMaster.isDevTesting is set. Each OnDevInput_* method takes an InputValue, the
 * signature used by the Input System's PlayerInput message callbacks, and checks the flag. The
 * recorder actions also check the active scene, then pass isPressed to a public method that raises
 * the matching event on a press only. Listeners attach to the class rather than to an instance, so
 * every listener hears an event whichever Controls_DevInput raised it.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

public class Controls_DevInput : MonoBehaviour
{
    #region EVENTS
    public delegate void PlayerShipActionRecorder_Record_Save_Pressed();
    public static event PlayerShipActionRecorder_Record_Save_Pressed OnPlayerShipActionRecorder_Record_Save_Pressed;

    public delegate void PlayerShipActionRecorder_Load_Pressed();
    public static event PlayerShipActionRecorder_Load_Pressed OnPlayerShipActionRecorder_Load_Pressed;

    public delegate void PlayerShipActionRecorder_Play_Pressed();
    public static event PlayerShipActionRecorder_Play_Pressed OnPlayerShipActionRecorder_Play_Pressed;
    #endregion






    #region INPUT_RELATED
    /// <summary>
    /// Input 1 maps to Load, Input 2 to Play and Input 3 to Record_Save, so the numbers do not
    /// follow the order the events are declared in.
    /// </summary>
    public void OnDevInput_Input_1(InputValue inputValue)
    {
        if (!GameMaster.isDevTesting) return;

        // Only the multiplayer in-game scene and the test ship scene pass this check; in any other
        // scene the key does nothing.
        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_multiplayerInGame || SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene)
        {
            PlayerShipActionRecorder_Load(inputValue.isPressed);
        }
    }
    public void OnDevInput_Input_2(InputValue inputValue)
    {
        if (!GameMaster.isDevTesting) return;

        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_multiplayerInGame || SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene)
        {
            PlayerShipActionRecorder_Play(inputValue.isPressed);
        }
    }
    public void OnDevInput_Input_3(InputValue inputValue)
    {
        if (!GameMaster.isDevTesting) return;

        if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_multiplayerInGame || SceneManager.GetActiveScene().name == FinalSettings.sceneName_testShipScene)
        {
            PlayerShipActionRecorder_Record_Save(inputValue.isPressed);
        }
    }

    public void OnDevInput_Toggle_Display_Bot_Debug(InputValue inputValue)
    {
        if (!GameMaster.isDevTesting) return;

        if (inputValue.isPressed)
        {
            // Flips a global static flag on each press; the release is ignored, so one tap toggles
            // once.
            pelverio.Static_Bot_Settings.STATIC_IS_ENABLE_BOT_DEBUG_DRAWING = !pelverio.Static_Bot_Settings.STATIC_IS_ENABLE_BOT_DEBUG_DRAWING;
        }
    }
    #endregion












    #region FUNCTIONS
    public void PlayerShipActionRecorder_Record_Save(bool isPressed)
    {
        if (isPressed)
        {
            Debug.Log("[Controls_DevInput] PlayerShipActionRecorder_Record_Save");

            // With no subscribers the event is null, so this check makes a press a logged no-op
            // instead of an exception.
            if (OnPlayerShipActionRecorder_Record_Save_Pressed != null)
            {
                OnPlayerShipActionRecorder_Record_Save_Pressed();
            }
        }
    }
    public void PlayerShipActionRecorder_Load(bool isPressed)
    {
        if (isPressed)
        {
            Debug.Log("[Controls_DevInput] PlayerShipActionRecorder_Load");

            if (OnPlayerShipActionRecorder_Load_Pressed != null)
            {
                OnPlayerShipActionRecorder_Load_Pressed();
            }
        }
    }
    public void PlayerShipActionRecorder_Play(bool isPressed)
    {
        if (isPressed)
        {
            Debug.Log("[Controls_DevInput] PlayerShipActionRecorder_Play");

            if (OnPlayerShipActionRecorder_Play_Pressed != null)
            {
                OnPlayerShipActionRecorder_Play_Pressed();
            }
        }
    }
    #endregion
}
