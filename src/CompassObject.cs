using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CompassObject : MonoBehaviour
{
    [SerializeField] private CompassArrowType compassArrowType;
    [SerializeField] private CompassObject_InsideCameraBoundsChecker compassObject_InsideCameraBoundsChecker;
    private CompassArrow compassArrow;

    private bool isEnabled = false;
    private bool hasSetUp_UI_stuff = false;

    /// <summary>
    /// Does nothing outside the multiplayer game scene or when the state is unchanged. Disabling
    /// removes the arrow if it was set up, so a later enable sets up a new one.
    /// </summary>
    public void setEnableCompassObject(bool isEnable)
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != FinalSettings.sceneName_multiplayerInGame) { return; }

        if (isEnabled == isEnable) { return; }
        isEnabled = isEnable;

        if (isEnable)
        {
            StartCoroutine(Coroutine_try_set_up_UI_stuff());
        }
        else if (hasSetUp_UI_stuff)
        {
            GameMaster.GM.getGameManager().inGameUIManager.getCompass().removeCompassArrow(compassArrow);
            hasSetUp_UI_stuff = false;
        }
    }

    /// <summary>
    /// Registers an arrow with the compass once while enabled; silently retries later while the
    /// game manager, UI manager or compass is still missing.
    /// </summary>
    public void setUp_UI_stuff()
    {
        if (isEnabled && !hasSetUp_UI_stuff)
        {
            if (GameMaster.GM.getGameManager() != null && GameMaster.GM.getGameManager().inGameUIManager != null &&
                GameMaster.GM.getGameManager().inGameUIManager.getCompass() != null)
            {
                GameMaster.GM.getGameManager().inGameUIManager.getCompass().addCompassArrow(transform, compassArrowType, compassObject_InsideCameraBoundsChecker, out CompassArrow _compassArrow);
                compassArrow = _compassArrow;

                hasSetUp_UI_stuff = true;
            }
        }

        Debug.Log("[CompassObject] compassArrowType: " + compassArrowType.ToString() + ", hasSetUp_UI_stuff: " + hasSetUp_UI_stuff.ToString());
    }

    /// <summary>
    /// Polls each physics step until the compass exists; runs forever if it never appears, unless
    /// the object is disabled first.
    /// </summary>
    IEnumerator Coroutine_try_set_up_UI_stuff()
    {
        while (isEnabled && !hasSetUp_UI_stuff)
        {
            yield return new WaitForFixedUpdate();
            setUp_UI_stuff();
        }
    }

    public void setCompassArrow(CompassArrow compassArrow)
    {
        this.compassArrow = compassArrow;
    }
}
