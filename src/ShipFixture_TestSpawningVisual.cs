/*
 * Plays a one-shot dissolve-in on a copy of a ship fixture's sprite. Awake gives the
 * DissolveEffectController its own material instance with noise and outline values, then starts
 * fully dissolved. activate_and_play_effect copies the parent's sprite and hides the parent
 * renderer. It then runs a coroutine that reverse-dissolves for dissolveEffect_dissolveTime_fadeIn
 * seconds, shows the parent again, dissolves the copy and deactivates this object. Update advances
 * the controller each frame while the object is active.
 */
using DG.Tweening;
using Mirror;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShipFixture_TestSpawningVisual : MonoBehaviour
{

    [SerializeField]
    private DissolveEffectController dissolveEffectController;

    [SerializeField]
    private SpriteRenderer sr_fixture;
    [SerializeField]
    private SpriteRenderer sr_fixture_parent;

    [SerializeField]
    private float dissolve_noise_amount = 100;
    [SerializeField]
    private float outline_thickness = 0.05f;

    [SerializeField]
    private float dissolveEffect_dissolveTime_fadeIn = 1;
    [SerializeField]
    private float dissolveEffect_bloom_intensity_fadeIn = 4;

    [SerializeField]
    private Material material_DissolveShader_readOnly;
    private Material material_DissolveShader;

    [SerializeField]
    private Color color_dissolveEffect;

    void Awake()
    {
        // A per-instance copy, so the shader values set below do not change the shared asset.
        material_DissolveShader = new Material(material_DissolveShader_readOnly);
        dissolveEffectController.init(material_DissolveShader);
        sr_fixture.material = material_DissolveShader;

        dissolveEffectController.material.SetFloat("_NoiseAmount", dissolve_noise_amount);
        dissolveEffectController.material.SetFloat("_OutlineThickness", outline_thickness);

        

        dissolveEffectController.setInstantlyDissolved();

        // This replaces any colour set in the inspector.
        color_dissolveEffect = StaticColorVariables.color_shieldDissolveEffect_friendly;
    }


    public void activate_and_play_effect()
    {
        // First ensure that object is active:
        gameObject.SetActive(true);

        // Set sprite first before deactivating:
        sr_fixture.sprite = sr_fixture_parent.sprite;

        // Deactivate sr_fixture_parent:
        sr_fixture_parent.enabled = false;

        // Start coroutine to run DissolveEffect:
        StartCoroutine(Coroutine_Fade_in_and_deactivate()); // Then deactivate the visual
    }
    public void deactivate_on_effect_finish()
    {
        // Re-enable sr_fixture_parent
        sr_fixture_parent.enabled = true;
        // Resetting here means the next activation again starts from fully dissolved.
        dissolveEffectController.setInstantlyDissolved(); // Ensure object is fully faded out
        // Deactivate this object:
        gameObject.SetActive(false);
    }


    private IEnumerator Coroutine_Fade_in_and_deactivate()
    {
        reverseDissolve_fadeIn();
        // The wait matches the fade-in length passed to the controller. WaitForSeconds uses scaled
        // time, so a pause (timeScale 0) holds the effect on screen.
        yield return new WaitForSeconds(dissolveEffect_dissolveTime_fadeIn);
        deactivate_on_effect_finish();
    }



    void Update()
    {
        // Update stops while the object is inactive, so the controller only advances during the
        // effect.
        dissolveEffectController.update();
    }

    public void reverseDissolve_fadeIn()
    {
        dissolveEffectController.reverseDissolve_fadeIn(dissolveEffect_dissolveTime_fadeIn, color_dissolveEffect, dissolveEffect_bloom_intensity_fadeIn);
    }

}
