/*
 * A sprite stamped on terrain that starts a timer when init hands it its manager. After
 * time_before_starting_to_fade seconds it leaves Terrain_MaskedSpriteManager's static list and
 * tweens its alpha from the captured starting value to zero over time_fadeTime. When that tween
 * completes, it destroys its GameObject. Sorting layer and order go straight to the single
 * SpriteRenderer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;


public class MaskedSpriteOnTerrain : MonoBehaviour, IMaskedSpriteOnTerrain
{
    [SerializeField]
    private SpriteRenderer spriteRenderer;
    private Terrain_MaskedSpriteManager terrain_MaskedSpriteManager;
    private float startingAlpha;

    // Before starting to fade to black:
    [SerializeField]
    private float time_before_starting_to_fade;
    

    [SerializeField]
    private float time_fadeTime;

    private int _sortingLayerID;
    private int _sortingOrder;

    private bool isFadingOut = false;

    public void init(Terrain_MaskedSpriteManager terrain_MaskedSpriteManager)
    {
        this.terrain_MaskedSpriteManager = terrain_MaskedSpriteManager;
        StartCoroutine(Coroutine_StartFadingOutAfter_x_seconds(time_before_starting_to_fade));
    }

    private IEnumerator Coroutine_StartFadingOutAfter_x_seconds(float time_before_starting_to_fade)
    {
        yield return new WaitForSeconds(time_before_starting_to_fade);
        startFadingOutAndDestroy();
    }

    public void startFadingOutAndDestroy()
    {
        // The guard stops a second call, from the timer or from elsewhere, from starting another
        // tween or capturing a partly faded alpha as the new base.
        if (isFadingOut) return;
        isFadingOut = true;
        // The alpha is captured once, so each step scales the original value: a starting alpha of
        // 0.8 at f = 0.5 gives 0.4, with no compounding.
        startingAlpha = spriteRenderer.color.a;

        // The object leaves the list as soon as the fade starts, so the manager stops tracking it
        // while it fades; destroySelf calls the removal again at the end.
        Terrain_MaskedSpriteManager.STATIC_Remove_MaskedSpriteOnTerrain_from_list(this);
        DOVirtual.Float(from: 1, to: 0, duration: time_fadeTime, setFadeOutMultiplier)
                 .OnComplete(destroySelf);
    }


    private void setFadeOutMultiplier(float f)
    {
        // Only alpha changes; RGB is read back from the current colour.
        spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, startingAlpha * f);
    }

    public void destroySelf()
    {
        Terrain_MaskedSpriteManager.STATIC_Remove_MaskedSpriteOnTerrain_from_list(this);
        Destroy(gameObject);
    }



    public void setSortingLayerID(int sortingLayerID)
    {
        _sortingLayerID = sortingLayerID;
        spriteRenderer.sortingLayerID = _sortingLayerID;
    }

    public void setSortingOrder(int sortingOrder)
    {
        _sortingOrder = sortingOrder;
        spriteRenderer.sortingOrder = _sortingOrder;
    }

    public SpriteRenderer getSpriteRenderer()
    {
        return spriteRenderer;
    }

}
