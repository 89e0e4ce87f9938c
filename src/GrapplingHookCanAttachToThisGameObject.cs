using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tracks the grappling hooks attached to this object, so they can be moved or destroyed along with
/// it.
/// </summary>
public class GrapplingHookCanAttachToThisGameObject : MonoBehaviour
{
    private List<Projectile_GrapplingHook> list_Projectile_GrapplingHook;

    private void Awake()
    {
        list_Projectile_GrapplingHook = new List<Projectile_GrapplingHook>();
    }

    public void Add_Projectile_GrapplingHook_Connected_to_object(Projectile_GrapplingHook projectile_GrapplingHook)
    {
        // Duplicates are not checked, and Remove drops only the first match; it does nothing if
        // the hook is absent.
        list_Projectile_GrapplingHook.Add(projectile_GrapplingHook);
    }

    public void Remove_Projectile_GrapplingHook_Connected_to_object(Projectile_GrapplingHook projectile_GrapplingHook)
    {
        list_Projectile_GrapplingHook.Remove(projectile_GrapplingHook);
    }


    public void SetNewParentShipBody_SERVER_ONLY(ShipBody newShipBody)
    {

        //dont reverse the order of iteration, since these objects will update list_Projectile_GrapplingHook as I delete
        for (int a = 0; a < list_Projectile_GrapplingHook.Count; a++)
        {
            list_Projectile_GrapplingHook[a].Set_attached_to_new_ShipBody_SERVER_ONLY(newShipBody);
        }

    }

    public void Destroy_all_attached_grappling_hook_objects()
    {
        //reverse order of iteration for the for loop since this is being modified in foor loop
        for (int a = list_Projectile_GrapplingHook.Count; a > 0; a--)
        {
            list_Projectile_GrapplingHook[a-1].destroyProjectile();
        }
    }

}
