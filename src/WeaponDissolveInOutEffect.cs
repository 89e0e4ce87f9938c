/*
 * Runs a dissolve fade on weapon sprites through a DissolveEffectController. Awake adds the
 * controller to this GameObject and initializes it with a private clone of the dissolve material.
 * Update ticks the controller every frame. Every public method first assigns the clone to the
 * renderers it receives. set_DissolveEffect_Material_to_SpriteRenderers also sets the effect
 * color, noise and outline, so it needs to run before the fade methods, which pass
 * color_dissolveEffect on.
 */
using UnityEngine;

public class WeaponDissolveInOutEffect : MonoBehaviour
{
    [SerializeField] private Material material_DissolveShader_original;
    private DissolveEffectController dissolveEffectController;
    private Material material_DissolveShader;

    [SerializeField] private float dissolveEffect_bloom_intensity_fadeIn = 2f;
    [SerializeField] private float dissolveEffect_bloom_intensity_fadeOut = 2f;
    [SerializeField] private float dissolve_noise_amount = 70f;
    [SerializeField] private float outline_thickness = 0.03f;
    private Color color_dissolveEffect;

    private void Awake()
    {
        dissolveEffectController = transform.gameObject.AddComponent<DissolveEffectController>();
        material_DissolveShader = new Material(material_DissolveShader_original);
        dissolveEffectController.init(material_DissolveShader);
    }
    private void Update()
    {
        dissolveEffectController.update();
    }
    public void set_DissolveEffect_Material_to_SpriteRenderers(params SpriteRenderer[] spriteRenderers)
    {
        foreach (var spriteRenderer in spriteRenderers)
        {
            spriteRenderer.material = material_DissolveShader;
        }

        //default effect until any of the 2 public functions bellow get called
        color_dissolveEffect = StaticColorVariables.color_shieldDissolveEffect_friendly;
        // Noise and outline are set only here, not by the fade methods, so they carry over to
        // every later fade.
        dissolveEffectController.material.SetFloat("_NoiseAmount", dissolve_noise_amount);
        dissolveEffectController.material.SetFloat("_OutlineThickness", outline_thickness);
    }

    public void startDissolve_fadeOut(float dissolveEffect_dissolveTime_fadeOut, params SpriteRenderer[] spriteRenderers)
    {
        foreach (var spriteRenderer in spriteRenderers)
        {
            spriteRenderer.material = material_DissolveShader;
        }
        // Raises a low start value: a dissolveAmount of 0.05 becomes 0.2, while 0.6 stays 0.6.
        if (dissolveEffectController.dissolveAmount < 0.2f) dissolveEffectController.dissolveAmount = 0.2f;
        // The requested time is stretched by 1.2, so 0.5 becomes 0.6.
        dissolveEffectController.startDissolve_fadeOut(dissolveEffect_dissolveTime_fadeOut * 1.2f, color_dissolveEffect, dissolveEffect_bloom_intensity_fadeOut);
    }
    public void reverseDissolve_fadeIn(float dissolveEffect_dissolveTime_fadeIn, params SpriteRenderer[] spriteRenderers)
    {
        foreach (var spriteRenderer in spriteRenderers)
        {
            spriteRenderer.material = material_DissolveShader;
        }
        // Unlike fade-out, fade-in always restarts from 1.1 whatever the current amount, and its
        // time is stretched by 1.5, so 0.4 becomes 0.6.
        dissolveEffectController.dissolveAmount = 1.1f;
        dissolveEffectController.reverseDissolve_fadeIn(dissolveEffect_dissolveTime_fadeIn * 1.5f, color_dissolveEffect, dissolveEffect_bloom_intensity_fadeIn);
    }
}
