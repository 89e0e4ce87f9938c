/*
 * Configures and plays a particle burst that matches one ship block: the material depends on
 * whether the block is armored, the start size is scaled by the block's size multiplier, and the
 * emission shape uses the fixture's sprite. The setup method must run after shipFixture is
 * assigned, because it reads everything from that fixture. playParticleEffect detaches the effect,
 * places it at the given pose and plays it. A coroutine then reattaches it to the fixture one
 * second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShipBlockBreakingEffect : MonoBehaviour
{
    [SerializeField]
    private ShipFixture shipFixture;
    [SerializeField]
    private ParticleSystem particleSystem_shipBlockBreaking;
    [SerializeField]
    private ParticleSystemRenderer particleSystemRenderer;

    /// <summary>
    /// Copy of the fixture's blockInt, taken at setup.
    /// </summary>
    private int shipBlockInt;
    public Material blockBreakingMaterial;
    public Material blockBreakingMaterial_armored;


    public void Set_Up_After_Being_Enabled_And_Variables_Has_Been_Set()
    {
        shipBlockInt = shipFixture.blockInt;

        // Renderer material
        if (BlockSettings.isBlockArmored(shipFixture.blockInt / 10))
            particleSystemRenderer.material = blockBreakingMaterial_armored;
        else
            particleSystemRenderer.material = blockBreakingMaterial;

        // Size
        ParticleSystem.MainModule mainModule = particleSystem_shipBlockBreaking.main;
        // This scales the current constant rather than a stored base, so a second call compounds
        // it: 0.5 times a multiplier of 2 gives 1.0, and calling again gives 2.0.
        mainModule.startSize = mainModule.startSize.constant * BlockSettings.getBlockSizeMultiplier(shipFixture.blockInt / 10); ;

        // Set sprite
        ParticleSystem.ShapeModule shapeModule = particleSystem_shipBlockBreaking.shape;
        // The fixture must carry a SpriteRenderer, or GetComponent returns null and reading
        // .sprite throws.
        shapeModule.sprite = shipFixture.transform.GetComponent<SpriteRenderer>().sprite;
    }


    public void playParticleEffect(Vector2 position, Quaternion rotation)
    {
        // Detaching first means the position and rotation set next are world values and are not
        // moved with the ship.
        transform.parent = null;
        transform.position = position;
        transform.rotation = rotation;
        particleSystem_shipBlockBreaking.Play();

        // Set parent after 1 second so the particle effect remains in place relative to the world instead of being moved with the ship.
        StartCoroutine(coroutine_set_parent_after_1_second());
    }


    IEnumerator coroutine_set_parent_after_1_second()
    {
        yield return new WaitForSeconds(1.0f);

        transform.parent = shipFixture.transform;
        // Resets to the fixture's origin so the next burst starts from the fixture once it is
        // reparented.
        transform.localPosition = Vector2.zero;
    }
}
