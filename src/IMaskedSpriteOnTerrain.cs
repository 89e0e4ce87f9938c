/*
 * Sets out the members a terrain-masked sprite exposes, each with a default body, so an
 * implementing class declares only the ones it needs. The default coroutine waits the given
 * seconds and then calls startFadingOutAndDestroy, which runs the implementing class's public
 * version when it has one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public interface IMaskedSpriteOnTerrain
{

    public void init(Terrain_MaskedSpriteManager terrain_MaskedSpriteManager) { }
    public void setSize(float radius) { }
    public IEnumerator Coroutine_StartFadingOutAfter_x_seconds(float time_before_starting_to_fade)
    {
        yield return new WaitForSeconds(time_before_starting_to_fade);
        startFadingOutAndDestroy();
    }
    public void startFadingOutAndDestroy() { }
    public void setFadeOutMultiplier(float f) { }
    public void destroySelf() { }

    public void setSortingLayerID(int sortingLayerID) { }
    public void setSortingOrder(int sortingOrder) { }
}
