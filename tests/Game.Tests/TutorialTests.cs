using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using pelverio;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The tutorial job: Tutorial_UI_Manager steps through the subjects and steps of the tutorial's subject
/// container (next, previous, choose a subject) and TutorialManager returns to the main menu.
/// </summary>
public class TutorialTests : IDisposable
{
    private readonly string previousDirectory = Directory.GetCurrentDirectory();
    private readonly string workDirectory = Directory.CreateTempSubdirectory("tutorial-").FullName;

    public TutorialTests()
    {
        Directory.SetCurrentDirectory(workDirectory);
    }

    public void Dispose()
    {
        Boot.Stop();
        Directory.SetCurrentDirectory(previousDirectory);
        Directory.Delete(workDirectory, true);
    }

    private static void SetField(object target, string fieldName, object value) =>
        target.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);

    private static T Get<T>(object target, string fieldName) =>
        (T)target.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);

    /// <summary>A subject asset as the tutorial's container lists it: its title term and its steps' text terms.</summary>
    private static SO_Tutorial_Subject Subject(string term, int numberOfSteps)
    {
        var subject = ScriptableObject.CreateInstance<SO_Tutorial_Subject>();
        SetField(subject, "text_localization_key", term);
        SetField(subject, "list_SO_Tutorial_Step", Enumerable.Range(1, numberOfSteps).Select(i =>
        {
            var step = ScriptableObject.CreateInstance<SO_Tutorial_Step>();
            SetField(step, "text_localization_key", term + "_STEP_" + i);
            return step;
        }).ToList());
        return subject;
    }

    [Fact]
    public void StepsThroughSubjectsAndSteps_AndReturnsToMainMenu()
    {
        Boot.StartAndRun();
        GameMaster.GM.getMainMenuManager().OnClick_Tutorial();
        EngineLoop.RunFrames(1);
        Assert.Equal(FinalSettings.sceneName_tutorial, SceneManager.GetActiveScene().name);

        // The subjects are assets the tutorial scene refers to; here two, of two and three steps.
        TutorialManager tutorial = Boot.Find<TutorialManager>();
        SO_Tutorial_Subject movement = Subject("TUTORIAL_MOVEMENT", 2), weapons = Subject("TUTORIAL_WEAPONS", 3);
        tutorial.Get_SO_Tutorial_SubjectContainer().Get_list_SO_Tutorial_Subject().AddRange(new[] { movement, weapons });
        EngineLoop.RunFrames(1);

        Tutorial_UI_Manager ui = tutorial.Get_Tutorial_UI_Manager();
        TMP_Text counter = Get<TMP_Text>(ui, "tmp_number_of_steps_counter");
        UI_Button_ChangeColorOnPointerEnter next = Get<UI_Button_ChangeColorOnPointerEnter>(ui, "UI_Button_ChangeColorOnPointerEnter_navigation_button_next");
        UI_Button_ChangeColorOnPointerEnter previous = Get<UI_Button_ChangeColorOnPointerEnter>(ui, "UI_Button_ChangeColorOnPointerEnter_navigation_button_previous");
        (int, int) Position() => (tutorial.Get_selected_subject_index(), tutorial.Get_selected_step_index());

        Assert.Equal((0, 0), Position());
        Assert.Equal("1/2", counter.text);
        Assert.True(previous.getIsDisableButton());
        Assert.True(movement.Get_list_SO_Tutorial_Steps()[0].Get_has_been_selected());

        ui.OnClick_NextStep(null);
        Assert.Equal((0, 1), Position());
        ui.OnClick_NextStep(null);
        Assert.Equal((1, 0), Position());
        Assert.Equal("1/3", counter.text);
        ui.OnClick_PreviousStep(null);
        Assert.Equal((0, 1), Position());
        Assert.Equal("2/2", counter.text);

        // Choosing a subject opens its first step; at the last step of the last subject "next" stops.
        UnityEngine.Object.FindObjectsOfType<Tutorial_Subject_Button>().Single(b => b.Get_SO_Tutorial_Subject() == weapons).OnPointerClick(null);
        Assert.Equal((1, 0), Position());
        ui.OnClick_NextStep(null);
        ui.OnClick_NextStep(null);
        ui.OnClick_NextStep(null);
        Assert.Equal((1, 2), Position());
        Assert.Equal("3/3", counter.text);
        Assert.True(next.getIsDisableButton());
        Assert.False(previous.getIsDisableButton());

        tutorial.OnClick_BackToMainMenu(null);
        EngineLoop.RunFrames(1);
        Assert.Equal(FinalSettings.sceneName_mainMenu, SceneManager.GetActiveScene().name);
    }
}
