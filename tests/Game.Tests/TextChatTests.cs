using System.Linq;
using Mirror;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The text chat job on a host: the chat box hears the pointer enter and leave, messages reach the chat with the sender's name, a team
/// message only its team, /roll answers with a system message, rich text can't open, muted players
/// are not shown and an empty message sends nothing.
/// </summary>
public class TextChatTests : InOwnDirectory
{
    const ulong OtherPlayerID = 76561190000000002;

    public override void Dispose()
    {
        HostedLobby.Stop();
        base.Dispose();
        ClientSettings.IS_MUTE_ALL_PLAYERS = false;
    }

    /// <summary>The host's lobby with its chat window and the networked chat the lobby manager spawned.</summary>
    private static (TextChatManager chat, TextChat_Networked networked) HostLobbyWithChat()
    {
        HostedLobby.Start();
        return (GameMaster.GM.getNetworkMaster().getTextChatManager(), GameMaster.GM.getNetworkMaster().getTextChat_Networked());
    }

    /// <summary>The host types a message into the chat and presses the send key.</summary>
    private static void TypeAndSend(TextChatManager chat, Enum_TextChat_MessageType channel, string message)
    {
        chat.setMessagingChannel(channel);
        chat.setIsTyping(true, true);
        Boot.Get<TMP_InputField>(chat, "tmp_InputField_message").text = message;
        chat.sendMessage();
    }

    /// <summary>A player of the match on the given team, in the network master's player list.</summary>
    private static void AddInGamePlayer(byte teamNumber)
    {
        var playerObject = new GameObject("NetworkInGamePlayer");
        playerObject.SetActive(false);
        NetworkInGamePlayer inGamePlayer = playerObject.AddComponent<NetworkInGamePlayer>();
        Player player = playerObject.AddComponent<Player>();
        Scenes.SetField(player, "syncVar_teamNumber", teamNumber);
        inGamePlayer.setPlayer(player);
        GameMaster.GM.getNetworkMaster().getList_NetworkInGamePlayers().Add(inGamePlayer);
    }

    /// <summary>The chat's message lines, oldest first, without the timestamp lines.</summary>
    private static string[] Lines(TextChatManager chat) =>
        Boot.Get<ScrollRect>(chat, "scrollRect_messages").content
            .Cast<Transform>()
            .Select(line => Boot.Get<TMP_Text>(line.GetComponent<TextChat_TextMessage>(), "tmp_text").text)
            .Where(text => text.StartsWith(StringSettings.TextChat_Message_StartDot))
            .ToArray();

    [Fact]
    public void MessagesReachThePlayersWithSenderName_TeamOnlyItsTeam_RollAnswers_RichTextEscaped_MutedHidden_EmptySendsNothing()
    {
        var (chat, networked) = HostLobbyWithChat();
        NetworkRoomManagerExt roomManager = GameMaster.GM.getNetworkMaster().getNetworkRoomManagerExt();
        string hostName = SteamLobbyManager_Heathen.Get_Player_Name_by_steamID(Steamworks.SteamUser.GetSteamID().m_SteamID);
        Assert.True(chat.getIsReadyToUse());

        // The chat box's event trigger tells the chat where the pointer is (a match shows the cursor over the chat box).
        var chatBox = Boot.Get<CanvasGroup>(chat, "canvasGroup_chatBox").GetComponent<UnityEngine.EventSystems.EventTrigger>();
        chatBox.OnPointerEnter(null);
        Assert.True(chat.getIsCursorInsideChatBox());
        chatBox.OnPointerExit(null);
        Assert.False(chat.getIsCursorInsideChatBox());

        // Another player connects (the server's connect callback registers it): every chat gets the "joined" system message.
        var otherConnection = new NetworkConnectionToClient(1, OtherPlayerID.ToString());
        roomManager.addClientConnectionToDictionary(otherConnection, false);
        string otherName = SteamLobbyManager_Heathen.Get_Player_Name_by_steamID(OtherPlayerID);
        Assert.Contains("[" + otherName + "]", Lines(chat).Last());

        TypeAndSend(chat, Enum_TextChat_MessageType.Chat_All, "hello <b>all</b>");
        Assert.False(chat.getIsTyping());
        Assert.Equal(StringSettings.TextChat_Message_StartDot + "[" + hostName + "] hello <\u200Bb>all<\u200B/b>", Lines(chat).Last());

        networked.Cmd_SendTextMessage(Enum_TextChat_MessageType.Chat_All, "/roll", otherConnection);
        string roll = Lines(chat).Last();
        Assert.StartsWith(StringSettings.TextChat_Message_StartDot + "[" + otherName + "]", roll);
        Assert.InRange(int.Parse(roll.Split(' ').Last()), 0, 100);
        Assert.DoesNotContain(Lines(chat), line => line.Contains("/roll"));

        // Two players on team 1, one on team 2: each team-1 player is sent the line once (on this
        // host every targeted call lands in this one chat), the team-2 player not at all.
        roomManager.getDictionary_NetworkConnection_ConnectedClientInfo_ServerOnly()[0].playerTeamNumber = FinalSettings.team1Number;
        AddInGamePlayer(FinalSettings.team1Number);
        AddInGamePlayer(FinalSettings.team1Number);
        AddInGamePlayer(FinalSettings.team2Number);
        TypeAndSend(chat, Enum_TextChat_MessageType.Chat_Team, "team one only");
        Assert.Equal(2, Lines(chat).Count(line => line.EndsWith("team one only")));

        ClientSettings.IS_MUTE_ALL_PLAYERS = true;
        int linesBefore = Lines(chat).Length;
        networked.Cmd_SendTextMessage(Enum_TextChat_MessageType.Chat_All, "from a muted player", otherConnection);
        Assert.Equal(linesBefore, Lines(chat).Length);
        TypeAndSend(chat, Enum_TextChat_MessageType.Chat_All, "my own");
        Assert.EndsWith("my own", Lines(chat).Last());

        // Enter on an empty field: nothing is sent and typing stops.
        linesBefore = Lines(chat).Length;
        TypeAndSend(chat, Enum_TextChat_MessageType.Chat_All, "   ");
        Assert.Equal(linesBefore, Lines(chat).Length);
        Assert.False(chat.getIsTyping());
    }
}
