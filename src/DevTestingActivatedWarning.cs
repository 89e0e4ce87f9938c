/*
 * Shows a pulsing warning sprite only while GameMaster.isDevTesting is true; otherwise the object
 * destroys itself in Awake. When it stays, Start runs an endless scale tween and a coroutine that
 * switches the sprite between white and red every changeColorDuration seconds.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DevTestingActivatedWarning : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer sr_warningSign;

    private float changeColorDuration = 0.5f;

    void Awake()
    {
        if (GameMaster.isDevTesting == false)
        {
            Destroy(gameObject);
        }
        else
        {
            sr_warningSign.enabled = true;
        }

    }

    IEnumerator Start()
    {
        // A loop count of -1 with Yoyo scales the sprite up to 25 and back again forever.
        sr_warningSign.transform.DOScale(25, 1).SetEase(Ease.InOutSine)
            .SetLoops(-1, LoopType.Yoyo);

        while (true)
        {
            sr_warningSign.DOColor(Color.white, changeColorDuration).SetEase(Ease.InOutSine);
            // The wait equals the tween length, so each colour change ends as the next one starts.
            yield return new WaitForSeconds(changeColorDuration);

            sr_warningSign.DOColor(Color.red, changeColorDuration).SetEase(Ease.InOutSine);
            yield return new WaitForSeconds(changeColorDuration);
        }
    }
}
