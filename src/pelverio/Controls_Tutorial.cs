/*
 * Maps tutorial input actions onto the tutorial manager reached through GameMaster.GM: escape
 * returns to the main menu, and four actions step forward or back by step or by subject. Every
 * handler first calls isAllowedToPerformAction, which only checks that a tutorial manager exists.
 */
using UnityEngine;
using UnityEngine.InputSystem;
namespace pelverio
{
    public class Controls_Tutorial : MonoBehaviour
    {
        public void OnTutorial_EscapeButton(InputValue inputValue)
        {
            // No handler reads isPressed, so whether the value is a press or a release does not
            // change the action taken.
            if (!isAllowedToPerformAction())
            {
                return;
            }

            GameMaster.GM.getTutorialManager().OnClick_BackToMainMenu(null);
        }

        public void OnTutorial_NextStep(InputValue inputValue)
        {
            if (!isAllowedToPerformAction())
            {
                return;
            }

            GameMaster.GM.getTutorialManager().Go_To_Next_Step();
        }

        public void OnTutorial_PreviousStep(InputValue inputValue)
        {
            if (!isAllowedToPerformAction())
            {
                return;
            }

            GameMaster.GM.getTutorialManager().Go_To_Previous_Step();
        }

        public void OnTutorial_NextSubject(InputValue inputValue)
        {
            if (!isAllowedToPerformAction())
            {
                return;
            }

            GameMaster.GM.getTutorialManager().Go_To_Next_Subject();
        }

        public void OnTutorial_PreviousSubject(InputValue inputValue)
        {
            if (!isAllowedToPerformAction())
            {
                return;
            }

            GameMaster.GM.getTutorialManager().Go_To_Previous_Subject_with_step_index_0();
        }

        private bool isAllowedToPerformAction()
        {
            // A null tutorial manager blocks all five actions; otherwise every action is allowed.
            if (GameMaster.GM.getTutorialManager() == null)
            {
                return false;
            }
            return true;
        }
    }
}
