/*
 * Runs a credits panel. Open and close go to an OpenClose_TransformAndFadeUI. Each link button
 * opens an external page, then locks itself for three seconds through one shared coroutine. Each
 * link handler checks its button's disabled flag first, so clicks during the lockout are ignored.
 */
using AeLa.EasyFeedback;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

public class CreditsUI : MonoBehaviour
{
    /// <summary>
    /// Panel that the open and close handlers animate.
    /// </summary>
    [SerializeField] OpenClose_TransformAndFadeUI credits_OpenClose_TransformAndFadeUI = null;
    /// <summary>
    /// Each link button also holds the lock flag for its own handler, so locking one link leaves
    /// the others clickable.
    /// </summary>
    [SerializeField] UI_Button_ChangeColorOnPointerEnter button_CreditsLink_RJB_devianart = null;
    [SerializeField] UI_Button_ChangeColorOnPointerEnter button_CreditsLink_RJB_facebook = null;
    [SerializeField] UI_Button_ChangeColorOnPointerEnter button_CreditsLink_WenboArt_fiverr = null;
    [SerializeField] UI_Button_ChangeColorOnPointerEnter button_CreditsLink_jalvonor_twitter = null;


    /// <summary>
    /// The event data is not used; this signature lets an EventTrigger call the method.
    /// </summary>
    public void OnClick_OpenCredits(BaseEventData data)
    {
        credits_OpenClose_TransformAndFadeUI.open();
    }

    public void OnClick_CloseCredits(BaseEventData data)
    {
        credits_OpenClose_TransformAndFadeUI.close();
    }


    public void OnClick_CreditsLink_RJB_devianart(BaseEventData data)
    {
        // button is animating so don't allow a second input.
        if (button_CreditsLink_RJB_devianart.getIsDisableButton()) return;

        Application.OpenURL("https://www.deviantart.com/example-artist");

        // The 3f is the lockout length in seconds for this button.
        StartCoroutine(Coroutine_DisableButton_And_EnableButtonAfterSeconds(button_CreditsLink_RJB_devianart, 3f));
    }


    public void OnClick_CreditsLink_RJB_facebook(BaseEventData data)
    {
        // button is animating so don't allow a second input.
        if (button_CreditsLink_RJB_facebook.getIsDisableButton()) return;

        Application.OpenURL("https://www.facebook.com/ExampleArtistPage");

        StartCoroutine(Coroutine_DisableButton_And_EnableButtonAfterSeconds(button_CreditsLink_RJB_facebook, 3f));
    }

    public void OnClick_CreditsLink_WenboArt_fiverr(BaseEventData data)
    {
        // button is animating so don't allow a second input.
        if (button_CreditsLink_WenboArt_fiverr.getIsDisableButton()) return;

        Application.OpenURL("https://www.fiverr.com/example_illustrator");

        StartCoroutine(Coroutine_DisableButton_And_EnableButtonAfterSeconds(button_CreditsLink_WenboArt_fiverr, 3f));
    }

    /// <summary>
    /// Follows the same check, open and lock order as the other link handlers.
    /// </summary>
    public void OnClick_CreditsLink_jalvonor_twittter(BaseEventData data)
    {
        // button is animating so don't allow a second input.
        if (button_CreditsLink_jalvonor_twitter.getIsDisableButton()) return;

        Application.OpenURL("https://twitter.com/example_contributor");

        StartCoroutine(Coroutine_DisableButton_And_EnableButtonAfterSeconds(button_CreditsLink_jalvonor_twitter, 3f));
    }

    /// <summary>
    /// Sets the flag, waits, then clears it. WaitForSeconds uses scaled time, so when
    /// Time.timeScale is 0 the button stays locked until time runs again.
    /// </summary>
    IEnumerator Coroutine_DisableButton_And_EnableButtonAfterSeconds(UI_Button_ChangeColorOnPointerEnter button, float seconds)
    {
        button.setDisableButton(true);

        yield return new WaitForSeconds(seconds);

        button.setDisableButton(false);
    }
}
