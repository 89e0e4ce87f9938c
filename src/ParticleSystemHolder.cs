/*
 * Holds a reference to the self-destruct particle system prefab, set in the inspector, and returns
 * it through a getter.
 */
using UnityEngine;

public class ParticleSystemHolder : MonoBehaviour
{
    public GameObject prefab_SelfDestructSequenceActivated_particleSystem;
    public GameManager gameManager;

    public GameObject getPrefab_SelfDestructSequenceActivated_particleSystem()
    {
        return prefab_SelfDestructSequenceActivated_particleSystem;
    }
}
