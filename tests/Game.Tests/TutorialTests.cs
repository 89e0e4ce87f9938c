/*
 * Starts the game, opens the tutorial from the main menu and drives its UI with next, previous and
 * subject-button clicks. After each click it checks the (subject, step) position reported by
 * TutorialManager, the step counter text and which navigation buttons are disabled, then returns
 * to the main menu.
 */
using System.Linq;
using pelverio;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The tutorial job: Tutorial_UI_Manager steps through the subjects and steps of the tutorial's subject
/// container (next, previous, choose a subject) and TutorialManager returns to the main menu.
/// </summary>
public class TutorialTests : InOwnDirectory
{
    [Fact]
    public void StepsThroughSubjectsAndSteps_AndReturnsToMainMenu()
    {
        Boot.StartAndRun();
        GameMaster.GM.getMainMenuManager().OnClick_Tutorial();
        EngineLoop.RunFrames(2);
        Assert.Equal(FinalSettings.sceneName_tutorial, SceneManager.GetActiveScene().name);

        TutorialManager tutorial = Boot.Find<TutorialManager>();
        var subjects = tutorial.Get_SO_Tutorial_SubjectContainer().Get_list_SO_Tutorial_Subject();
        Tutorial_UI_Manager ui = tutorial.Get_Tutorial_UI_Manager();
        TMP_Text counter = Boot.Get<TMP_Text>(ui, "tmp_number_of_steps_counter");
        UI_Button_ChangeColorOnPointerEnter next = Boot.Get<UI_Button_ChangeColorOnPointerEnter>(ui, "UI_Button_ChangeColorOnPointerEnter_navigation_button_next");
        UI_Button_ChangeColorOnPointerEnter previous = Boot.Get<UI_Button_ChangeColorOnPointerEnter>(ui, "UI_Button_ChangeColorOnPointerEnter_navigation_button_previous");
        (int, int) Position() => (tutorial.Get_selected_subject_index(), tutorial.Get_selected_step_index());

        Assert.Equal((0, 0), Position());
        // The counter reads the current step over the subject's step count, so the first subject
        // has two steps.
        Assert.Equal("1/2", counter.text);
        Assert.True(previous.getIsDisableButton());
        Assert.True(subjects[0].Get_list_SO_Tutorial_Steps()[0].Get_has_been_selected());

        ui.OnClick_NextStep(null);
        Assert.Equal((0, 1), Position());
        Assert.Equal("2/2", counter.text);
        ui.OnClick_NextStep(null);
        // Next past subject 0's last step goes to step 0 of subject 1, and previous from there
        // goes back to (0, 1), not to (1, 0)'s neighbour within subject 1.
        Assert.Equal((1, 0), Position());
        ui.OnClick_PreviousStep(null);
        Assert.Equal((0, 1), Position());

        // Choosing a subject opens its first step; at the last step of the last subject "next" stops.
        UnityEngine.Object.FindObjectsOfType<Tutorial_Subject_Button>().Single(b => b.Get_SO_Tutorial_Subject() == subjects[^1]).OnPointerClick(null);
        Assert.Equal((subjects.Count - 1, 0), Position());
        // Two clicks of next from step 0 stop at step 1, so the last subject has two steps and
        // next does nothing past the last one. The disabled next button shows the same end.
        ui.OnClick_NextStep(null);
        ui.OnClick_NextStep(null);
        Assert.Equal((subjects.Count - 1, 1), Position());
        Assert.True(next.getIsDisableButton());
        Assert.False(previous.getIsDisableButton());

        tutorial.OnClick_BackToMainMenu(null);
        // One frame is enough for the main menu scene to become the active scene.
        EngineLoop.RunFrames(1);
        Assert.Equal(FinalSettings.sceneName_mainMenu, SceneManager.GetActiveScene().name);
    }
}
