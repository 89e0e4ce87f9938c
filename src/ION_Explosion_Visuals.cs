/*
 * Plays the expanding orb effect and sound for an ion explosion. init_visuals sets the target size
 * from the explosion radius, sets the starting scale and starts the sound. Update then grows the
 * scale linearly from 1.5 to 1.75 times the radius over 0.2 seconds. When the growth finishes, the
 * main orb stops emitting and the object is destroyed two seconds later, so particles already
 * emitted can play out. updateFadingOut scales the start alpha of all four particle systems from
 * stored colors by a fade progress value.
 */
using UnityEngine;
using DG.Tweening;

public class ION_Explosion_Visuals : MonoBehaviour
{
    [SerializeField]
    private ParticleSystem ps_orb_main;
    [SerializeField]
    private ParticleSystem ps_orb_glow;
    [SerializeField]
    private ParticleSystem ps_orb_flare;
    [SerializeField]
    private ParticleSystem ps_orb_sparks;

    /// <summary>
    /// These module handles and the stored colors are the inputs to updateFadingOut. The fade
    /// fields below hold its progress value.
    /// </summary>
    private ParticleSystem.MainModule ps_orb_mainModule_main;
    private ParticleSystem.MainModule ps_orb_mainModule_glow;
    private ParticleSystem.MainModule ps_orb_mainModule_flare;
    private ParticleSystem.MainModule ps_orb_mainModule_sparks;
    private Color color_ps_orb_main;
    private Color color_ps_orb_glow;
    private Color color_ps_orb_flare;
    private Color color_ps_orb_sparks;

    // Expanding
    private bool isExpandingScale;
    private bool isFadingOut;

    /// <summary>
    /// The starting size is a fixed scale and is not tied to the explosion radius.
    /// </summary>
    private float scale_startSize = 1.5f;
    private float scale_maxSize;
    private float time_it_takes_to_expand = .2f;
    private float time_elapsed_since_expandingScale_started = 0f;
    private float expandingScale_progress_multiplier;
    private float time_it_takes_to_fadeOut = 2f;
    private float time_elapsed_since_fadingOut_started = 0f;
    private float fadingOut_progress_multiplier;

    [SerializeField]
    private AudioSourceScript audioSourceScript;

    private float scale_current_particleSystem_charging_projectile;

    public void init_visuals(float explosion_radius)
    {
        // For example, a radius of 4 gives a maximum scale of 7.
        scale_maxSize = 1.75f * explosion_radius;

        // Init particleSystem_charging_projectile
        transform.localScale = new Vector3(scale_startSize, scale_startSize, 1);

        isExpandingScale = true;
        // The clip is taken from the shared audio manager on each explosion, so this effect always
        // plays the same ion explosion sound.
        audioSourceScript.setAudioClip_to_AudioSource(GameMaster.GM.getAudioManager().getAudioClipSetting_ION_Explosion1());
        audioSourceScript.play();

        // For debugging
        if (GameMaster.isDevTesting && pelverio.DevTestingManager.IS_DEBUG_BREAK_WHEN_ION_EXPLOSION_STARTS)
        {
            // Debug.Break pauses the editor on the frame the explosion starts, and only when both
            // testing flags are set.
            Debug.Break();
        }
    }

    void Update()
    {
        if (isExpandingScale)
        {
            time_elapsed_since_expandingScale_started += Time.deltaTime;
            // Clamping the elapsed time stops it from running past 0.2 on a long frame, so the
            // scale never overshoots its maximum.
            if (time_elapsed_since_expandingScale_started > time_it_takes_to_expand) time_elapsed_since_expandingScale_started = time_it_takes_to_expand;

            // For example, 0.1 seconds elapsed gives progress 0.5.
            expandingScale_progress_multiplier = time_elapsed_since_expandingScale_started / time_it_takes_to_expand;
            if (expandingScale_progress_multiplier > 1f) expandingScale_progress_multiplier = 1f;

            updateScale();

            // After the clamp this becomes true on the first frame that reaches 0.2 seconds, so
            // the stop and the delayed destroy run only once.
            if (time_elapsed_since_expandingScale_started >= time_it_takes_to_expand)
            {
                isExpandingScale = false;
                ps_orb_main.Stop(true, ParticleSystemStopBehavior.StopEmitting);
                Destroy(gameObject, 2f);
            }
        }
    }

    public void updateScale()
    {
        // Linear interpolation between the two sizes. With a radius of 4 and progress 0.5, the
        // scale is 1.5 + 0.5 × (7 − 1.5) = 4.25.
        scale_current_particleSystem_charging_projectile = scale_startSize + expandingScale_progress_multiplier * (scale_maxSize - scale_startSize);

        // A Vector2 converts to a Vector3 with z set to 0, so the z scale differs here from the 1
        // set in init_visuals.
        transform.localScale = new Vector2(scale_current_particleSystem_charging_projectile, scale_current_particleSystem_charging_projectile);
    }

    public void updateFadingOut()
    {
        // Each start alpha is the stored alpha times (1 − progress). A stored alpha of 0.8 at
        // progress 0.25 becomes 0.6.
        ps_orb_mainModule_main.startColor = new Color(color_ps_orb_main.r, color_ps_orb_main.g, color_ps_orb_main.b,
                        (color_ps_orb_main.a) * (1 - fadingOut_progress_multiplier));
        ps_orb_mainModule_glow.startColor = new Color(color_ps_orb_glow.r, color_ps_orb_glow.g, color_ps_orb_glow.b,
                        (color_ps_orb_glow.a) * (1 - fadingOut_progress_multiplier));
        ps_orb_mainModule_flare.startColor = new Color(color_ps_orb_flare.r, color_ps_orb_flare.g, color_ps_orb_flare.b,
                        (color_ps_orb_flare.a) * (1 - fadingOut_progress_multiplier));
        ps_orb_mainModule_sparks.startColor = new Color(color_ps_orb_sparks.r, color_ps_orb_sparks.g, color_ps_orb_sparks.b,
                        (color_ps_orb_sparks.a) * (1 - fadingOut_progress_multiplier));
    }
}
