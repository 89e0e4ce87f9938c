/*
 * At Start, a dynamic asteroid body switches to auto mass and takes its collider density from the
 * current game settings, so its mass follows collider area; kinematic and static bodies are left
 * unchanged.
 */
using UnityEngine;

public class Terrain_Asteroid : MonoBehaviour
{
    private Rigidbody2D terrain_rigidbody;
    private Collider2D terrain_collider2D;

    // Start is called before the first frame update
    void Start()
    {
        terrain_collider2D = transform.GetComponent<Collider2D>();
        terrain_rigidbody = transform.GetComponent<Rigidbody2D>();

        if (terrain_rigidbody.bodyType == RigidbodyType2D.Dynamic)
        {
            terrain_rigidbody.useAutoMass = true;
            terrain_collider2D.density = GameSettingsManager.getCurrentGameSettings().asteroidDensity;
        }
    }
}
