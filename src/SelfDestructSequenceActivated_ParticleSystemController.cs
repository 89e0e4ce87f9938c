/*
 * Component whose Start and Update are empty, so it does nothing.
 */
using UnityEngine;


public class SelfDestructSequenceActivated_ParticleSystemController : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
