/*
 * Holds the current tutorial position as a subject index and a step index into the subject
 * container, and moves between them. Each setter stores its index before calling
 * Tutorial_UI_Manager, which reads both indices back to enable or disable its navigation buttons,
 * and a subject change always ends by selecting a step. Stepping past either end of a subject
 * rolls over into the neighbouring subject; at the first step of the first subject or the last
 * step of the last subject the move does nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;


namespace pelverio
{
    public class TutorialManager : MonoBehaviour
    {
        [Header("Tutorial subjects")]
        [SerializeField]
        private SO_Tutorial_SubjectContainer tutorial_SubjectContainer;

        [Header("Other")]
        [SerializeField]
        private Tutorial_UI_Manager tutorial_UI_Manager;
        private int
            selected_subject_index = 0,
            selected_step_index = 0
            ;




        void Awake()
        {
            GameMaster.GM.setTutorialManager(this);
            Player_Input_Manager.player_Input_Manager.Set_Update_Action_Maps_On_Scene_Change();
        }


        // Start is called before the first frame update
        void Start()
        {
            // The UI must create its subject buttons before the first selection, since selecting
            // looks the button up by index.
            tutorial_UI_Manager.init();

            GameMaster.GM.getLoadingScreenUI().setShowLoadingScreen(false);

            Set_selected_subject_index(0, 0);

            GameMaster.GM.setSteamDisplay(FinalSettings.steamDiscplayStatus_InTutorial);
        }


        public void Set_Selected_Subject(Tutorial_Subject_Button tutorial_Subject_Button)
        {
            // IndexOf returns -1 if the button's subject is not in the container, and the UI's
            // index lookup would then throw.
            Set_selected_subject_index(tutorial_SubjectContainer.Get_list_SO_Tutorial_Subject().IndexOf(tutorial_Subject_Button.Get_SO_Tutorial_Subject()), 0);
        }


        public void Set_selected_subject_index(int subject_index, int step_index)
        {
            selected_subject_index = subject_index;
            tutorial_UI_Manager.Set_selected_subject_index(subject_index);
            Set_selected_step_index(step_index);
        }

        public int Get_selected_subject_index()
        {
            return selected_subject_index;
        }


        public void Set_selected_step_index(int step_index)
        {
            selected_step_index = step_index;
            tutorial_UI_Manager.Set_Selected_Step_index(step_index);
        }

        public int Get_selected_step_index()
        {
            return selected_step_index;
        }


        /// <summary>
        /// Example: in a subject with 3 steps, index 2 equals Count - 1, so the move goes to step 0
        /// of the next subject; indexes 0 and 1 just add one.
        /// </summary>
        public void Go_To_Next_Step()
        {
            //if this is the last step
            if (Get_selected_step_index() == tutorial_SubjectContainer.Get_list_SO_Tutorial_Subject()[Get_selected_subject_index()].Get_list_SO_Tutorial_Steps().Count - 1)
            {
                Go_To_Next_Subject();
            }
            else
            {
                Set_selected_step_index(Get_selected_step_index() + 1);
            }
        }

        /// <summary>
        /// At step 0 the move goes to the previous subject's last step, for example step 3 when it
        /// has 4 steps.
        /// </summary>
        public void Go_To_Previous_Step()
        {
            //if this is the first step
            if (Get_selected_step_index() == 0)
            {
                Go_To_Previous_Subject();
            }
            else
            {
                Set_selected_step_index(Get_selected_step_index() - 1);
            }
        }


        public void Go_To_Next_Subject()
        {
            // if this is the last subject in list
            if (Get_selected_subject_index() == tutorial_SubjectContainer.Get_list_SO_Tutorial_Subject().Count - 1)
                return;

            Set_selected_subject_index(Get_selected_subject_index() + 1, 0);
        }

        public void Go_To_Previous_Subject()
        {
            // if this is the first subject in list
            if (Get_selected_subject_index() == 0)
                return;

            // The step index comes from the new subject's list, so each subject is expected to
            // have at least one step; an empty one gives -1 and the UI's step lookup throws.
            Set_selected_subject_index(Get_selected_subject_index() - 1,
                tutorial_SubjectContainer.Get_list_SO_Tutorial_Subject()[Get_selected_subject_index() - 1].Get_list_SO_Tutorial_Steps().Count - 1);
        }

        /// <summary>
        /// Unlike Go_To_Previous_Subject, this lands on the first step of the earlier subject.
        /// </summary>
        public void Go_To_Previous_Subject_with_step_index_0()
        {
            // if this is the first subject in list
            if (Get_selected_subject_index() == 0)
                return;

            Set_selected_subject_index(Get_selected_subject_index() - 1, 0);
        }


        public void OnClick_BackToMainMenu(BaseEventData data)
        {
            GameMaster.GM.getLoadingScreenUI().setLoadingInfo(LoadingScreen_LoadingInfo.LoadingInfo_MainMenu, LoadingScreen_LoadingInfo.LoadingInfo_NoText);
            SceneManager.LoadScene(FinalSettings.sceneName_mainMenu);
        }


        public Tutorial_UI_Manager Get_Tutorial_UI_Manager()
        {
            return tutorial_UI_Manager;
        }

        public SO_Tutorial_SubjectContainer Get_SO_Tutorial_SubjectContainer()
        {
            return tutorial_SubjectContainer;
        }

    }
}
