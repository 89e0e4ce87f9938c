/*
 * Maps grappling-hook joints to the weapon that owns each one, so that when physics breaks a
 * registered joint, the owning weapon releases its hook. Joints are registered and unregistered
 * through the two public methods.
 */
using System.Collections.Generic;
using UnityEngine;

public class Projectile_GrapplingHook_OnJointBreak : MonoBehaviour
{
    Dictionary<Joint2D, Weapon_GrapplingHook> dictionary_Joint2D_Weapon_GrapplingHook;

    private void Awake()
    {
        dictionary_Joint2D_Weapon_GrapplingHook = new Dictionary<Joint2D, Weapon_GrapplingHook>();
    }


    /// <summary>
    /// Unity sends this when a Joint2D on this object breaks; a broken joint that is not in the map
    /// is only logged.
    /// </summary>
    private void OnJointBreak2D(Joint2D brokenJoint)
    {
        Debug.Log("A joint has just been broken!");
        Debug.Log("The broken joint exerted a reaction force of " + brokenJoint.reactionForce);
        Debug.Log("The broken joint exerted a reaction torque of " + brokenJoint.reactionTorque);


        if(dictionary_Joint2D_Weapon_GrapplingHook.TryGetValue(brokenJoint,
               out Weapon_GrapplingHook weapon_GrapplingHook))
        {
            Debug.Log("dictionary_Joint2D_Weapon_GrapplingHook SUCCESS");
            weapon_GrapplingHook.ReleaseGrapplingHook();
        }
    }

    public void addGrapplingHookJoint(Joint2D joint2D, Weapon_GrapplingHook weapon_GrapplingHook)
    {
        // Add throws if the same joint is already registered.
        dictionary_Joint2D_Weapon_GrapplingHook.Add(joint2D, weapon_GrapplingHook);
    }

    public void removeGrapplingHookJoint(Joint2D joint2D)
    {
        dictionary_Joint2D_Weapon_GrapplingHook.Remove(joint2D);
    }
}
