using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Mirror;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>
/// The moderation job: mute, kick and ban through ClickPlayerActions and MutedBannedPlayersManager, the
/// room manager keeping a banned player out, the ban list's limit and expiry, Options → Gameplay's unban
/// and unmute all, and the list kept in ./MutedBannedPlayersStorage.dat across a restart.
/// </summary>
public class ModerationTests : InOwnDirectory
{
    const ulong OtherPlayerID = 76561190000000123;

    public override void Dispose()
    {
        HostedLobby.Stop();
        base.Dispose();
    }

    /// <summary>Another player's client connects to the host under its Steam id (the transport's address for it).</summary>
    private static NetworkConnectionToClient Connect(int connectionId, ulong playerID) => NetworkServer.ConnectRemoteClient(connectionId, playerID.ToString());

    private static PointerEventData LeftClick() => new PointerEventData(null) { button = PointerEventData.InputButton.Left };

    private static int ShownChatMessages() =>
        Boot.Get<List<TextChat_TextMessage>>(GameMaster.GM.getNetworkMaster().getTextChatManager(), "list_TextChat_TextMessages").Count;

    [Fact]
    public void MuteHidesChat_BanKicksAndKeepsOut_ListSurvivesRestart_OptionsUnbanAndUnmuteAll()
    {
        HostedLobby.Start();
        NetworkConnectionToClient other = Connect(1, OtherPlayerID);
        ClickPlayerActions actions = GameMaster.GM.getNetworkMaster().getClickPlayerActions();
        MutedBannedPlayersManager list = GameMaster.GM.getMutedBannedPlayersManager();

        // Muted for a week: that player's chat no longer shows.
        int shown = ShownChatMessages();
        GameMaster.GM.getNetworkMaster().getTextChat_Networked().Cmd_SendTextMessage(Enum_TextChat_MessageType.Chat_All, "hello", other);
        Assert.Equal(shown + 1, ShownChatMessages());
        actions.openPlayerActions(OtherPlayerID, "Other", false);
        actions.OnClickMutePlayer(LeftClick());
        actions.OnClickDuration_1Week(LeftClick());
        Assert.True(list.isPlayerMuted(OtherPlayerID));
        shown = ShownChatMessages();
        GameMaster.GM.getNetworkMaster().getTextChat_Networked().Cmd_SendTextMessage(Enum_TextChat_MessageType.Chat_All, "hello", other);
        Assert.Equal(shown, ShownChatMessages());

        // Banned for good: kicked at once, and kicked again on coming back.
        actions.openPlayerActions(OtherPlayerID, "Other", false);
        actions.OnClickBanPlayer(LeftClick());
        actions.OnClickDuration_Permanently(LeftClick());
        Assert.True(list.isPlayerBanned(OtherPlayerID));
        Assert.False(NetworkServer.connections.ContainsKey(1));
        Connect(2, OtherPlayerID);
        Assert.False(NetworkServer.connections.ContainsKey(2));

        // Restart: the list comes back from ./MutedBannedPlayersStorage.dat.
        Assert.True(File.Exists("MutedBannedPlayersStorage.dat"));
        Boot.StartAndRun();
        MainMenu mainMenu = GameMaster.GM.getMainMenuManager();
        list = GameMaster.GM.getMutedBannedPlayersManager();
        Assert.True(list.isPlayerBanned(OtherPlayerID));
        Assert.True(list.isPlayerMuted(OtherPlayerID));

        // Options → Gameplay: unban all, unmute all.
        Options_Gameplay_PlayerFilter filter = Boot.Find<Options_Gameplay_PlayerFilter>();
        mainMenu.OnClick_Options();
        mainMenu.getOptions_Main().OnClick_Options_Gameplay();
        Assert.Equal("(1/5)", Boot.Get<TMP_Text>(filter, "tmp_numberOfBannedPlayers").text);
        filter.OnClick_Unban_all_players();
        filter.OnClick_Unmute_all_players();
        Assert.False(list.isPlayerBanned(OtherPlayerID));
        Assert.False(list.isPlayerMuted(OtherPlayerID));
        Assert.Equal("(0/5)", Boot.Get<TMP_Text>(filter, "tmp_numberOfBannedPlayers").text);
        Assert.Equal("(0)", Boot.Get<TMP_Text>(filter, "tmp_numberOfMutedPlayers").text);
        Assert.Empty(new MutedBannedPlayersManager().getMutedBannedPlayersStorage().getDictionary_MutedBannedPlayers());
    }

    [Fact]
    public void BanListHoldsAtMostFive_ExpiredBansAreDroppedAtStart_FileReadThroughItsBinder()
    {
        // A previous session banned four players until next week and one until yesterday.
        Boot.StartAndRun();
        MutedBannedPlayersManager list = GameMaster.GM.getMutedBannedPlayersManager();
        for (ulong i = 1; i <= 4; i++)
            list.banPlayer(OtherPlayerID + i, "Player" + i, DateTime.Now.AddDays(7));
        list.banPlayer(OtherPlayerID + 5, "Expired", DateTime.Now.AddDays(-1));

        HostedLobby.Start();
        list = GameMaster.GM.getMutedBannedPlayersManager();
        Assert.Equal((4, 0), list.getNumberOfMutedAndBannedPlayers());
        Assert.False(list.isPlayerBanned(OtherPlayerID + 5));

        // The fifth ban is taken, a sixth is refused and that player stays.
        ClickPlayerActions actions = GameMaster.GM.getNetworkMaster().getClickPlayerActions();
        Connect(1, OtherPlayerID);
        Connect(2, OtherPlayerID + 6);
        foreach (ulong player in new[] { OtherPlayerID, OtherPlayerID + 6 })
        {
            actions.openPlayerActions(player, "Other", false);
            actions.OnClickBanPlayer(LeftClick());
            actions.OnClickDuration_Session(LeftClick());
        }
        Assert.True(list.isPlayerBanned(OtherPlayerID));
        Assert.False(list.isPlayerBanned(OtherPlayerID + 6));
        Assert.True(NetworkServer.connections.ContainsKey(2));
        Assert.Equal((5, 0), list.getNumberOfMutedAndBannedPlayers());

        // The binder lets no other type out of the file: none is made, and the list starts anew.
        HostedLobby.Stop();
        using (FileStream file = File.Create("MutedBannedPlayersStorage.dat"))
            new BinaryFormatter().Serialize(file, new List<OtherType> { new OtherType() });
        OtherType.made = false;
        Assert.Empty(new MutedBannedPlayersManager().getMutedBannedPlayersStorage().getDictionary_MutedBannedPlayers());
        Assert.False(OtherType.made);
    }

    /// <summary>A type the ban list never holds; it tells when one is made from the file.</summary>
    [Serializable]
    private class OtherType
    {
        public static bool made;

        [OnDeserialized]
        private void Made(StreamingContext context) => made = true;
    }
}

