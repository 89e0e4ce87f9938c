/*
 * Holds Inspector-assigned references to a spawn area, its ship and camera-follow transforms, roof
 * and interior sprites, and four thruster particle systems, with no behaviour of its own.
 */
using Mirror;
using UnityEngine;

public class SpawnArea_TESTING_VISUAL_STUFF : MonoBehaviour
{
    [SerializeField] private SpawnArea spawnArea;
    [SerializeField] private Transform t_SpawnShip;
    [SerializeField] private Transform t_cameraFollowThis;
    [SerializeField] private SpriteRenderer sr_spawnArea_closedRoof;
    [SerializeField] private SpriteRenderer sr_spawnArea_interior;

    [SerializeField] private ParticleSystem thrusterFlame_back_1;
    [SerializeField] private ParticleSystem thrusterFlame_back_2;
    [SerializeField] private ParticleSystem thrusterFlame_front_1;
    [SerializeField] private ParticleSystem thrusterFlame_front_2;

}
