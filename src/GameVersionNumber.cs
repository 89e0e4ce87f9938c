/*
 * Writes a version label into the TMP_Text on the same object at Start. The label is a fixed
 * title, then "1.", then GameMaster.gameVersionNumber, so 42 gives text ending "1.42".
 */
using UnityEngine;
using TMPro;

public class GameVersionNumber : MonoBehaviour {

    // ░░░░░░░░░░░░ VARIABLES ░░░░░░░░░░░░

    private TMP_Text text_versionNumber;

    // ░░░░░░░░░░░░ START & AWAKE ░░░░░░░░░░░░

    private void Awake()
    {
        text_versionNumber = GetComponent<TMP_Text>();
    }
    
    private void Start()
    {
        text_versionNumber.text = "SpaceCraft Brawl " + "1." + GameMaster.gameVersionNumber.ToString();
    }
}
