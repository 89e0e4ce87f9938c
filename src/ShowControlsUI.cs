/*
 * Runs the top-left info widget: a panel with backgrounds and a text block, an info label, an FPS
 * counter and a ping readout. Update samples the frame rate every frame. FixedUpdate refreshes the
 * FPS and ping texts, when each is enabled, at most once per time_between_*_updates using
 * Time.time stamps. Showing or hiding the info block also shows or hides the FPS text, and
 * toggleInfoBlock flips between the two states.
 */
using System;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class ShowControlsUI : MonoBehaviour
{
    // All for: Widget_TopLeft_infoBlock
    [SerializeField]
    private RectTransform background_main_rectTransform;

    [SerializeField]
    private Image background_main_image;
    [SerializeField]
    private Image background_secondary_image;

    [SerializeField]
    private TMP_Text text_infoBlock;

    [SerializeField]
    private TMP_Text text_info;

    [SerializeField]
    private TMP_Text text_fps;

    [SerializeField]
    private TMP_Text text_ping_text;

    [SerializeField]
    private TMP_Text text_ping_number;


    // fps
    private float time_between_FPS_updates = 1f;
    /// <summary>
    /// This is the frame rate of the last frame. For example, an unscaled delta of 0.016 s gives
    /// 62.5, which is shown as 62 after flooring.
    /// </summary>
    private float fps;
    private bool isShowTextBlock;
    private float time_last_time_updated_FPS;
    /// <summary>
    /// Reset to 99999 after each FPS text refresh, so the next frame's value becomes the new
    /// minimum.
    /// </summary>
    private float lowest_fps_since_last_update;


    // ping
    private float time_between_ping_updates = 1f;
    private float time_last_time_updated_ping;


    // widget settings
    private bool isShowInfoBlock;
    private bool isShowPing = false;
    private bool isShowFps = false;

    private void Awake()
    {
        setShowInfoBlock(false);
        setShowFPS(false);
        // The ping texts start hidden because isShowPing starts false. setShowInfoBlock does not
        // change them.
        if (!isShowPing)
        {
            text_ping_text.enabled = false;
            text_ping_number.enabled = false;
        }
    }

    public void setShowFPS(bool isShowFps)
    {
        this.isShowFps = isShowFps;

        text_fps.enabled = isShowFps;
    }

    void Update()
    {
        // calculate frames per second
        fps = 1 / Time.unscaledDeltaTime;

        if(fps < lowest_fps_since_last_update)
        {
            lowest_fps_since_last_update = fps;
        }
    }

    /// <summary>
    /// The texts are refreshed from the fixed physics step, and the one-second gates below keep the
    /// updates infrequent whatever the step rate is.
    /// </summary>
    void FixedUpdate()
    {
        updateFPSText();
        updatePingText();
    }

    public void updateFPSText()
    {
        if (isShowFps)
        {
            // Compares scaled game time to the last refresh. Because the stamp starts at 0, the
            // first refresh happens once Time.time reaches 1 second.
            if (Time.time - time_last_time_updated_FPS >= time_between_FPS_updates)
            {
                text_fps.text = "fps: " + Mathf.Floor(fps).ToString();

                lowest_fps_since_last_update = 99999;

                time_last_time_updated_FPS = Time.time;
            }
        }

    }

    public void updatePingText()
    {
        if (isShowPing)
        {
            if (Time.time - time_last_time_updated_ping >= time_between_ping_updates)
            {
                // show ping
                Int32 ping_ceiling = (int)Math.Ceiling(Mirror.NetworkTime.rtt * 1000);

                // NetworkTime.rtt is in seconds. For example, 0.0423 becomes 42.3 ms and rounds up
                // to 43, which is both displayed and used for the color lookup.
                text_ping_number.text = ping_ceiling.ToString();


                // change ping color


                text_ping_number.color = StaticColorVariables.getPingColor(ping_ceiling);

                time_last_time_updated_ping = Time.time;
            }
        }
    }

    /// <summary>
    /// Sets both backgrounds and the text block to isShow, switches the FPS counter the same way,
    /// and records the state in both isShowInfoBlock and isShowTextBlock.
    /// </summary>
    public void setShowInfoBlock(bool isShow)
    {
        isShowInfoBlock = isShow;
        if (isShow)
        {
            background_main_image.enabled = isShow;
            background_secondary_image.enabled = isShow;
            text_infoBlock.enabled = isShow;
        }
        else if(isShow == false)
        {
            background_main_image.enabled = isShow;
            background_secondary_image.enabled = isShow;
            text_infoBlock.enabled = isShow;
        }

        setShowFPS(isShow);

        isShowTextBlock = isShow;
    }

    /// <summary>
    /// Flips the state based on isShowTextBlock, which setShowInfoBlock keeps in step.
    /// </summary>
    public void toggleInfoBlock()
    {
        if(isShowTextBlock)
        {
            setShowInfoBlock(false);
        }
        else if(isShowTextBlock == false)
        {
            setShowInfoBlock(true);
        }
        
    }

    public void setShowInfoButton(bool isShow)
    {
        // Re-applies the stored info-block state before changing the label, so the block and the
        // FPS text are reset to what isShowInfoBlock holds.
        setShowInfoBlock(isShowInfoBlock);
        text_info.enabled = isShow;
    }


    /// <summary>
    /// Hides the block, the FPS counter with it, and the info label. The ping texts are left
    /// unchanged.
    /// </summary>
    public void hideUIOnGameEnd()
    {
        setShowInfoBlock(false);
        text_info.enabled = false;
    }
}
