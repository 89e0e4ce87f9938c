/*
 * On Start, moves valueToChange from its current value to 1 over 3 seconds. It calls the empty
 * hook methods when the lerp starts, after each frame's change, and at the end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Templates_LerpMethods : MonoBehaviour
{
    private float valueToChange;

    public void Start()
    {
        StartCoroutine(coroutine_LerpFunction(1, 3));
    }

    IEnumerator coroutine_LerpFunction(float endValue, float duration)
    {
        float time = 0;
        float startValue = valueToChange;
        doSomethingWhenLerpStarts();

        while (time < duration)
        {
            float t = time / duration;
            valueToChange = Mathf.Lerp(startValue, endValue, t);
            // Unscaled time keeps the lerp going even when Time.timeScale is 0.
            time += Time.unscaledDeltaTime;
            doSomethingWhenLerpValueChanges();
            yield return null;
        }
        
        // The last t inside the loop stays below 1, so the end value is set exactly here.
        valueToChange = endValue;
        doSomethingWhenLerpValueChanges();
        doSomethingWhenLerpEnds();
    }

    public void doSomethingWhenLerpStarts()
    {

    }

    public void doSomethingWhenLerpValueChanges()
    {

    }

    public void doSomethingWhenLerpEnds()
    {

    }
}
