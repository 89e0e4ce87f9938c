/*
 * Holds static pause and time-scale state. Set_Pause_Game sets Time.timeScale to 0 or 1,
 * Set_Game_Time_Scale sets any non-negative scale, and each then raises its own static event. Both
 * write Time.timeScale, so the later call wins.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;



public class Pause_and_Time_Manager : MonoBehaviour
{
    private static bool STATIC_IS_GAME_PAUSED;

    /// <summary>
    /// This stays 0 until Set_Game_Time_Scale is first called, so GET_GAME_TIME_SCALE returns 0
    /// before then.
    /// </summary>
    private static float STATIC_GAME_TIME_SCALE;


    public delegate void PauseGameChanged();
    public static event PauseGameChanged OnPauseGameChanged;

    public delegate void GameTimeScaleChanged();
    public static event GameTimeScaleChanged OnGameTimeScaleChanged;



    public static bool GET_IS_GAME_PAUSED()
    {
        return STATIC_IS_GAME_PAUSED;
    }
    public static void Set_Pause_Game(bool isPause)
    {
        STATIC_IS_GAME_PAUSED = isPause;
        if (isPause)
        {
            Time.timeScale = 0;
        }
        else
        {
            // Unpausing always sets 1, not the value stored in STATIC_GAME_TIME_SCALE.
            Time.timeScale = 1;
        }

        // The null check skips the call when nobody has subscribed.
        if (OnPauseGameChanged != null) { OnPauseGameChanged(); }
    }


    public static float GET_GAME_TIME_SCALE() { return STATIC_GAME_TIME_SCALE; }
    public static void Set_Game_Time_Scale(float timeScale)
    {
        STATIC_GAME_TIME_SCALE = timeScale;

        // Negative input is clamped, so -0.5 becomes 0.
        if (STATIC_GAME_TIME_SCALE < 0)
            STATIC_GAME_TIME_SCALE = 0;

        Time.timeScale = STATIC_GAME_TIME_SCALE;

        if (OnGameTimeScaleChanged != null) { OnGameTimeScaleChanged(); }
    }
}
