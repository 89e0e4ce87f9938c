using UnityEngine;
using Mirror;

namespace pelverio
{
    /// <summary>
    /// Entry point for the deferred setup of both display controllers on a bot.
    /// </summary>
    public class Bot_Expression_Display_Manager : MonoBehaviour
    {
        [SerializeField] private Bot_Expression_Display_Eye_Controller eye_controller;
        [SerializeField] private Bot_Expression_Display_Color_Controller color_controller;

        /// <summary>
        /// Need to call this function as OnEnable is called too fast before all variables are set.
        /// </summary>
        public void Set_Up_After_Being_Enabled_And_Variables_Has_Been_Set()
        {
            // Call this only after the ship fixture references are assigned, because both
            // controllers read the ship's team number straight away.
            eye_controller.Set_Up_After_Being_Enabled_And_Variables_Has_Been_Set();
            color_controller.Set_Up_After_Being_Enabled_And_Variables_Has_Been_Set();
        }
    }
}
