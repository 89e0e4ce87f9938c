using UnityEngine;

/// <summary>
/// Turns off the GameObject this is attached to as soon as it wakes, in every build it is included
/// in.
/// </summary>
public class DisableObject_if_Headless : MonoBehaviour {
    #region note
    // When publishing a headless server build, Unity's build settings require us to disable Audio.
	// So for the headless build we need to prepare and make it function in some other way than what we used in the standard mode.
	// In this class we simple get rid of all the functions we have for Audio here.
	#endregion note
    private void Awake() {
        // SetActive(false) on the GameObject also turns off all of its children.
        this.transform.gameObject.SetActive( false );
    }
}
