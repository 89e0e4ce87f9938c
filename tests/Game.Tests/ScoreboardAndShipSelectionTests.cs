using System.Collections.Generic;
using System.Linq;
using Mirror;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// The scoreboard and the ship selection in a hosted match against a bot: another player joins and
/// sends its ships, of which the server keeps only the one that meets its settings; the host picks
/// that ship in the ship selector's list of that player, and the server accepts it, while the
/// other player's request for its refused ship comes to nothing; the host's choice of what to do
/// when respawning reaches the server. Once the bot's team scores, the scoreboard lists the host in
/// team 1, the bot in team 2, the other player without a team, and both teams' scores.
/// </summary>
public class ScoreboardAndShipSelectionTests : InMatch
{
    const ulong OtherPlayerID = 76561190000000123;

    [Fact]
    public void ServerChecksTheChosenShips_ScoreboardListsTheTeamsPlayersAndScores()
    {
        SaveShipAndMap();
        GameManager game = HostMatch();
        NetworkInGamePlayer other = NetworkServer.ConnectRemoteClient(1, OtherPlayerID.ToString()).identity.GetComponent<NetworkInGamePlayer>();
        short[,] noReactor = new short[24, 24];
        noReactor[10, 10] = (short)(BlockSettings.regular_square * 10);
        other.network_commands.Cmd_SendLocalShipStorageToServer(new NetworkedShipStoragePacketWithPlayerInfo(OtherPlayerID, new List<NetworkedShipPacket>
        {
            new NetworkedShipPacket(11, new Short_2DArray_Packet(Fighter()), "Flyer", "", 0, 0f),
            new NetworkedShipPacket(12, new Short_2DArray_Packet(noReactor), "Wreck", "", 0, 0f),
        }));
        EngineLoop.RunFrames(5);

        // The host looks at the other player's ships in the ship selector: only the one the server kept.
        ShipSelector selector = game.inGameUIManager.getShipSelector();
        TMP_Dropdown players = Boot.Get<TMP_Dropdown>(selector, "playerList_dropDown");
        players.value = Boot.Get<List<ulong>>(selector, "list_dropDown_playerNamesOptions_playerIDs").IndexOf(OtherPlayerID);
        ShipInShipListButtonData flyer = Assert.Single(Boot.Get<List<ShipInShipListButtonData>>(selector, "list_ShipsInShipList"));
        Assert.Equal("Flyer", flyer.tmp_shipName.text);
        selector.OnClickShipInShipList(flyer);
        selector.OnClick_SelectNewShipToSpawnWith(null);
        Player host = game.getLocalNetworkInGamePlayer().getPlayer();
        Assert.Equal((OtherPlayerID, 11UL), (host.getSyncVar_selectedShipStruct().playerID, host.getSyncVar_selectedShipStruct().shipID));
        // The other player keeps the ship the server gave it on joining, the one it kept.
        other.network_commands.Cmd_PlayerSendShipSelectedToServer(OtherPlayerID, 12);
        Assert.Equal(11UL, other.getPlayer().getSyncVar_selectedShipStruct().shipID);
        Boot.Find<pelverio.ShipSelecter_Select_What_To_Do_When_Respawning>().OnClick_Button_Respawn_Instantly(null);
        Assert.Equal(pelverio.ENUM_ShipSelecter_Select_What_To_Do_When_Respawning.Respawn_Instantly, host.Get_syncVar_ENUM_ShipSelecter_Select_What_To_Do_When_Respawning());

        CaptureThePointManager captureThePointManager = game.gameObjectiveManager.getCaptureThePointManager();
        for (int step = 0; step < 500 && captureThePointManager.getSyncVar_score_team2() < 3; step++) EngineLoop.RunFrames(10);
        Boot.Action(pelverio.Player_Input_Manager.STATIC_Action_Map_name_In_Game_Controls, "InGame_ShowScoreboard").Trigger(true);
        Scoreboard scoreboard = game.inGameUIManager.getScoreboard();
        Assert.True(scoreboard.get_isScoreboardOpen());
        string Names(string cards) => string.Join(",", Boot.Get<List<Scoreboard_PlayerCard>>(scoreboard, cards).Select(card => card.getPlayer().get_playerName()));
        Assert.Equal(host.get_playerName(), Names("list_team1_playerCards"));
        Assert.Equal(game.playerManager.getList_Players().Single(player => player.Get_Player_Type() == ENUM_PLAYER_TYPE.BOT_PLAYER).get_playerName(), Names("list_team2_playerCards"));
        Assert.Equal(OtherPlayerID, Assert.Single(Boot.Get<List<Scoreboard_UnassignedPlayerObject>>(scoreboard, "list_Scoreboard_UnassignedPlayerObjects")).getPlayerID());
        Assert.Equal(captureThePointManager.getSyncVar_score_team1().ToString(), Boot.Get<TMP_Text>(scoreboard, "tmp_team1_score").text);
        Assert.Equal(captureThePointManager.getSyncVar_score_team2().ToString(), Boot.Get<TMP_Text>(scoreboard, "tmp_team2_score").text);
        Assert.StartsWith("1/", Boot.Get<TMP_Text>(scoreboard, "tmp_team2_numberOfPlayers").text);
    }

    [Fact]
    public void ThePlayerWhoseShipsTheHostChoseLeaves_TheStatusBarAsksTheHostForANewShip()
    {
        SaveShipAndMap();
        GameManager game = HostMatch();
        NetworkConnectionToClient connection = NetworkServer.ConnectRemoteClient(1, OtherPlayerID.ToString());
        connection.identity.GetComponent<NetworkInGamePlayer>().network_commands.Cmd_SendLocalShipStorageToServer(new NetworkedShipStoragePacketWithPlayerInfo(OtherPlayerID, new List<NetworkedShipPacket>
        {
            new NetworkedShipPacket(11, new Short_2DArray_Packet(Fighter()), "Flyer", "", 0, 0f),
        }));
        EngineLoop.RunFrames(5);
        ShipSelector selector = game.inGameUIManager.getShipSelector();
        Boot.Get<TMP_Dropdown>(selector, "playerList_dropDown").value = Boot.Get<List<ulong>>(selector, "list_dropDown_playerNamesOptions_playerIDs").IndexOf(OtherPlayerID);
        selector.OnClickShipInShipList(Assert.Single(Boot.Get<List<ShipInShipListButtonData>>(selector, "list_ShipsInShipList")));
        selector.OnClick_SelectNewShipToSpawnWith(null);

        // The other player leaves before the match begins; its ships go with it.
        connection.Disconnect();
        Player host = game.getLocalNetworkInGamePlayer().getPlayer();
        for (int step = 0; step < 100 && game.getGameSyncVars().get_GAME_STATE_NUMBER() != 5; step++) EngineLoop.RunFrames(10);
        Assert.True(host.getSyncVar_isPlayerForcedToSelectNewShipAfterShipStorageRemoval());

        GameStatusInfoBar statusBar = game.inGameUIManager.getGameStatusInfoBar();
        Assert.Equal(StringSettings.INGAME_GAME_STATUS_INFO_BAR_SELECTED_SHIP_UNAVAILABLE_SELECT_NEW_SHIP, Boot.Get<TMP_Text>(statusBar, "tmp_text").GetComponent<I2.Loc.Localize>().Term);
        Assert.True(Boot.Get<TMP_Text>(statusBar, "tmp_text").enabled);
    }
}
