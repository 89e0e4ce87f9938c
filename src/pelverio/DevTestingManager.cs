/*
 * Dev-only helper for the multiplayer game scene. It counts down after the client finishes
 * loading, then saves and replays a player ship action recording. It also saves a recording once
 * when a ship body split is flagged. When dev testing is off it destroys itself; otherwise it
 * keeps a single instance across scene loads. Leaving the game scene resets the per-session flags,
 * so the next match repeats the sequence. Public static flags are exposed for debug breaks.
 */
using Mirror;
using TMPro;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace pelverio
{
    public class DevTestingManager : MonoBehaviour
    {
        // Singleton Setup
        [Header("Other")]
        public static DevTestingManager devTestingManager;

        [Header("Set in editor")]
        [SerializeField]
        private Controls_DevInput controls_DevInput;

        private bool IS_START_RECORDING_X_SECONDS_AFTER_CLIENT_LOADS_GAME = true;

        public static bool IS_DEBUG_BREAK_WHEN_CHARGED_LASER_IS_FIRED = false;
        public static bool IS_DEBUG_BREAK_WHEN_SHIP_BODY_IS_SPLIT = false;

        private bool _IS_DEBUG_BREAK_WHEN_SHIP_BODY_IS_SPLIT = false;



        public static bool IS_DEBUG_BREAK_WHEN_SHIP_COLLIDES_WITH_TERRAIN = false;
        public static bool IS_DEBUG_BREAK_WHEN_ION_EXPLOSION_STARTS = false;
        public static bool IS_A_SHIP_BODY_SPLIT_THIS_SESSION = false;


        /// <summary>
        /// Ensures the split-triggered save happens at most once per visit to the game scene.
        /// </summary>
        private bool has_saved_recording_when_laser_fired_this_session = false;


        [SerializeField]
        private TMP_Text tmp_testText1;
        [SerializeField]
        private TMP_Text tmp_testText2;


        void Awake()
        {
            // Destroy is deferred, so the flags below are still cleared. Returning early keeps
            // this instance from becoming the singleton.
            if (!GameMaster.isDevTesting) // If dev testing is not enabled, disable script
            {
                Destroy(this.gameObject);
                IS_DEBUG_BREAK_WHEN_SHIP_BODY_IS_SPLIT = false;
                IS_START_RECORDING_X_SECONDS_AFTER_CLIENT_LOADS_GAME = false;
                return;
            }

            if (devTestingManager == null)
            {
                devTestingManager = this;
                // The first instance survives scene loads; any later instance is destroyed.
                DontDestroyOnLoad(this);
            }
            else
            {
                Destroy(gameObject);
            }
        }

        private void Start()
        {
            tmp_testText1.enabled = false;
            tmp_testText2.enabled = false;
        }

        private void FixedUpdate()
        {
            if (SceneManager.GetActiveScene().name == FinalSettings.sceneName_multiplayerInGame)
            { 
                start_recording_x_seconds_after_client_loaded_in_game_scene(40f);
                if (GameMaster.isDevTesting && IS_DEBUG_BREAK_WHEN_SHIP_BODY_IS_SPLIT && IS_A_SHIP_BODY_SPLIT_THIS_SESSION && !has_saved_recording_when_laser_fired_this_session)
                {
                    controls_DevInput.PlayerShipActionRecorder_Record_Save(true);
                    has_saved_recording_when_laser_fired_this_session = true;
                }
            } else
            {
                TEST_has_started_recording = false;
                has_saved_recording_when_laser_fired_this_session = false;
                // Each time the game scene is left, the static split-break flag is restored from
                // the instance field.
                IS_DEBUG_BREAK_WHEN_SHIP_BODY_IS_SPLIT = _IS_DEBUG_BREAK_WHEN_SHIP_BODY_IS_SPLIT;
                IS_A_SHIP_BODY_SPLIT_THIS_SESSION = false;
            }
            
        }

        private bool TEST_has_started_recording = false;
        private void start_recording_x_seconds_after_client_loaded_in_game_scene(float seconds)
        {
            if (!IS_START_RECORDING_X_SECONDS_AFTER_CLIENT_LOADS_GAME) return;

            if (TEST_has_started_recording)
            {
                // Once recording has started the texts are cleared: both while recording, only the
                // second otherwise.
                if (PlayerShipActionRecorder.STATIC_is_Recording_Player_Ship)
                {
                    tmp_testText1.text = "";
                    tmp_testText2.text = "";
                }
                else
                {
                    tmp_testText2.text = "";
                }
            }
            else
            {
                // A load time of 0 means the client has not finished loading, so the countdown
                // waits.
                if (GameManager.STATIC_TEST_time_client_finished_loading == 0f)
                {
                    return;
                }
                tmp_testText2.enabled = true;
                // Countdown example: loaded at 100 s and now at 112.7 s gives 40 − 12.7 = 27.3,
                // shown as 27.
                tmp_testText2.text = ((int)(seconds - (Time.time - GameManager.STATIC_TEST_time_client_finished_loading))).ToString();

                if (((Time.time - GameManager.STATIC_TEST_time_client_finished_loading) > seconds))
                {
                    // After more than 40 s the recording is saved and then played. The flag keeps
                    // this branch from running again in the same session.
                    controls_DevInput.PlayerShipActionRecorder_Record_Save(true);
                    controls_DevInput.PlayerShipActionRecorder_Play(true);
                    TEST_has_started_recording = true;
                }
            }
        }


    }
}
