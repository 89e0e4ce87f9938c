/*
 * Holds the playback settings for one audio clip: the clip, an integer audio type, volume,
 * distance and pitch ranges as Vector2 pairs, and a flag for stopping at game end.
 */
using UnityEngine;

public class AudioClipSetting{

    public AudioClip audioClip;
    public int audio_type;
    public Vector2 v2_volume_range;
    public Vector2 v2_distance_range;
    public Vector2 v2_pitch_range;
    public bool isStopPlayingOnGameEnd;
    public AudioClipSetting(AudioClip audioClip, int audio_type, Vector2 v2_volume_range, Vector2 v2_distance_range, Vector2 v2_pitch_range, bool isStopPlayingOnGameEnd){
        this.audioClip = audioClip;
        this.audio_type = audio_type;
        this.v2_volume_range = v2_volume_range;
        this.v2_distance_range = v2_distance_range;
        this.v2_pitch_range = v2_pitch_range;
        this.isStopPlayingOnGameEnd = isStopPlayingOnGameEnd;
    }
}
