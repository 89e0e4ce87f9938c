/*
 * Renders a ship's shield-generator bubble from six sprite layers and fades it in and out with a
 * dissolve effect. Awake gives all six renderers one per-instance copy of the dissolve material
 * and hands it to a DissolveEffectController, which Update ticks every frame.
 * setAlphaAndColorSettings supplies the team colors and base alphas. updateColors then raises
 * those alphas each frame by a flashing pulse, a decaying hit boost and a low-health boost. The
 * shield component drives this class by reporting damage, toggling visibility and asking for
 * shield sounds.
 */
using UnityEngine;

public class ShieldGeneratorShield_ShieldVisual : MonoBehaviour
{

    [SerializeField] private ShipFixture_ShieldGenerator_Shield shieldGeneratorShield;

    //Circle with glow stuff
    [SerializeField] public SpriteRenderer spriteRenderer_circleWithGlow;
    private float dissolveEffect_dissolveTime_fadeIn =  1f;
    private float dissolveEffect_dissolveTime_fadeOut = 1f;
    private float dissolveEffect_bloom_intensity_fadeIn = 4f;
    private float dissolveEffect_bloom_intensity_fadeOut =  5f;
    /// <summary>
    /// These two values reach the material only in Awake, so changing these public fields later has
    /// no effect on that instance.
    /// </summary>
    public float dissolve_noise_amount = 100f;
    public float outline_thickness = .05f;
    /// <summary>
    /// Base alphas are 0..255 byte values divided by 255; 20/255 is about 0.078.
    /// </summary>
    private float rendering_circleWithGlow_alpha = 20f/255f;
    private float rendering_shieldOutline_alpha = 40f/255f;
    private float rendering_hexagonPattern_main_alpha = 10f/255f; //10
    private float rendering_damageCracks_maxAlpha = 80f/255f; //80


    /// <summary>
    /// Hit boost in the range 0..1. addTo_justDamaged_alphaOffsetMultiplier raises it and
    /// updateRenderingAlphaOffsets eases it back to 0. At 1 it adds 120/255 alpha to every layer.
    /// </summary>
    private float rendering_justDamaged_alphaOffsetMultiplier = 0;
    private float rendering_justDamaged_alphaOffsetMultiplier_decayTime = 5f;
    private float rendering_justDamaged_maxAlphaOffset = 120;
    private float rendering_shieldHealthPercentage_alphaOffsetMultiplier = 0;
    private float rendering_shieldHealthPercentage_maxAlphaOffset = 40;

    private float lerpShieldDamageCracksAlphaSpeed = 1;

    /// <summary>
    /// Smoothed 0..100 health that the cracks and the low-health boost read. It starts at 0, so a
    /// new shield eases up from full cracks.
    /// </summary>
    private float lerpedShieldHealthPercentage;



    //alpha flashing offset
    private float color_alphaFlashingOffset_max = 10f/255f;
    /// <summary>
    /// Together with color_alphaFlashingOffset_max, time multiplied by 0.02 ping-pongs over
    /// 0..10/255 (about 0.039), so each rise or fall lasts about 2 s.
    /// </summary>
    private float flashingSpeed = .02f;
    private float color_alphaFlashingOffset;


    //these are the normal colors in code, not in the shader graph, shader graph is set here as normal, but this script sets it later.
    private Color color_circleWithGlow;
    private Color color_hexagonPattern_main;
    private Color color_damageCracks;
    private Color color_damageCracks1;
    private Color color_damageCracks2;
    private Color color_damageCracks3;
    private Color color_shieldOutline;
    private Color color_shieldDissolveEffect;

    private float rendering_circleWithGlow_alpha_current;
    private float rendering_shieldOutline_alpha_current;
    private float rendering_hexagonPattern_main_alpha_current;

    private float rendering_alphaOffset;
    
    
    [SerializeField] public SpriteRenderer spriteRenderer_hexagon_main;

    [SerializeField] public SpriteRenderer spriteRenderer_damageCracks1;
    [SerializeField] public SpriteRenderer spriteRenderer_damageCracks2;

    [SerializeField] public SpriteRenderer spriteRenderer_damageCracks3;
    [SerializeField] public SpriteRenderer spriteRenderer_shieldOutline;


    [SerializeField]
    private DissolveEffectController dissolveEffectController;

    /// <summary>
    /// Template material. Awake clones it, so dissolving this shield leaves other objects using the
    /// asset unchanged. All six renderers share the clone, so one dissolve amount fades the whole
    /// bubble together.
    /// </summary>
    public Material material_DissolveShader_readOnly;
    public Material material_DissolveShader;
    
    [SerializeField]
    private ShieldGeneratorShield_Visual_DamageEffectFromPosition_Manager shieldGeneratorShield_Visual_DamageEffectFromPosition;



    /// <summary>
    /// Half of max health. With max_health 100, a -50 hit raises the hit boost by 50/50 = 1, and a
    /// -10 hit raises it by 0.2.
    /// </summary>
    private float rendering_justDamaged_maxAlphaDamage;


    private bool isShieldGeneratorDestroyed = false;


    [SerializeField]
    private AudioSourceScript audioSourceScript_shieldGenerators;


    public bool isFriendlyTeam = false;
    /// <summary>
    /// setInstantlyDissolved runs last, after the noise and outline values are set, so the bubble
    /// starts in its dissolved state.
    /// </summary>
    void Awake()
    {
        material_DissolveShader = new Material(material_DissolveShader_readOnly);
        dissolveEffectController.init(material_DissolveShader);

        spriteRenderer_circleWithGlow.material = material_DissolveShader;
        spriteRenderer_hexagon_main.material = material_DissolveShader;
        spriteRenderer_damageCracks1.material = material_DissolveShader;
        spriteRenderer_damageCracks2.material = material_DissolveShader;
        spriteRenderer_damageCracks3.material = material_DissolveShader;
        spriteRenderer_shieldOutline.material = material_DissolveShader;

        dissolveEffectController.material.SetFloat("_NoiseAmount", dissolve_noise_amount);
        dissolveEffectController.material.SetFloat("_OutlineThickness", outline_thickness);
        dissolveEffectController.setInstantlyDissolved();
    }

    public void Set_Up_After_Receiving_ServerSettings(){
        // Multiplies rather than assigns, so each call scales the glow by the radius again; radius
        // 5 on scale 1 gives 5.
        spriteRenderer_circleWithGlow.transform.localScale *= shieldGeneratorShield.radius;
    }

    public void reverseDissolve_fadeIn()
    {
        dissolveEffectController.reverseDissolve_fadeIn(
            dissolveEffect_dissolveTime_fadeIn, 
            color_shieldDissolveEffect, 
            dissolveEffect_bloom_intensity_fadeIn);
    }

    public void startDissolve_fadeOut(float dissolveEffect_dissolveSpeed_fadeOut_multiplier)
    {
        // A fade-out started here begins at a dissolve amount of at least 0.2; smaller values are
        // raised to 0.2 first.
        if(dissolveEffectController.dissolveAmount < 0.2f){
            dissolveEffectController.dissolveAmount = 0.2f;
        }
        dissolveEffectController.startDissolve_fadeOut(
            dissolveEffect_dissolveTime_fadeOut,
            color_shieldDissolveEffect, 
            dissolveEffect_bloom_intensity_fadeOut);
    }

    public void shieldGeneratorDestroyed_dissolveAndDestroy(){
        startDissolve_fadeOut(2.0f);
    }

    public void setAlphaAndColorSettings()
    {

        // Reads max_health, so the shield's setShieldSettings has to run before this.
        rendering_justDamaged_maxAlphaDamage = shieldGeneratorShield.max_health/2f;
        

        //set alphaSettings based on variables:
        rendering_circleWithGlow_alpha_current = rendering_circleWithGlow_alpha;
        rendering_hexagonPattern_main_alpha_current = rendering_hexagonPattern_main_alpha;
        rendering_shieldOutline_alpha_current = rendering_shieldOutline_alpha;

        // Each preset color also carries its own alpha, which updateColors and
        // updateShieldCracksAlpha overwrite every frame.
        if(GameManager.isTeamNumberFriendly(shieldGeneratorShield.shieldGeneratorFixture.shipFixture.shipBody.ship.player.getTeamNumber())){
            color_circleWithGlow = StaticColorVariables.color_shieldGeneratorShield_friendly_glow_inner;
            color_hexagonPattern_main = StaticColorVariables.color_shieldGeneratorShield_friendly_hexagonGrid;
            color_damageCracks = StaticColorVariables.color_shieldGeneratorShield_friendly_cracks;
            color_shieldOutline = StaticColorVariables.color_shieldGeneratorShield_friendly_outline;
            color_shieldDissolveEffect = StaticColorVariables.color_shieldDissolveEffect_friendly;
            isFriendlyTeam = true;
        }
        else {
            color_circleWithGlow = StaticColorVariables.color_shieldGeneratorShield_enemy_glow_inner;
            color_hexagonPattern_main = StaticColorVariables.color_shieldGeneratorShield_enemy_hexagonGrid;
            color_damageCracks = StaticColorVariables.color_shieldGeneratorShield_enemy_cracks;
            color_shieldOutline = StaticColorVariables.color_shieldGeneratorShield_enemy_outline;
            color_shieldDissolveEffect = StaticColorVariables.color_shieldDissolveEffect_enemy;
            isFriendlyTeam = false;
        }

        color_damageCracks1 = color_damageCracks;
        color_damageCracks2 = color_damageCracks;
        color_damageCracks3 = color_damageCracks;

        spriteRenderer_circleWithGlow.color = color_circleWithGlow;
        spriteRenderer_hexagon_main.color = color_hexagonPattern_main;
        spriteRenderer_damageCracks1.color = color_damageCracks1;
        spriteRenderer_damageCracks2.color = color_damageCracks2;
        spriteRenderer_damageCracks3.color = color_damageCracks3;

        spriteRenderer_shieldOutline.color = color_shieldOutline;
    }

    public void Update(){
        // A drop of more than 0.1 points snaps the smoothed value down at once. A rise eases in by
        // deltaTime, which is about 1/60 of the gap per frame at 60 fps. Smoothed 80 with a real
        // value of 79.95 stays at 80.
        if (lerpedShieldHealthPercentage - .1 > shieldGeneratorShield.shieldHealthPercentage) {
            lerpedShieldHealthPercentage = shieldGeneratorShield.shieldHealthPercentage;
        } else if (lerpedShieldHealthPercentage < shieldGeneratorShield.shieldHealthPercentage) {
            lerpedShieldHealthPercentage = Mathf.Lerp(lerpedShieldHealthPercentage, shieldGeneratorShield.shieldHealthPercentage, lerpShieldDamageCracksAlphaSpeed * Time.deltaTime);
        }
        
        // updateColors reads the pulse computed here and the smoothed health above, so this order
        // matters.
        updateAlphaFlashingOffset();
        updateColors();
        dissolveEffectController.update();
    }

    public void updateColors(){

        updateRenderingAlphaOffsets();
        
        // Alpha is base plus shared boost plus pulse. A glow of 20/255 with a full hit boost of
        // 120/255 and a peak pulse of 10/255 gives 150/255.
        color_circleWithGlow.a = rendering_circleWithGlow_alpha_current  + rendering_alphaOffset + color_alphaFlashingOffset;
        
        spriteRenderer_circleWithGlow.color = color_circleWithGlow;

        color_hexagonPattern_main.a = rendering_hexagonPattern_main_alpha_current  + rendering_alphaOffset + color_alphaFlashingOffset;
        spriteRenderer_hexagon_main.color = color_hexagonPattern_main;

        color_shieldOutline.a = rendering_shieldOutline_alpha_current  + rendering_alphaOffset + color_alphaFlashingOffset;
        spriteRenderer_shieldOutline.color = color_shieldOutline;
        
        updateShieldCracksAlpha();
        
    }

    public void updateAlphaFlashingOffset(){
        // Unscaled time keeps the pulse moving while Time.timeScale is 0 or slowed.
        color_alphaFlashingOffset = Mathf.PingPong(flashingSpeed * Time.unscaledTime, color_alphaFlashingOffset_max);
    }

    public void updateShieldCracksAlpha(){

        // Each crack layer ramps linearly from 0 at its threshold (100, 66 or 33) to max alpha
        // plus boost at 0 health. At 50% the factors are 0.5, (66-50)/66 ≈ 0.24 and 0. A value of
        // exactly 100 hides all three.
        if (lerpedShieldHealthPercentage == 100) {
            color_damageCracks1.a = 0;
            color_damageCracks2.a = 0;
            color_damageCracks3.a = 0;
        } else {
            if (lerpedShieldHealthPercentage < 100) {
                color_damageCracks1.a = (rendering_damageCracks_maxAlpha + rendering_alphaOffset) *
                ((100f - lerpedShieldHealthPercentage) / 100f);
            } else {
                color_damageCracks1.a = 0;
            }

            if (lerpedShieldHealthPercentage < 66) {
                color_damageCracks2.a = (rendering_damageCracks_maxAlpha + rendering_alphaOffset) *
                ((66 - lerpedShieldHealthPercentage) / 66);
            } else {
                color_damageCracks2.a = 0;
            }

            if (lerpedShieldHealthPercentage < 33) {
                color_damageCracks3.a = (rendering_damageCracks_maxAlpha + rendering_alphaOffset) *
                ((33 - lerpedShieldHealthPercentage) / 33);
            } else {
                color_damageCracks3.a = 0;
            }
        }

        spriteRenderer_damageCracks1.color = color_damageCracks1;
        spriteRenderer_damageCracks2.color = color_damageCracks2;
        spriteRenderer_damageCracks3.color = color_damageCracks3;


    }

    public void updateRenderingAlphaOffsets(){

        // A lerp factor of 5*deltaTime keeps about 92% per frame at 60 fps. At 0.05 or below,
        // including negative values, the boost is set to 0 so the decay ends.
        if(rendering_justDamaged_alphaOffsetMultiplier > .05){
            rendering_justDamaged_alphaOffsetMultiplier = Mathf.Lerp(rendering_justDamaged_alphaOffsetMultiplier, 0,  rendering_justDamaged_alphaOffsetMultiplier_decayTime * Time.deltaTime);
        }else{
            rendering_justDamaged_alphaOffsetMultiplier = 0;
        }
       
        // Updated only strictly between 0 and 100, so at exactly 0 or 100 it keeps its last value
        // until resetAlphaOffset runs. 25% health gives 0.75, which is 30/255 alpha.
        if (lerpedShieldHealthPercentage < 100 && lerpedShieldHealthPercentage > 0) {
            rendering_shieldHealthPercentage_alphaOffsetMultiplier = 1-(lerpedShieldHealthPercentage/100);
        }

        
        // Both boosts are summed in 0..255 units and divided once. A hit boost of 0.5 at 75%
        // health gives (60 + 10)/255 ≈ 0.27.
        rendering_alphaOffset = 
        (
            rendering_justDamaged_alphaOffsetMultiplier  * rendering_justDamaged_maxAlphaOffset + 
            rendering_shieldHealthPercentage_alphaOffsetMultiplier * rendering_shieldHealthPercentage_maxAlphaOffset

        )/255f;



        
    }

    public void addTo_justDamaged_alphaOffsetMultiplier(float damage){
            // Damage arrives as a negative number, so negating it raises the boost, while positive
            // amounts lower it. Only the top is clamped, at 1.
            rendering_justDamaged_alphaOffsetMultiplier += -damage/ rendering_justDamaged_maxAlphaDamage;
            if(rendering_justDamaged_alphaOffsetMultiplier >= 1){
                rendering_justDamaged_alphaOffsetMultiplier = 1;
            }
        
    }

    


    /// <summary>
    /// Hiding also clears the position-based hit effects; showing only starts the fade-in.
    /// </summary>
    public void setEnableShieldVisuals(bool setEnable){
        if(setEnable){
            reverseDissolve_fadeIn();
        }else if (!setEnable){
            startDissolve_fadeOut(1f);
            getShieldGeneratorShield_Visual_DamageEffectFromPosition().destroyAllEffects();
        }
    }

    public void resetAlphaOffset(){
        rendering_justDamaged_alphaOffsetMultiplier = 0;
        rendering_shieldHealthPercentage_alphaOffsetMultiplier = 0;
    }


    public void playAudio_shieldGenerator_shieldUp(){
        // The three shield sounds share one AudioSourceScript: each sets a clip from the audio
        // manager, then plays it.
        audioSourceScript_shieldGenerators.setAudioClip_to_AudioSource(GameMaster.GM.getAudioManager().getAudioClipSetting_Ship_Shield_Up());
        audioSourceScript_shieldGenerators.play();
    }

    public void playAudio_shieldGenerator_shieldDown(){
        audioSourceScript_shieldGenerators.setAudioClip_to_AudioSource(GameMaster.GM.getAudioManager().getAudioClipSetting_Ship_Shield_Down());
        audioSourceScript_shieldGenerators.play();
    }

    public void playAudio_shieldGenerator_shieldRecharge(){
        audioSourceScript_shieldGenerators.setAudioClip_to_AudioSource(GameMaster.GM.getAudioManager().getAudioClipSetting_Ship_Shield_Recharge());
        audioSourceScript_shieldGenerators.play();
    }


    /// <summary>
    /// The shield uses this to spawn directional hit effects.
    /// </summary>
    public ShieldGeneratorShield_Visual_DamageEffectFromPosition_Manager getShieldGeneratorShield_Visual_DamageEffectFromPosition()
    {
        return shieldGeneratorShield_Visual_DamageEffectFromPosition;
    }


 
}
