/*
 * Runs a timed title intro from Start. One second in, the main menu canvas is deactivated. Fifteen
 * seconds later, slapDown scales the title from 10x to 1x over 0.33 s with the given ease, while
 * alpha is tweened from 0 to 1 over the same time with InCubic. An ION explosion prefab is spawned
 * when the alpha tween reaches exactly 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SCBTitleEffect : MonoBehaviour {

    // ░░░░░░░░░░░░ VARIABLES ░░░░░░░░░░░░

    [SerializeField]
    private Image img_Title = null;

    [SerializeField]
    private Transform rt_titleImage = null;

    [SerializeField]
    private GameObject prefab_ION_Explosion_Visuals = null;

    [SerializeField]
    private GameObject obj_mainMenuCanvas = null;

    // ░░░░░░░░░░░░ START ░░░░░░░░░░░░

    void Start() {

        StartCoroutine(Coroutine_StartTitleSlapDown());
    }

    IEnumerator Coroutine_StartTitleSlapDown() {


        yield return new WaitForSeconds(1.0f);
        obj_mainMenuCanvas.SetActive(false);

        yield return new WaitForSeconds(15);
        slapDown(Ease.Linear);
    }

    // ░░░░░░░░░░░░ START & ON_START ░░░░░░░░░░░░

    public void slapDown(Ease ease) {

        // The title is reset to 10x scale and alpha 0 before tweening. Repeat calls therefore
        // restart the effect from the same state.
        rt_titleImage.localScale = new Vector3(10, 10, 1f);
        img_Title.color = new Color(img_Title.color.r, img_Title.color.g, img_Title.color.b, 0);

        Vector3 endValue = new Vector3(1f, 1f, 0f);
        float duration = 0.33f * 1 ;

        float alphaFinal = 0.33f * 1;
        DOVirtual.Float(0f, 1f, alphaFinal, setTitleAlpha).SetEase(Ease.InCubic);

        rt_titleImage.DOScale(endValue, duration).SetEase(ease);
    }

    public void setTitleAlpha(float f) {

        img_Title.color = new Color(img_Title.color.r, img_Title.color.g, img_Title.color.b, f);

        // Exact float comparison, so the explosion only spawns on an update that delivers the end
        // value 1, at world position (0,10).
        if (f == 1)
        {
            GameObject vfx_ion = GameObject.Instantiate(prefab_ION_Explosion_Visuals, new Vector2(0, 10), Quaternion.identity);
        }
    }





    // ░░░░░░░░░░░░ UPDATE ░░░░░░░░░░░░

    void Update() {

    }
}
