/*
 * Colors the two eye sprites of a bot's expression display by whether the bot's ship is on the
 * local player's friendly team. It re-evaluates on each GameManager.OnFriendlyTeamNumberChanged
 * event while enabled, and once more when Set_Up_After_Being_Enabled_And_Variables_Has_Been_Set is
 * called after the ship fixture is assigned. Both paths compare
 * GameManager.static_FriendlyTeamNumber with the team number reached through
 * shipFixture.shipBody.ship and pick the friendly or hostile serialized colors.
 */
using UnityEngine;
using Mirror;

namespace pelverio
{
    public class Bot_Expression_Display_Color_Controller : MonoBehaviour
    {
        #region Variables

        [Header("Managers")]
        [SerializeField] private Bot_Expression_Display_Manager bot_Expression_Display_Manager;

        [Header("Ship Fixture")]
        [SerializeField] private ShipFixture shipFixture;

        [Header("Sprite renderers")]
        [SerializeField] private SpriteRenderer sr_display_background_effect;
        [SerializeField] private SpriteRenderer sr_left_eye;
        [SerializeField] private SpriteRenderer sr_right_eye;

        [Header("Colors")]
        [SerializeField] private Color color_display_background_effect_friendly;
        [SerializeField] private Color color_display_background_effect_hostile;
        [SerializeField] private Color color_eyes_friendly;
        [SerializeField] private Color color_eyes_hostile;

        #endregion

        #region Set up

        private void OnEnable()
        {
            // Subscribing here and unsubscribing in OnDisable keeps the static event from calling
            // a disabled or destroyed controller.
            GameManager.OnFriendlyTeamNumberChanged += Do_when_local_player_set_new_team_number;
        }

        private void OnDisable()
        {
            GameManager.OnFriendlyTeamNumberChanged -= Do_when_local_player_set_new_team_number;
        }

        /// <summary>
        /// Need to call this function as OnEnable is called too fast before all variables are set.
        /// </summary>
        public void Set_Up_After_Being_Enabled_And_Variables_Has_Been_Set()
        {
            Do_when_local_player_set_new_team_number();
        }

        #endregion

        /// <summary>
        /// This is called from 'GameManager' after player selects a new team.
        /// </summary>
        public void Do_when_local_player_set_new_team_number()
        {
            // Example: friendly team 1 and a ship on team 1 gives the friendly colors; a ship on
            // team 2 gives the hostile ones.
            if (GameManager.static_FriendlyTeamNumber == shipFixture.shipBody.ship.shipTeamNumber)
            {
                set_display_colors(color_display_background_effect_friendly, color_eyes_friendly);
            }
            else
            {
                set_display_colors(color_display_background_effect_hostile, color_eyes_hostile);
            }
        }

        private void set_display_colors(Color color_display_background_effect, Color color_eyes)
        {
            sr_left_eye.color = color_eyes;
            sr_right_eye.color = color_eyes;
        }
    }
}
