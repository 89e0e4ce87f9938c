/*
 * Drives one looping warning sound. In Start it loads the AudioManager's warning setting into a
 * serialized AudioSourceScript; playWarningSound starts a fade-in loop unless the source is
 * already playing, and stopWarningSound fades it out only when no warning condition still holds.
 */
using UnityEngine;

public class GlobalAudioManager : MonoBehaviour {

    [SerializeField] private AudioSourceScript audioSourceScript_warningSounds;




    private void Start() {
        audioSourceScript_warningSounds.setAudioClip_to_AudioSource(GameMaster.GM.getAudioManager().getAudioClipSetting_WarningSound1());

	}





	private void Update() {


	}



	public void playWarningSound() {

		// While a fade-out is running the source still reports playing, so a call during that fade
		// does not restart it.
		if(!audioSourceScript_warningSounds.getAudioSource().isPlaying) {
            audioSourceScript_warningSounds.playLooping();

            Debug.Log("playWarningSound");
        }

    }

    public void stopWarningSound() {

        // Any missing link in the manager, player or player chain returns early and leaves the
        // sound playing.
        if (GameMaster.GM.getGameManager() == null) return;
        if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer() == null) return;
        if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer() == null) return;



        bool isDestructionTimerSet = false;
        bool isETimerSet = false;
        // The condition holds for an active ship whose engine fixture exists, is not destroyed,
        // and is outside map bounds.
        if(GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip() != null &&
            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().engineFixture != null &&
            !GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().engineFixture.shipFixture.isDestroyed &&
            GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().getPlayer().getActiveShip().isOutsideMapBounds) {

                isETimerSet = true;

        }
        if (GameMaster.GM.getGameManager().getLocalNetworkInGamePlayer().controls_InGame.isActivateSelfDestructPressed) {
            isDestructionTimerSet = true;
        }


        // Stops only when neither the out-of-bounds case nor the held self-destruct input applies.
        if (!isDestructionTimerSet && !isETimerSet) {
            audioSourceScript_warningSounds.stopAudio();
        }

                


    }


}
