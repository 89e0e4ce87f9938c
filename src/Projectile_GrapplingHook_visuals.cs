/*
 * Drives the rope and hook visuals for a grappling-hook projectile. Each frame, if the projectile,
 * its firing weapon and its rope attachment point are all present, it copies the barrel exit point
 * and the hook point into fields, which the getters expose, and then asks the rope drawer to
 * update. It plays the firing sound on Start and stops it when told the hook has attached. On
 * destruction it detaches from its parent, fades the rope and head out, and destroys itself three
 * seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using pelverio;
using UnityEngine;
using static Weapon_GrapplingHook;

public class Projectile_GrapplingHook_visuals : MonoBehaviour
{
    [Header("SET THESE IN EDITOR")]
    [SerializeField] Projectile_GrapplingHook projectile_GrapplingHook;

    [SerializeField] private LineRenderer lineRenderer;
    [SerializeField] private SpriteRenderer sr_grappleHook_head;

    [SerializeField] private Draw_GrappleHook_Rope draw_GrappleHook_Rope;

    [SerializeField] private AudioSourceScript audio_projectile_fired;

    [SerializeField] private Dissolve_Effect_Controller_v2 dissolve_Effect_Controller_Grappling_Rope;
    [SerializeField] private Dissolve_Effect_Controller_v2 dissolve_Effect_Controller_Grappling_Hook_Head;


    [Header("OTHER")]
    IEnumerator coroutine_remove_and_set_inactive;


    /// <summary>
    /// Set once destruction starts and exposed through get_isProjectileDestroyed; nothing here
    /// resets it.
    /// </summary>
    bool isProjectileDestroyed = false;

    Vector3 weaponBarrel_exit_point_position;
    Vector3 grapplingHook_hook_position;



    private void Start()
    {
        audio_projectile_fired.setAudioClip_to_AudioSource(
            GameMaster.GM.getAudioManager().getAudioClipSetting_Weapon_GrapplingHook_Firing());
        audio_projectile_fired.play();
    }

    private void Update()
    {
        update_lineRenderer();
    }


    private void update_lineRenderer()
    {
        // Any missing link returns early, so the rope is not updated this frame and the stored
        // endpoints keep their last values.
        if (projectile_GrapplingHook == null)
        {
            return;
        }

        if (projectile_GrapplingHook.getProjectileBase().getShipFixture_Weapon() == null)
        {
            return;
        }

        if (projectile_GrapplingHook.get_t_rope_attachment_position() == null)
        {
            return;
        }

        update_grappling_end_points_positions();
        // Endpoints are refreshed first, so anything reading the getters during this update sees
        // this frame's positions.
        draw_GrappleHook_Rope.update();
    }



    private void update_grappling_end_points_positions()
    {
        // Only x and y are copied and z is pinned to 1 for both endpoints; for example, a barrel
        // exit at (4, 2, -5) is stored as (4, 2, 1).
        weaponBarrel_exit_point_position = new Vector3(
            projectile_GrapplingHook.getProjectileBase().getShipFixture_Weapon().weaponBarrel
                .weaponBarrelExitPosition.transform.position.x,
            projectile_GrapplingHook.getProjectileBase().getShipFixture_Weapon().weaponBarrel
                .weaponBarrelExitPosition.transform.position.y,
            1f);

        grapplingHook_hook_position =
            new Vector3(projectile_GrapplingHook.get_t_rope_attachment_position().position.x,
                projectile_GrapplingHook.get_t_rope_attachment_position().position.y,
                1f);
    }


    public void setProjectileDestroyed_finish_rendering_then_destroy()
    {
        isProjectileDestroyed = true;

        // Unparenting keeps the fading visuals from being moved or destroyed along with their
        // former parent.
        if (transform != null)
        {
            transform.parent = null;
        }

        dissolve_Effect_Controller_Grappling_Rope.Start_dissolve_fade_out();
        dissolve_Effect_Controller_Grappling_Hook_Head.Start_dissolve_fade_out();
        
        // Destroys this whole game object 3 seconds after both fades start; the coroutine handle
        // is kept in a field.
        coroutine_remove_and_set_inactive = Remove_and_set_inactive_after_time(3f);
        StartCoroutine(coroutine_remove_and_set_inactive);
    }


    public void setGrapplingHookState(Enum_GrapplingHookState grapplingHookState)
    {
        // Attaching silences the firing sound, while the Not_active branch does nothing.
        if (grapplingHookState == Enum_GrapplingHookState.Active_attached)
        {
            audio_projectile_fired.stopAudio();
        }
        else if (grapplingHookState == Enum_GrapplingHookState.Not_active)
        {
        }
    }



    private IEnumerator Remove_and_set_inactive_after_time(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        Destroy(gameObject);
    }

    public Vector3 get_WeaponBarrel_exit_point_position()
    {
        return weaponBarrel_exit_point_position;
    }

    public Vector3 get_GrapplingHook_hook_position()
    {
        return grapplingHook_hook_position;
    }

    public Projectile_GrapplingHook getProjectile_GrapplingHook()
    {
        return projectile_GrapplingHook;
    }

    public bool get_isProjectileDestroyed()
    {
        return isProjectileDestroyed;
    }
}
