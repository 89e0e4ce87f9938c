/*
 * Handles the main menu's Escape action by closing every popup it knows of in one press: the map
 * selector, options, credits, patch notes and language selection; releases do nothing.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class Controls_MainMenu : MonoBehaviour
{
    #region FUNCTIONS
    public void OnMainMenu_EscapeButton(InputValue inputValue)
    {
        if (inputValue.isPressed)
        {
            GameMaster.GM.GetMapStorageManager().setOpenMapSelecter(false, false);

            // Options stay open while a key rebind is awaited, so Escape does not close the
            // options screen during a rebind.
            if (!GameMaster.GM.getMainMenuManager().getOptions_Main().get_isWaitingForKeyRebindInput())
            {
                GameMaster.GM.getMainMenuManager().getOptions_Main().setOpenOptions(false);
            }

            GameMaster.GM.getMainMenuManager().getCreditsUI().OnClick_CloseCredits(null);
            GameMaster.GM.getMainMenuManager().OnClick_ClosePatchnotes();

            GameMaster.GM.getMainMenuManager().getLanguageSelection().OnClick_CloseLanguageSelection_Background_Clicked(null);
        }
        else
        {
            // stop
        }
    }
    #endregion
}
