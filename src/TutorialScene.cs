/*
 * Shows a tutorial as six image slides, one visible at a time, with a title and a coloured
 * "current/total" counter. Awake takes the title text from child 1 and the slide images from
 * children 4 to 9, so the hierarchy must keep that order. Start shows the slide at slide_counter
 * and hides the loading screen. The previous and next buttons wrap around at both ends, and the
 * back button loads the main menu scene.
 */
using System.Collections.Generic;
using UnityEngine;
using Steamworks;
using Mirror;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Mirror.FizzySteam;


public class TutorialScene : MonoBehaviour
{

    /// <summary>
    /// Serialized starting slide, valid from 0 to 5. Any other value shows no image and no title
    /// until Next or Previous wraps it back into range.
    /// </summary>
    [SerializeField]
    private int slide_counter = 0;

    private TMP_Text text_slide_title;

    private Image image_slide_1;
    private Image image_slide_2;
    private Image image_slide_3;
    private Image image_slide_4;
    private Image image_slide_5;
    private Image image_slide_6;

    private List<Image> list_slide_images;

    private void Awake()
    {
        text_slide_title = transform.GetChild(1).GetComponent<TMP_Text>();

        image_slide_1 = transform.GetChild(4).GetComponent<Image>();
        image_slide_2 = transform.GetChild(5).GetComponent<Image>();
        image_slide_3 = transform.GetChild(6).GetComponent<Image>();
        image_slide_4 = transform.GetChild(7).GetComponent<Image>();
        image_slide_5 = transform.GetChild(8).GetComponent<Image>();
        image_slide_6 = transform.GetChild(9).GetComponent<Image>();

        list_slide_images = new List<Image>();

        list_slide_images.Add(image_slide_1);
        list_slide_images.Add(image_slide_2);
        list_slide_images.Add(image_slide_3);
        list_slide_images.Add(image_slide_4);
        list_slide_images.Add(image_slide_5);
        list_slide_images.Add(image_slide_6);
    }

    void Start()
    {
        setShowSlideNumber();

        GameMaster.GM.getLoadingScreenUI().setShowLoadingScreen(false);
    }

    public void setShowSlideNumber()
    {
        // Turns on only the image at slide_counter and turns off the rest.
        for(int a = 0; a < list_slide_images.Count; a++)
        {
            if(a == slide_counter)
            {
                list_slide_images[a].enabled = true;
            }
            else
            {
                list_slide_images[a].enabled = false;
            }
        }

        //Set Slide Title
        if (slide_counter == 0) text_slide_title.text = "Ship" + getString_slideProgress();
        if (slide_counter == 1) text_slide_title.text = "Weapons" + getString_slideProgress();
        if (slide_counter == 2) text_slide_title.text = "Ship Selector" + getString_slideProgress();
        if (slide_counter == 3) text_slide_title.text = "World HUD" + getString_slideProgress();
        if (slide_counter == 4) text_slide_title.text = "Screen HUD" + getString_slideProgress();
        if (slide_counter == 5) text_slide_title.text = "Map" + getString_slideProgress();
    }

    public string getString_slideProgress()
    {
        string _string;

        // The counter uses TextMeshPro rich-text colours. For example, on slide index 5 it reads "
        // [6/6]" with the 6 in green; on index 2 the "3" is yellow.
        if(slide_counter == list_slide_images.Count - 1)
        {
            _string = " [<color=green>" + (slide_counter + 1).ToString() + "</color><color=white>/</color><color=green>" + list_slide_images.Count.ToString() + "</color>]";
        }
        else
        {
            _string = " [<color=yellow>" + (slide_counter + 1).ToString() + "</color><color=white>/</color><color=green>" + list_slide_images.Count.ToString() + "</color>]";
        }

        return _string;
    }

    public void OnClick_PreviousPicture()
    {
        slide_counter--;

        // Going back from the first slide (0) jumps to the last (5).
        if (slide_counter < 0) slide_counter = list_slide_images.Count - 1;

        setShowSlideNumber();
    }

    public void OnClick_NextPicture()
    {
        slide_counter++;

        // Going forward from the last slide (5) jumps to the first (0).
        if (slide_counter >= list_slide_images.Count) slide_counter = 0;

        setShowSlideNumber();
    }

    public void OnClick_BackToMainMenu()
    {
        // The loading screen text is set before the scene load starts.
        GameMaster.GM.getLoadingScreenUI().setLoadingInfo(LoadingScreen_LoadingInfo.LoadingInfo_MainMenu, LoadingScreen_LoadingInfo.LoadingInfo_NoText);

        SceneManager.LoadScene(FinalSettings.sceneName_mainMenu);
    }
}
