/*
 * Drives a bot's eye sprites: it shows happy eyes when the bot's ship is on the local player's
 * friendly team and angry eyes otherwise, and can turn the eyes each frame to follow the in-game
 * camera. The team check runs on every GameManager.OnFriendlyTeamNumberChanged event while enabled
 * and once through Set_Up_After_Being_Enabled_And_Variables_Has_Been_Set, after the ship fixture
 * is assigned. Expressions go through Set_Bot_Display_Expression, which maps each expression value
 * to one serialized sprite and puts it on both eyes.
 */
using UnityEngine;
using Mirror;

namespace pelverio
{
    public class Bot_Expression_Display_Eye_Controller : MonoBehaviour
    {
        #region Variables

        [Header("Managers")]
        [SerializeField] private Bot_Expression_Display_Manager bot_Expression_Display_Manager;

        [Header("Ship Fixture")]
        [SerializeField] private ShipFixture shipFixture;

        [Header("Transforms")]
        [SerializeField] private Transform t_eyes;

        [Header("Sprite renderers")]
        [SerializeField] private SpriteRenderer sr_left_eye;
        [SerializeField] private SpriteRenderer sr_right_eye;

        [Header("Sprites")]
        [SerializeField] private Sprite s_eye_neutral;
        [SerializeField] private Sprite s_eye_angry;
        [SerializeField] private Sprite s_eye_happy;
        [SerializeField] private Sprite s_eye_hurt;

        [Header("Settings")]
        [SerializeField] private bool is_rotate_eyes_with_camera;

        #endregion

        #region Set up

        private void OnEnable()
        {
            // Paired with the removal in OnDisable so the static event never holds a disabled
            // controller.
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

        private void Update()
        {
            update_rotate_eyes_with_camera();
        }

        private void update_rotate_eyes_with_camera()
        {
            if (is_rotate_eyes_with_camera)
            {
                // The camera is read through the static CameraManager_InGame instance every frame
                // while rotation is on, so that instance has to exist before this object updates.
                Quaternion newRotation = CameraManager_InGame.cameraManager_InGame.getCamera().transform.rotation;
                // Multiplying by the inverse of transform.parent's rotation expresses the camera
                // rotation relative to that parent; e.g. parent at 90° about z and camera at 0°
                // gives -90°, which undoes the parent's turn once set as t_eyes' local rotation.
                newRotation = Quaternion.Inverse(transform.parent.rotation) * newRotation;

                t_eyes.localRotation = newRotation;
            }
        }

        /// <summary>
        /// This is called from 'GameManager' after player selects a new team.
        /// </summary>
        public void Do_when_local_player_set_new_team_number()
        {
            if(GameManager.static_FriendlyTeamNumber == shipFixture.shipBody.ship.shipTeamNumber)
            {
                Set_Bot_Display_Expression(ENUM_BOT_Display_Expression.Happy);
            }
            else
            {
                Set_Bot_Display_Expression(ENUM_BOT_Display_Expression.Angry);
            }
        }

        private void Set_Bot_Display_Expression(ENUM_BOT_Display_Expression bot_Display_Expression)
        {
            // An expression value matching none of the four branches leaves both sprites
            // unchanged.
            if (bot_Display_Expression == ENUM_BOT_Display_Expression.Neutral)
            {
                set_sprite_to_eyes(s_eye_neutral);

            }
            else if (bot_Display_Expression == ENUM_BOT_Display_Expression.Happy)
            {
                set_sprite_to_eyes(s_eye_happy);

            }
            else if (bot_Display_Expression == ENUM_BOT_Display_Expression.Angry)
            {
                set_sprite_to_eyes(s_eye_angry);

            }
            else if (bot_Display_Expression == ENUM_BOT_Display_Expression.Hurt)
            {
                set_sprite_to_eyes(s_eye_hurt);
            }
        }

        private void set_sprite_to_eyes(Sprite sprite)
        {
            // Both eyes always share one sprite.
            sr_left_eye.sprite = sprite;
            sr_right_eye.sprite = sprite;
        }
    }
}
