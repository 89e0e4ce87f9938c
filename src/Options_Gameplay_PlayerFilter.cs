/*
 * Shows how many players are banned and muted on the Gameplay options page. The counts refresh
 * when that page opens and after each unban-all or unmute-all click.
 */
using System;
using UnityEngine;
using TMPro;

public class Options_Gameplay_PlayerFilter : MonoBehaviour
{
    // Position of text can be: 
    // (176/100) -> Banned
    // (9)       -> Muted

    [SerializeField]
    private TMP_Text tmp_numberOfBannedPlayers;

    [SerializeField]
    private TMP_Text tmp_numberOfMutedPlayers;

    //=========================================================================================================

    private void OnEnable()
    {
        // Subscribed only while the object is enabled; OnDisable removes the handler, so the
        // static event holds none for a disabled or destroyed object.
        Options_Gameplay.OnOptions_Gameplay_Opened += onOptions_Gameplay_Opened;
    }

    private void OnDisable()
    {
        Options_Gameplay.OnOptions_Gameplay_Opened -= onOptions_Gameplay_Opened;
    }

    //=========================================================================================================

    private void onOptions_Gameplay_Opened(){
        update_text_number_of_Muted_and_Banned_players();
    }

    //=========================================================================================================

    public void update_text_number_of_Muted_and_Banned_players(){
        
        // Leaves the texts unchanged when the game master or its manager is absent.
        if (GameMaster.GM == null || GameMaster.GM.getMutedBannedPlayersManager() is null)
            return;

        // Item1 is the banned count, shown against the FinalSettings limit; Item2 is the muted
        // count. Example: (3, 1) shows (3/limit) and (1).
        ValueTuple<int, int> numberOfMutedAndBannedPlayers = GameMaster.GM.getMutedBannedPlayersManager().getNumberOfMutedAndBannedPlayers();

        tmp_numberOfBannedPlayers.text = "(" + numberOfMutedAndBannedPlayers.Item1 + "/" + FinalSettings.BanList_Max_number_of_banned_players + ")";
        tmp_numberOfMutedPlayers.text = "(" + numberOfMutedAndBannedPlayers.Item2 + ")";

    }

    public void OnClick_Unban_all_players()
    {
        GameMaster.GM.getMutedBannedPlayersManager().unBan_all_Players();
        update_text_number_of_Muted_and_Banned_players();
    }

    public void OnClick_Unmute_all_players()
    {
        GameMaster.GM.getMutedBannedPlayersManager().unMute_all_Players();
        update_text_number_of_Muted_and_Banned_players();
    }
}
