using UnityEngine;
using UnityEngine.InputSystem;

namespace pelverio
{
    /// <summary>
    /// This script is required for actions that always need to be enabled, such as:
    /// - open feedback window
    /// </summary>
    public class Controls_Always_Enabled : MonoBehaviour
    {
        /// <summary>
        /// Opens the feedback window.
        /// </summary>
        public void OnAlwaysEnabled_Open_FeedbackWindow(InputValue inputValue)
        {
            // Reacts only on press, so releasing the key does not open the window a second time.
            if (inputValue.isPressed)
            {
                //open feedback
                EasyFeedback_Customized.easyFeedback_Customized.Open_Feedback_Window(false);
            }
        }
    }
}
