using UnityEngine;

/// <summary>
/// Draws the grappling hook rope as a straight line from the weapon barrel exit to the hook head,
/// using the end points the hook visuals computed this frame.
/// </summary>
public class Draw_GrappleHook_Rope : MonoBehaviour
{
    [SerializeField] private Projectile_GrapplingHook_visuals projectile_GrapplingHook_visuals;
    [SerializeField] private LineRenderer lineRenderer;

    public void update()
    {
        lineRenderer.positionCount = 2;
        lineRenderer.SetPosition(0, projectile_GrapplingHook_visuals.get_WeaponBarrel_exit_point_position());
        lineRenderer.SetPosition(1, projectile_GrapplingHook_visuals.get_GrapplingHook_hook_position());
    }
}
