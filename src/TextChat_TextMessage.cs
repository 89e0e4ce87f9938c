/*
 * A single chat line in the UI shows a timestamp, a system notice, or a player message colored by
 * its type. After init, an owner must call update regularly. Once the show time has passed and the
 * chat box is hidden, the line fades to transparent. The show and hide methods jump straight to
 * full or zero alpha. A right-click opens player actions for the message's sender, and a scroll
 * over the line is forwarded to the chat manager.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class TextChat_TextMessage : MonoBehaviour
{
    [SerializeField]
    private TMP_Text tmp_text;
    /// <summary>
    /// Base colors saved at init; the fade multiplies only their alpha, so RGB and the original
    /// alpha survive repeated fades.
    /// </summary>
    private Color text_color;

    [SerializeField]
    private Image image_timestamp_underline;
    private Color color_timestamp_underline;

    private bool isUpdateTimeSinceCreated;
    private float timeElapsed_since_messageCreated;
    private bool isFadingOutText;
    private float multiplier_fadingAlpha;

    private Enum_TextChat_MessageType messageType;
    private ulong playerID;
    private string playerName;

    public void init(Enum_TextChat_MessageType messageType, ulong playerID, string playerName, string message)
    {
        this.messageType = messageType;
        this.playerID = playerID;
        this.playerName = playerName;

        string text;

        // Timestamp lines ignore the message argument and show the local clock, such as "14:05".
        // System_TextOnly lines get no name prefix.
        if (this.messageType == Enum_TextChat_MessageType.Chat_Timestamp)
        {
            text = System.DateTime.Now.ToString("HH:mm");
            color_timestamp_underline = StaticColorVariables.color_textMessage_timestamp_underlineImage;
            image_timestamp_underline.color = color_timestamp_underline;
        }
        else if(this.messageType == Enum_TextChat_MessageType.System_TextOnly)
        {
            text = StringSettings.TextChat_Message_StartDot + message;
        }
        else
        {
            text = StringSettings.TextChat_Message_StartDot + "[" + escapeRichText(playerName) + "] " + message;
        }

        tmp_text.text = text;

        text_color = StaticColorVariables.getTextMessageColor(messageType);
        tmp_text.color = text_color;


        multiplier_fadingAlpha = 1;
        timeElapsed_since_messageCreated = 0;


        // Starts the show timer, which update advances.
        setUpdateTimeSinceCreated(true);
    }

    /// <summary>
    /// Lowercase name, so Unity does not call this automatically; the owner must call it each
    /// frame. Unscaled time keeps fading going when Time.timeScale is 0.
    /// </summary>
    public void update()
    {
        if(isUpdateTimeSinceCreated)
        {
            timeElapsed_since_messageCreated += Time.unscaledDeltaTime;
            if(timeElapsed_since_messageCreated >= ClientSettings.time_to_show_received_textMessage_before_fading)
            {
                // While the chat box is open, the timer stays active and this check repeats every
                // frame, so fading begins only once the box is closed.
                if(!GameMaster.GM.getNetworkMaster().getTextChatManager().getIsShowChatBox())
                {
                    fadeOutText();
                    setUpdateTimeSinceCreated(false);
                }
            }
        }

        if(isFadingOutText)
        {
            // Linear fade: with a fade time of 2 s at 60 fps, each frame subtracts about 0.0083,
            // reaching 0 after 2 s. The value is then clamped at 0.
            multiplier_fadingAlpha -= Time.unscaledDeltaTime / ClientSettings.time_received_textMessage_fade_time;
            if (multiplier_fadingAlpha <= 0)
            {
                multiplier_fadingAlpha = 0;
                isFadingOutText = false;
            }

            updateAlphaColors();
        }
    }

    public void updateAlphaColors()
    {
        tmp_text.color = new Color(text_color.r, text_color.g, text_color.b, text_color.a * multiplier_fadingAlpha);

        if(messageType == Enum_TextChat_MessageType.Chat_Timestamp)
        {
            image_timestamp_underline.color = new Color(color_timestamp_underline.r, color_timestamp_underline.g, color_timestamp_underline.b, color_timestamp_underline.a * multiplier_fadingAlpha);
        }
    }

    public void fadeOutText()
    {
        isFadingOutText = true;
    }

    // Names are shown as plain text: a zero-width space after '<' keeps TMP from reading it as a tag.
    private static string escapeRichText(string text)
    {
        return string.IsNullOrEmpty(text) ? text : text.Replace("<", "<\u200B");
    }

    public void showTextInstant()
    {
        // Neither instant method changes the show timer, so a line shown again with the timer
        // already stopped will not fade on its own.
        multiplier_fadingAlpha = 1;
        isFadingOutText = false;
        updateAlphaColors();
    }
    public void hideTextInstant()
    {
        multiplier_fadingAlpha = 0;
        isFadingOutText = false;
        updateAlphaColors();
    }

    public void setUpdateTimeSinceCreated(bool isUpdateTimeSinceCreated)
    {
        this.isUpdateTimeSinceCreated = isUpdateTimeSinceCreated;
    }
    public bool getIsUpdateTimeSinceCreated()
    {
        return isUpdateTimeSinceCreated;
    }

    public void OnTextMessageClicked(BaseEventData data)
    {
        // The cast assumes this handler is wired to a pointer event.
        PointerEventData pointerEventData = (PointerEventData)data;
        if (pointerEventData.button == PointerEventData.InputButton.Right)
        {
            // Only the pairing of System type with player ID 0 is blocked; either on its own
            // still opens the actions.
            if(messageType == Enum_TextChat_MessageType.System && playerID == 0)
            {
                //can't do anything to a system message
                return;
            }

            if (!GameMaster.GM.getNetworkMaster().getTextChatManager().getIsShowChatBox())
            {
                return;
            }

            if (GameMaster.GM.getNetworkMaster().getClickPlayerActions() != null)
            {
                // Text-only system lines carry no player to act on, so they open nothing.
                if(messageType != Enum_TextChat_MessageType.System_TextOnly)
                {
                    GameMaster.GM.getNetworkMaster().getClickPlayerActions().openPlayerActions(playerID, playerName, false);
                }
            }
        }
    }
    public void OnScroll(BaseEventData data)
    {
        // Forwards the vertical wheel delta, so scrolling keeps working while the pointer is over
        // a message that takes pointer events.
        GameMaster.GM.getNetworkMaster().getTextChatManager().OnScroll_when_pointer_is_over_message(data.currentInputModule.input.mouseScrollDelta.y);
    }
}
