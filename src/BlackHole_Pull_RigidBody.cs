using UnityEngine;

/// <summary>
/// Sits on a ship body; each server physics step every active black hole pulls the body's
/// rigidbody.
/// </summary>
public class BlackHole_Pull_RigidBody : MonoBehaviour
{
    [SerializeField] private Rigidbody2D rigidBody;

    public void update_check_if_being_pulled_by_BlackHoles()
    {
        for (int i = 0; i < ProjectileManager.list_active_BlackHoles.Count; i++)
        {
            if (ProjectileManager.list_active_BlackHoles[i] != null)
            {
                ProjectileManager.list_active_BlackHoles[i].pull_RigidBody2D(rigidBody);
            }
        }
    }
}
