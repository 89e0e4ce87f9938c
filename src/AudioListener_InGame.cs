using UnityEngine;
using Cinemachine;

/*
 * This script automatically moves the Unity's audio listener to the same position and rotation as the Cinemachine brain.
*/
public class AudioListener_InGame : MonoBehaviour
{
    [SerializeField] private CinemachineBrain cinemachineBrain;
    /// <summary>
    /// Copies the brain's pose every frame so sound follows camera cuts and blends.
    /// </summary>
    private void Update()
    {
        this.transform.position = cinemachineBrain.transform.position;
        this.transform.rotation = cinemachineBrain.transform.rotation;
    }
}
