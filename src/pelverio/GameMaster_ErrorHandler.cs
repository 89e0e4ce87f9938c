/*
 * Shows an error panel, then a feedback window, when the first error or exception is logged. While
 * enabled it listens to Application.logMessageReceived. On an Error or Exception it fills the
 * panel (skipped in batch mode) and echoes the details to the log. It then unsubscribes, so later
 * errors are ignored, and opens the feedback window one frame later.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using Mirror;

namespace pelverio
{
    // Components below are needed in your unity Scene:
    //      Error Occured UI

    public class GameMaster_ErrorHandler : MonoBehaviour
    {
        [SerializeField]
        private ErrorOccuredUI errorOccuredUI;
        private bool isUseLogCallback = true;


        void OnEnable()
        {
            startLogCallback();
        }

        void OnDisable()
        {
            endLogCallback();
        }

        public void startLogCallback()
        {
            if (isUseLogCallback)
            {
                Application.logMessageReceived += LogCallback; // Set up the callback, so this method is called each time Debug.Log(etc) is called
            }
        }

        public void endLogCallback()
        {
            if (isUseLogCallback)
            {
                Application.logMessageReceived -= LogCallback; // Unsubscribe the callback
            }
        }


        // Log Callback method
        void LogCallback(string logString, string stackTrace, LogType type)
        {
            if (type == LogType.Exception || type == LogType.Error) 
            {
                if (!GameMaster.isRunningInBatchMode)
                {
                    errorOccuredUI.gameObject.SetActive(true);
                    errorOccuredUI.setError(logString, stackTrace, type);
                }

                // These Debug.Log calls raise logMessageReceived again, but as LogType.Log, so
                // they never re-enter this branch.
                Debug.Log("-------------------------------");
                Debug.Log("LogCallback ERROR START: ");
                Debug.Log("condition: " + logString);
                Debug.Log("stackTrace: " + stackTrace);
                Debug.Log("LogCallback ERROR END.");
                Debug.Log("-------------------------------");

                // Unsubscribing here means only the first error is shown until startLogCallback is
                // called again.
                endLogCallback();

                StartCoroutine(Coroutine_Display_Feedback_Window_after_error_occuring());

            }
        }

        private IEnumerator Coroutine_Display_Feedback_Window_after_error_occuring()
        {
            // Waits one frame before opening the feedback window.
            yield return null;
            EasyFeedback_Customized.easyFeedback_Customized.Open_Feedback_Window(true);
        }
    }
}
