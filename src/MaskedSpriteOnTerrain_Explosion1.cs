/*
 * A single-sprite terrain mark for an explosion. init starts a timer; when it ends, the mark
 * leaves the manager's static list, fades its alpha to zero over time_fadeTime and then destroys
 * itself. The sprite is drawn one sorting order below the value it is given and scaled to a
 * quarter of the requested size.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;



public class MaskedSpriteOnTerrain_Explosion1 : MonoBehaviour, IMaskedSpriteOnTerrain
{

    [SerializeField]
    private Transform t_spriteParent;

    [SerializeField]
    private SpriteRenderer spriteRenderer1;
    private float sr_startingAlpha1;


    private Terrain_MaskedSpriteManager terrain_MaskedSpriteManager;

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
        // The guard keeps a repeated call from starting a second tween or capturing a half-faded
        // alpha.
        if (isFadingOut) return;
        isFadingOut = true;
        // The base alpha is captured once; for example, 0.6 at f = 0.25 gives 0.15.
        sr_startingAlpha1 = spriteRenderer1.color.a;
        Terrain_MaskedSpriteManager.STATIC_Remove_MaskedSpriteOnTerrain_from_list(this);
        DOVirtual.Float(from: 1, to: 0, duration: time_fadeTime, setFadeOutMultiplier)
                 .OnComplete(destroySelf);
    }

    private void setFadeOutMultiplier(float f)
    {
        spriteRenderer1.color = new Color(spriteRenderer1.color.r, spriteRenderer1.color.g, spriteRenderer1.color.b, sr_startingAlpha1 * f);
    }

    public void destroySelf()
    {
        Terrain_MaskedSpriteManager.STATIC_Remove_MaskedSpriteOnTerrain_from_list(this);
        // Unity destroys the GameObject at the end of the current frame, not at once.
        Destroy(gameObject);
    }


    public void setSortingOrder(int sortingOrder)
    {
        _sortingOrder = sortingOrder;
        // The sprite sits one order below the value passed in; an order of 5 draws it at 4.
        spriteRenderer1.sortingOrder = _sortingOrder - 1;
    }


    public void setSortingLayerID(int sortingLayerID)
    {
        _sortingLayerID = sortingLayerID;
        spriteRenderer1.sortingLayerID = _sortingLayerID;
    }


    public void setSize(float size)
    {

        // A size of 2 gives a local scale of (0.5, 0.5, 0), since the Vector2 becomes a Vector3
        // with z set to 0.
        t_spriteParent.transform.localScale = (Vector2.one * size) * 0.25f;
    }
}
