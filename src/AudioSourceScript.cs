/*
 * Wraps one Unity AudioSource. setAudioClip_to_AudioSource copies an AudioClipSetting's clip,
 * ranges, priority and stop-on-game-end flag onto the source, and play draws a fresh random volume
 * and pitch from the stored ranges. playLooping and stopAudio instead ramp the volume in Update,
 * and a finished fade-out stops the source. Each instance registers with the AudioManager in Start
 * and unregisters in OnDestroy.
 */
using UnityEngine;

public class AudioSourceScript : MonoBehaviour {

    [SerializeField] private AudioSource _audioSource;

    [SerializeField] private int audio_type;
    [SerializeField] private Vector2 v2_volume_range;
    [SerializeField] private Vector2 v2_distance_range;
    [SerializeField] private Vector2 v2_pitch_range;


    private bool isStopPlayingOnGameEnd;



    /// <summary>
    /// At 5 per second of unscaled time, a full fade from 0 to 1 or back takes 0.2 seconds even
    /// when Time.timeScale is 0.
    /// </summary>
    private float fadeAudioSpeed = 5f;
    private bool isFadeAudioIn = false;
    private bool isFadeAudioOut = false;
    private float audioFadeMultiplier = 0f;



    private AudioRolloffMode audioRolloffMode = AudioRolloffMode.Logarithmic;
    






	private void Awake() {




           
	}

	private void Start() {

		GameMaster.GM.getAudioManager().addAudioSourceScript_to_list_All_Active_AudioSourceScripts(this);

	}

	private void OnDestroy() {

		GameMaster.GM.getAudioManager().removeAudioSourceScript_from_list_All_Active_AudioSourceScripts(this);
	}



	private void Update() {
        if (_audioSource == null) return;

        if (isFadeAudioIn) {
            audioFadeMultiplier += Time.unscaledDeltaTime * fadeAudioSpeed;

            if (audioFadeMultiplier >= 1f) {
                audioFadeMultiplier = 1f;
                isFadeAudioIn = false;
            }

            // Fades always target the lower end of the volume range, not the random volume that
            // play() picks.
            _audioSource.volume = v2_volume_range.x * audioFadeMultiplier * AudioSettings.MASTER_VOLUME;

        } else if (isFadeAudioOut) {

            audioFadeMultiplier -= Time.unscaledDeltaTime * fadeAudioSpeed;

            if (audioFadeMultiplier <= 0f) {
                audioFadeMultiplier = 0f;
                isFadeAudioOut = false;
                // Only a completed fade-out stops playback; the fade-in branch never does.
                _audioSource.Stop();
            }

            _audioSource.volume = v2_volume_range.x * audioFadeMultiplier * AudioSettings.MASTER_VOLUME;

        }


    }


    public void setAudioSourceSettings() {
        // Float Random.Range includes both ends, so an equal pair such as (0.3, 0.3) always yields
        // 0.3.
        _audioSource.volume = Random.Range(v2_volume_range.x, v2_volume_range.y) * AudioSettings.MASTER_VOLUME;
        _audioSource.pitch = Random.Range(v2_pitch_range.x, v2_pitch_range.y);

        _audioSource.minDistance = v2_distance_range.x;
        _audioSource.maxDistance = v2_distance_range.y;
    }

    public void play() {
        setAudioSourceSettings();
        _audioSource.Play();
    }

    public void playLooping() {
        // Loop stays set afterwards; this path skips setAudioSourceSettings, so pitch and distance
        // keep their last applied values.
        _audioSource.loop = true;
        _audioSource.Play();

		setFadeAudioIn();
	}

	public void stopAudio() {
        setFadeAudioOut();
    }

	public void pauseAudio() {

	}

	public void setAudioClip_to_AudioSource(AudioClipSetting audioClipSetting) {

        // Replaces the serialized reference with this object's own AudioSource component, so the
        // settings apply to that component.
        _audioSource = transform.GetComponent<AudioSource>();
        _audioSource.rolloffMode = audioRolloffMode;

        _audioSource.clip = audioClipSetting.audioClip;

        v2_volume_range = audioClipSetting.v2_volume_range;
        v2_distance_range = audioClipSetting.v2_distance_range;
        v2_pitch_range = audioClipSetting.v2_pitch_range;


        // Higher-priority sound types get a lower priority number, which Unity keeps audible
        // longer when voices run out; any type other than these three gets 4.
        if (audioClipSetting.audio_type == AudioSettings.AudioType_InGame_HighPriority) {
            _audioSource.priority = 1; // Priority can be set between 0-256 (256 being the lowest priority)
            _audioSource.dopplerLevel = 0.2f;

        } else if (audioClipSetting.audio_type == AudioSettings.AudioType_InGame_MediumPriority) {
            _audioSource.priority = 2; // Priority can be set between 0-256 (256 being the lowest priority)
            _audioSource.dopplerLevel = 0.2f;

        } else if (audioClipSetting.audio_type == AudioSettings.AudioType_InGame_LowPriority) {
            _audioSource.priority = 3; // Priority can be set between 0-256 (256 being the lowest priority)
            _audioSource.dopplerLevel = 0.2f;

        } else {
            _audioSource.priority = 4; // Priority can be set between 0-256 (256 being the lowest priority)
            _audioSource.dopplerLevel = 0.2f;
        }


        isStopPlayingOnGameEnd = audioClipSetting.isStopPlayingOnGameEnd;
        



        setAudioSourceSettings();
    }


    public void setPitch(float pitch) {
        v2_pitch_range = new Vector2(pitch, pitch);
        _audioSource.pitch = pitch;
    }

    public void setVolume(float volume) {
        v2_volume_range = new Vector2(volume, volume);
        // Includes the current fade multiplier, which is 0 until a fade-in runs and 1 once it
        // completes.
        _audioSource.volume = v2_volume_range.x * audioFadeMultiplier * AudioSettings.MASTER_VOLUME;
    }

    /// <summary>
    /// The new range is not stored, so the next play() restores v2_distance_range through
    /// setAudioSourceSettings.
    /// </summary>
    public void setAudioDistance(Vector2 v2_distance) {
        _audioSource.minDistance = v2_distance.x;
        _audioSource.maxDistance = v2_distance.y;

    }



    public AudioSource getAudioSource() {
        return _audioSource;
    }


    public void setFadeAudioIn() {
        isFadeAudioIn = true;
        isFadeAudioOut = false;

    }
    
    public void setFadeAudioOut() {
        isFadeAudioOut = true;
        isFadeAudioIn = false;

    }

	public bool getIsStopPlayingOnGameEnd() {
		return isStopPlayingOnGameEnd;
	}
    public bool get_is_audio_playing() {
        if (_audioSource == null) return false;
        return _audioSource.isPlaying;
    }
}
