using System.Reflection;
using Mirror;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's multiplayer lobby for the lobby, settings and chat tests: the game is started, the
/// server list opened and the host button's Steam lobby made, so the room manager hosts and loads
/// the lobby scene. The lobby scene holds the lobby manager (a scene network object, with the
/// networked lobby, chat and settings prefabs it spawns), the map storage and the chat window.
/// </summary>
internal static class HostedLobby
{
    public static void SetField(object target, string fieldName, object value) =>
        target.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);

    public static T GetField<T>(object target, string fieldName) =>
        (T)target.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);

    public static void Start()
    {
        Boot.StartAndRun();
        SceneManager.SceneBuilders[FinalSettings.sceneName_multiplayerLobby] = BuildLobbyScene;
        GameMaster.GM.getMainMenuManager().OnClick_Play();
        EngineLoop.RunFrames(3);
        NetworkRoomManagerExt roomManager = GameMaster.GM.getNetworkMaster().getNetworkRoomManagerExt();
        // The room manager prefab goes online into its room scene.
        roomManager.onlineScene = roomManager.RoomScene;
        GameMaster.GM.getSteamManager().getSteamLobby_Heathen().hostLobby();
        EngineLoop.RunFrames(3);
    }

    static void BuildLobbyScene()
    {
        var scene = new SceneLoader();
        scene.Add<MultiplayerLobbyManager>(typeof(NetworkIdentity));
        scene.Add<MapStorageManager>();
        TextChatManager chatWindow = scene.Add<TextChatManager>();
        SetField(chatWindow, "prefab_TextChat_TextMessage", SceneLoader.Prefab("TextChat_TextMessage", typeof(TextChat_TextMessage)));
        scene.Wire<MultiplayerLobbyManager>(lobbyManager =>
        {
            SetField(lobbyManager, "prefab_MultiplayerLobby_Networked", SceneLoader.Prefab("MultiplayerLobby_Networked", typeof(NetworkIdentity), typeof(MultiplayerLobby_Networked)));
            SetField(lobbyManager, "prefab_TextChat_Networked", SceneLoader.Prefab("TextChat_Networked", typeof(NetworkIdentity), typeof(TextChat_Networked)));
            SetField(lobbyManager, "prefab_ServerSettings_Networked", SceneLoader.Prefab("ServerSettings_Networked", typeof(NetworkIdentity), typeof(ServerSettings_Networked), typeof(ServerSettings_Networked_Weapons)));
        });
        // The lobby's map preview is a UI rect the previewed map is laid out in.
        scene.Wire<MapStorageManager>(mapStorage =>
        {
            var preview = new GameObject("SelectedMapPreview", typeof(RectTransform));
            preview.transform.SetParent(mapStorage.transform, false);
            SetField(mapStorage, "transform_MultiplayerLobby_SelectedMapPreview", preview.transform);
        });
        // The chat's scroll view and the content its message lines go under.
        scene.Wire<ScrollRect>(scrollRect =>
        {
            scrollRect.content = new GameObject("Content", typeof(RectTransform)).GetComponent<RectTransform>();
            scrollRect.content.SetParent(scrollRect.transform, false);
        });
        // An input field draws its own background image, which the setting rows tint, and holds
        // its placeholder text; a toggle draws its background image too.
        scene.Wire<TMPro.TMP_InputField>(inputField =>
        {
            inputField.gameObject.AddComponent<Image>();
            inputField.placeholder = new GameObject("Placeholder", typeof(RectTransform)).AddComponent<TMPro.TextMeshProUGUI>();
            inputField.placeholder.transform.SetParent(inputField.transform, false);
        });
        scene.Wire<Toggle>(toggle => toggle.gameObject.AddComponent<Image>());
        // A button shows its localized label.
        scene.Wire<UI_Button_ChangeColorOnPointerEnter>(button =>
        {
            if (button.GetComponentInChildren<TMPro.TMP_Text>() != null) return;
            var label = new GameObject("Label", typeof(RectTransform), typeof(TMPro.TextMeshProUGUI), typeof(I2.Loc.Localize));
            label.transform.SetParent(button.transform, false);
        });
        // In the lobby the options' main-menu object holds the menu's buttons, not the main menu.
        scene.Wire<Options_Main>(options => Object.DestroyImmediate(GetField<GameObject>(options, "obj_mainMenu").GetComponent<MainMenu>()));
        scene.Activate();
    }
}
