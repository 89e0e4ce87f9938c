/*
 * Shows one on-screen message that removes itself after a given time and slides into place with a
 * bouncing tween. The lifetime is counted in unscaled real time. On removal, the message finishes
 * its tween, reports to its manager, then destroys its own GameObject. setScreenMessagesUIManager
 * must be called before destroyMessage runs, because destroyMessage calls the manager without a
 * null check.
 */
using DG.Tweening;
using I2.Loc;
using System.Collections;
using TMPro;
using UnityEngine;

public class ScreenMessage_prefab : MonoBehaviour
{
    [SerializeField] private RectTransform rt_this;

    [SerializeField] private TMP_Text tmp_messageText;

    [SerializeField] private LocalizationParamsManager localizationParamsManager;

    ScreenMessagesUIManager screenMessagesUIManager;

    public void initMessage(float messageDuration)
    {
        StartCoroutine(coroutine_deleteMessage_after_duration(messageDuration));
    }

    IEnumerator coroutine_deleteMessage_after_duration(float messageDuration)
    {
        yield return new WaitForSecondsRealtime(messageDuration); //realtime to make it work in the pause menu

        destroyMessage();
    }

    public void setStartPosition(Vector2 position)
    {
        rt_this.localPosition = position;
    }

    public void setBounceToPosition(Vector2 position, float duration)
    {
        rt_this.DOLocalMove(new Vector3(position.x, position.y, 0), duration).SetEase(Ease.OutBounce);
    }

    public void setScreenMessagesUIManager(ScreenMessagesUIManager screenMessagesUIManager)
    {
        this.screenMessagesUIManager = screenMessagesUIManager;
    }

    public void destroyMessage()
    {
        // Jumps any running move tween targeting rt_this to its end, so no tween is left animating
        // a transform that is about to be destroyed.
        DOTween.Complete(rt_this);

        // The manager drops this message from its list and moves the rest into their new slots
        // before this object is destroyed.
        screenMessagesUIManager.messageDestroyed(this);

        Destroy(this.gameObject);
    }

    public LocalizationParamsManager getLocalizationParamsManager()
    {
        return localizationParamsManager;
    }

    public TMP_Text getTMP_Text()
    {
        return tmp_messageText;
    }
}
