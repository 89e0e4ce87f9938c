using Mirror;
using pelverio;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Draws a beam between two points with particles at both ends, fades it toward transparent every
/// frame, and destroys itself about three seconds after init.
/// </summary>
public class Projectile_ChargedLaserBeam_Visuals : MonoBehaviour
{
    private LineRenderer lineRenderer_beam;

    private Transform beam_startPos;
    private ParticleSystem beam_startPos_particles1;
    private ParticleSystem beam_startPos_particles2;
    /// <summary>
    /// The cached main modules still write through to their particle systems, so setting startColor
    /// on them later changes the live systems.
    /// </summary>
    private ParticleSystem.MainModule beam_startPos_particles1_mainModule;
    private ParticleSystem.MainModule beam_startPos_particles2_mainModule;

    private Transform beam_endPos;
    private ParticleSystem beam_endPos_particles1;
    private ParticleSystem beam_endPos_particles2;
    private ParticleSystem.MainModule beam_endPos_particles1_mainModule;
    private ParticleSystem.MainModule beam_endPos_particles2_mainModule;

    private IEnumerator coroutine;


    private bool isUpdateColor = false;

    private Color color_beam_current;
    private Color color_startAndEnd_particles_current;

    private Color color_nothing = new Color(0f, 0f, 0f, 0f);
    //i am updating color every update frame, so the higher the duration the laster the fadeout, since less of the current color will be mixed with the target color (transparent)
    private float time_to_fade_out_color = 20f;
    private float fade_out_multiplier;
    private float time_elapsed_since_fading_started;

    private void Awake()
    {
        //Get the line renderer, then also get the starting and ending point of the beam
        lineRenderer_beam = transform.GetChild(0).GetComponent<LineRenderer>();
        // This relies on the prefab's child order: child 0 holds the line renderer, child 1 the
        // start point and child 2 the end point.
        beam_startPos = this.transform.GetChild(1);
        beam_endPos = this.transform.GetChild(2);

        //start and end pos in particle space are actually hierarchy children so it will move along with localPosition change
        beam_startPos_particles1 = beam_startPos.GetChild(0).GetComponent<ParticleSystem>();
        beam_startPos_particles2 = beam_startPos.GetChild(1).GetComponent<ParticleSystem>();
        beam_startPos_particles1_mainModule = beam_startPos_particles1.main;
        beam_startPos_particles2_mainModule = beam_startPos_particles2.main;

        beam_endPos_particles1 = beam_endPos.GetChild(0).GetComponent<ParticleSystem>();
        beam_endPos_particles2 = beam_endPos.GetChild(1).GetComponent<ParticleSystem>();
        beam_endPos_particles1_mainModule = beam_endPos_particles1.main;
        beam_endPos_particles2_mainModule = beam_endPos_particles2.main;
    }

    public void initProjectileVisuals(Vector2 beamStartPos, Vector2 beamEndPos)
    {
        lineRenderer_beam.positionCount = 2;
        lineRenderer_beam.SetPosition(0, beamStartPos);
        lineRenderer_beam.SetPosition(1, beamEndPos);

        //set the endPos.localPosition to distance between start and end pos
        beam_endPos.localPosition = new Vector2(0f, Vector2.Distance(beamStartPos, beamEndPos));

        //play all particle systems
        beam_startPos_particles1.Play();
        beam_startPos_particles2.Play();
        beam_endPos_particles1.Play();
        beam_endPos_particles2.Play();

        //detach .transform of Projectile_ChargedLaserBeam_Prefab so it will not interfere with the .localScale of Projectile_ChargedLaserBeam_Prefab
        this.transform.parent = null;

        //start a coroutine, which has an IenumeratorDelay function after waiting, it removes the gameobject from game
        setProjectileDestroyed_finish_rendering_then_destroy();

        //set the current colors
        color_beam_current = lineRenderer_beam.startColor;
        // The first start particle system supplies the color for all four systems.
        color_startAndEnd_particles_current = beam_startPos_particles1_mainModule.startColor.color;

        //start updating colors
        isUpdateColor = true;

        //its nice if it has a burst / splat effect when the beam hits terrain
        Terrain_MaskedSpriteManager.STATIC_Create_Visual_Effect_On_Nearby_Terrain(beam_endPos.position, 2.5f, MaskedSprite_VisualEffectType.BurstLaserProjectileHitEffect);

    }


    private void Update()
    {
        if (isUpdateColor)
        {
            updateColors();
        }
    }

    public void updateColors()
    {
        //this is a checklist like, we wiat until time_to_fade_out_color passes, and set it back to 0 and then start over
        time_elapsed_since_fading_started += Time.deltaTime;
        // The multiplier stays between 0 and 1. The object is destroyed after about 3 seconds,
        // well before the 20 second reset.
        if (time_elapsed_since_fading_started >= time_to_fade_out_color)
            time_elapsed_since_fading_started = 0f;

        //calculate a fading multiplier based on the new deltaTime added and the duration of the color (time_to_fade_out_color)
        fade_out_multiplier =  time_elapsed_since_fading_started / time_to_fade_out_color;

        //update colors starting value, then set it perform the fadOut using the calculated fading multiplier, then set it
        color_beam_current              = Color.Lerp(color_beam_current, color_nothing, fade_out_multiplier);
        lineRenderer_beam.startColor    = color_beam_current;
        lineRenderer_beam.endColor      = color_beam_current;

        //update colors startingValue, then set it perform the fadOut using the calculated fading multiplier, then set it
        color_startAndEnd_particles_current     = Color.Lerp(color_startAndEnd_particles_current, color_nothing, fade_out_multiplier);
        // Start color only applies to particles emitted after this point, so particles already
        // alive keep their color.
        beam_startPos_particles1_mainModule.startColor = color_startAndEnd_particles_current;
        beam_startPos_particles2_mainModule.startColor = color_startAndEnd_particles_current;
        beam_endPos_particles1_mainModule.startColor   = color_startAndEnd_particles_current;
        beam_endPos_particles2_mainModule.startColor   = color_startAndEnd_particles_current;
    }

    public void setProjectileDestroyed_finish_rendering_then_destroy()
    {
        coroutine = Remove_and_set_inactive_after_time(3f);
        StartCoroutine(coroutine);
    }
    private IEnumerator Remove_and_set_inactive_after_time(float waitTime)
    {
        //should be first lines of code
        if (GameMaster.isDevTesting && DevTestingManager.IS_DEBUG_BREAK_WHEN_CHARGED_LASER_IS_FIRED)
        {
            // Waits one frame first, so the beam has been drawn once when the editor pauses.
            yield return null;
            Debug.Break();
        }


        // In that debug case, the lifetime is one frame longer than waitTime.
        yield return new WaitForSeconds(waitTime);

        Destroy(this.gameObject);
    }

}
