/*
 * Loads the attach sound into its audio source, plays it once the object starts, and exposes the
 * transform the rope connects to.
 */
using UnityEngine;

public class Projectile_GrapplingHook_Connected_to_object : MonoBehaviour
{
    [SerializeField] private Transform t_rope_attachment_position;
    [SerializeField] private AudioSourceScript audio_projectile_attaching;



    /// <summary>
    /// The clip is set in Awake so it is already in place when Start plays it.
    /// </summary>
    private void Awake()
    {
        audio_projectile_attaching.setAudioClip_to_AudioSource(
            GameMaster.GM.getAudioManager().getAudioClipSetting_Projectile_GrapplingHook_Attaching());
    }

    private void Start()
    {
        audio_projectile_attaching.play();
    }

    public Transform get_t_rope_attachment_position()
    {
        return t_rope_attachment_position;
    }
}
