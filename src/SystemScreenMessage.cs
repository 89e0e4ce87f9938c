/*
 * Shows short on-screen system notices: the current nameplate mode and a weapon-firing warning.
 * Each notice has its own coroutine handle. Showing a notice first stops its running coroutine,
 * then sets the localized term, then starts a coroutine that enables the text for 3 seconds and
 * hides it again. setShowCanvas fades the whole group in or out, separately from these timers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using I2.Loc;

public class SystemScreenMessage : MonoBehaviour
{
    [SerializeField]
    private CanvasGroup canvasGroup;

    [SerializeField]
    private TMP_Text tmp_nameplatesMode;

    [SerializeField]
    private TMP_Text tmp_weaponsWarning;
    

    /// <summary>
    /// Kept so that a repeated call can stop the previous timer; otherwise the earlier coroutine
    /// would hide the text before the new 3 seconds are up.
    /// </summary>
    private IEnumerator coroutine_show_nameplate_mode;

    private IEnumerator coroutine_show_weaponsWarning;


    void Awake()
    {
        tmp_nameplatesMode.enabled = false;

        tmp_weaponsWarning.enabled = false;
    }

    public void setShowText_nameplateMode(bool isShow, int nameplateMode)
    {
        if (coroutine_show_nameplate_mode != null)
        {
            StopCoroutine(coroutine_show_nameplate_mode);
        }

        // A mode that matches none of the three branches still shows the text, with whatever term
        // it had before.
        if (isShow)
        {
            if (nameplateMode == ShipNameplateManager.static_NameplateMode_ShowWhenCursorIsNearShip) tmp_nameplatesMode.GetComponent<Localize>().SetTerm(StringSettings.INGAME_NAMEPLATES_SHOW_WHEN_CURSOR_IS_NEAR_SHIP);
            else if (nameplateMode == ShipNameplateManager.static_NameplateMode_AlwaysShow) tmp_nameplatesMode.GetComponent<Localize>().SetTerm(StringSettings.INGAME_NAMEPLATES_ALWAYS_SHOW);
            else if (nameplateMode == ShipNameplateManager.static_NameplateMode_NeverShow) tmp_nameplatesMode.GetComponent<Localize>().SetTerm(StringSettings.INGAME_NAMEPLATES_NEVER_SHOW);
            
            coroutine_show_nameplate_mode = Coroutine_show_nameplate_mode();
            StartCoroutine(coroutine_show_nameplate_mode);
        }
        else 
        {
            // Because the timer was stopped above, the text disappears at once instead of waiting
            // for the timer.
            tmp_nameplatesMode.enabled = false;
        }
    }

    public void setShowText_weaponsWarning(bool isShow, int warningType)
    {
        if (coroutine_show_weaponsWarning != null)
        {
            StopCoroutine(coroutine_show_weaponsWarning);
        }

        if (isShow)
        {
            // Only the spawn-point warning sets a term; any other warning type shows the term that
            // was set before.
            if (warningType == FinalSettings.SystemScreenMessage_WeaponWarning_TryingToFireWeaponCloseToShipSpawnPoint) tmp_weaponsWarning.GetComponent<Localize>().SetTerm(StringSettings.INGAME_SYSTEM_SCREEN_MESSAGE_TRYING_TO_FIRE_WEAPON_CLOSE_TO_SPAWN_POINT);
            
            coroutine_show_weaponsWarning = Coroutine_show_weaponsWarning();
            StartCoroutine(coroutine_show_weaponsWarning);
        }
        else 
        {
            tmp_weaponsWarning.enabled = false;
        }
    }

    /// <summary>
    /// Only alpha changes here; raycast blocking and interactivity of the group are not touched.
    /// </summary>
    public void setShowCanvas(bool isShow)
    {
        if(isShow)
        {
            canvasGroup.alpha = 1;
        }
        else
        {
            canvasGroup.alpha = 0;
        }
    }

    IEnumerator Coroutine_show_nameplate_mode()
    {
        tmp_nameplatesMode.enabled = true;

        // WaitForSeconds uses scaled time, so this wait stretches or pauses with Time.timeScale.
        yield return new WaitForSeconds(3);

        tmp_nameplatesMode.enabled = false;
    }

    IEnumerator Coroutine_show_weaponsWarning()
    {
        tmp_weaponsWarning.enabled = true;

        yield return new WaitForSeconds(3);

        tmp_weaponsWarning.enabled = false;
    }

}
