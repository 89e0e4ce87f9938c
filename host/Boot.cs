// What Unity does before the first frame: the load-time methods, the boot scene's objects, the first scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AeLa.EasyFeedback;
using HeathenEngineering.SteamworksIntegration;
using Mirror;
using pelverio;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

/// <summary>The start as the game has it; tests call Start and then drive the frames and the handlers.</summary>
public static class Boot
{
    public static Assembly GameAssembly => typeof(FinalSettings).Assembly;

    /// <summary>The control scripts on the input object and the action map whose actions each receives.</summary>
    static readonly (Type controls, string map)[] ControlMaps =
    {
        (typeof(Controls_MainMenu), Player_Input_Manager.STATIC_Action_Map_name_Main_Menu),
        (typeof(Controls_Tutorial), Player_Input_Manager.STATIC_Action_Map_name_Tutorial),
        (typeof(Controls_ShipBuilder), Player_Input_Manager.STATIC_Action_Map_name_Hangar),
        (typeof(Controls_MapMaker), Player_Input_Manager.STATIC_Action_Map_name_Map_Editor),
        (typeof(Controls_ServerList), Player_Input_Manager.STATIC_Action_Map_name_Server_List),
        (typeof(Controls_MultiplayerLobby), Player_Input_Manager.STATIC_Action_Map_name_Multiplayer_Lobby),
        (typeof(Controls_InGame), Player_Input_Manager.STATIC_Action_Map_name_In_Game_Controls),
        (typeof(Controls_Always_Enabled), Player_Input_Manager.STATIC_Action_Map_name_Always_Enabled),
        (typeof(Controls_DevInput), Player_Input_Manager.STATIC_Action_Map_name_Dev_Input),
    };

    /// <summary>The project's script execution order for the scripts that need one: a lobby settings row finds its control before
    /// the weapon panel above it sets the row's default (both when the lobby scene wakes).</summary>
    static readonly (Type script, int order)[] ScriptExecutionOrder = { (typeof(Lobby_Setting_Modified_Methods), -1) };

    /// <summary>Resets the engine and the game's singletons, then loads the main menu with the boot scene's objects (at the end of the next frame).</summary>
    /// <param name="seed">Where the random generator starts: Unity seeds it anew at each launch, the stand-in with 0 so runs repeat.</param>
    public static void Start(int seed = 0)
    {
        Stop();
        UnityEngine.Random.InitState(seed);
        foreach (var (script, order) in ScriptExecutionOrder) EngineLoop.ExecutionOrder[script] = order;
        Scenes.Register();
        RunRuntimeInitializeMethods();
        // The boot objects load with the first scene, so their Start sees the main menu as the active scene.
        Action mainMenu = SceneManager.SceneBuilders[FinalSettings.sceneName_mainMenu];
        SceneManager.SceneBuilders[FinalSettings.sceneName_mainMenu] = () =>
        {
            SceneManager.SceneBuilders[FinalSettings.sceneName_mainMenu] = mainMenu;
            BuildBootScene();
            mainMenu();
        };
        SceneManager.LoadScene(FinalSettings.sceneName_mainMenu);
    }

    /// <summary>Destroys everything and clears the engine's, the game's and Steam's in-process state (a test's end, or before a restart).</summary>
    public static void Stop()
    {
        NetworkManager.ResetStatics();
        EngineLoop.Reset();
        GameMaster.GM = null;
        GameMaster.isRunningInBatchMode = false;
        Player_Input_Manager.player_Input_Manager = null;
        LocalizationMaster.LM = null;
        EasyFeedback_Customized.easyFeedback_Customized = null;
        SceneLoader.SharedAssets.Clear();
        Steamworks.SteamStandIn.Reset();
    }

    /// <summary>Start, then runs frames until the main menu has started.</summary>
    public static void StartAndRun(int frames = 2, int seed = 0)
    {
        Start(seed);
        EngineLoop.RunFrames(frames);
    }

    /// <summary>The live object of a type (active or not), as the scene holds it.</summary>
    public static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>(true);

    /// <summary>What an inspector field of a scene object holds (the text field, button or panel the player sees).</summary>
    public static T Get<T>(object owner, string field) => (T)Scenes.GetField(owner, field);

    /// <summary>An action of the input asset, e.g. Action("Hangar", "Hangar_EscapeButton").</summary>
    public static InputAction Action(string map, string action) =>
        Find<PlayerInput>().actions.FindActionMap(map)?.FindAction(action) ?? throw new ArgumentException("no input action " + map + "/" + action);

    static void BuildBootScene()
    {
        SceneLoader.SharedAssets.Add(CreateInputActions());
        SceneLoader.SharedAssets.Add(RegisterTexturePack());
        var scene = new SceneLoader();
        scene.Add<GameMaster>();
        NetworkMaster networkMaster = scene.Add<NetworkMaster>(typeof(NetworkObjectSyncManager));
        networkMaster.prefab_NetworkRoomManagerExt = Scenes.NetworkRoomManagerPrefab();
        GameObject input = scene.Add("Player_Input_Manager", new[] { typeof(PlayerInput), typeof(Player_Input_Manager) }.Concat(ControlMaps.Select(c => c.controls)).ToArray());
        input.GetComponent<PlayerInput>().actions = (InputActionAsset)SceneLoader.SharedAssets[0];
        scene.Add<LocalizationMaster>();
        EasyFeedback_Customized feedback = scene.Add<EasyFeedback_Customized>();
        FeedbackForm form = scene.AddChild(feedback, "FeedbackForm", typeof(FeedbackForm)).GetComponent<FeedbackForm>();
        form.Form = (RectTransform)scene.AddChild(form, "Form", typeof(RectTransform)).transform;
        // The form's window holds the fields a player fills; its type is the game's own dropdown.
        form.TypeField = scene.AddChild(form.Form, "Type", typeof(RectTransform), typeof(TMP_Dropdown)).GetComponent<TMP_Dropdown>();
        form.TypeField.AddOptions(new List<string> { "Bug", "Feedback" });
        Scenes.SetField(feedback, "dropdown_Feedback_Type", form.TypeField);
        form.TitleField = scene.AddChild(form.Form, "Title", typeof(RectTransform), typeof(TMP_InputField)).GetComponent<TMP_InputField>();
        form.TextField = scene.AddChild(form.Form, "Text", typeof(RectTransform), typeof(TMP_InputField)).GetComponent<TMP_InputField>();
        Scenes.SetField(feedback, "feedbackForm", form);
        form.OnFormOpened.AddListener(feedback.On_Feedback_Window_Open);
        form.OnFormClosed.AddListener(feedback.On_Feedback_Window_Closed);
        form.OnSubmissionSucceeded.AddListener(feedback.OnSubmissionSucceeded);
        // Each achievement asset carries the API name its field is named after (ACH_LOSE_ALL_THRUSTERS: LOSE_ALL_THRUSTERS).
        scene.Wire<AchievementManager>(achievements =>
        {
            foreach (FieldInfo f in typeof(AchievementManager).GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.Name.StartsWith("ACH_")))
                ((AchievementObject)f.GetValue(achievements)).Id = f.Name.Substring(4);
        });
        scene.Activate();
    }

    /// <summary>The input asset: the ten action maps, each control script's On-methods as the actions of its map.</summary>
    static InputActionAsset CreateInputActions()
    {
        InputActionAsset asset = ScriptableObject.CreateInstance<InputActionAsset>();
        asset.AddActionMap(Player_Input_Manager.STATIC_Action_Map_name_No_Input);
        foreach (var (controls, mapName) in ControlMaps)
        {
            InputActionMap map = asset.AddActionMap(mapName);
            foreach (MethodInfo m in controls.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (m.Name.StartsWith("On") && m.GetParameters().Select(p => p.ParameterType).SequenceEqual(new[] { typeof(InputValue) }))
                    map.AddAction(m.Name.Substring(2), binding: DefaultKeys.FirstOrDefault(k => m.Name.EndsWith(k.Key)).Value, interactions: "press");
        }
        return asset;
    }

    /// <summary>The default spacecraft texture pack "OG", art kept under Resources, blank: its layout asset with one row for each
    /// placeable block type in the sheet that holds it, as BlockSettings tells them apart (a flipped block reuses its counterpart's
    /// row; a 2x2 fixture is one tile, drawn from its main cell; the preview sheet holds the 2x2 fixtures the resolver previews), and
    /// each sheet a blank texture the resolver cuts into one column of tiles, a row for each of the layout's rows (tilePixelSize_*).</summary>
    static SpacecraftTexturePackLayout_SO RegisterTexturePack()
    {
        var authored = ScriptableObject.CreateInstance<SpacecraftTexturePackLayout_SO>();
        short[] previewed = { BlockSettings.bigEngine_topLeft_main, BlockSettings.shieldGenerator_topLeft_main,
            BlockSettings.weaponSlot_topMounted_topLeft_main, BlockSettings.weaponSlot_sideMounted_left_topLeft_main };
        foreach (short id in BlockSettings.getList_AllBlockIDs().Where(id => !BlockSettings.isBlockFlipped((ENUM_ShipBlockID)id)))
        {
            var row = new SheetRowBaseDefinition { shipBlockID = (ENUM_ShipBlockID)id };
            (BlockSettings.isShipFixture2x2(id) ? authored.special2x2RowsBase : BlockSettings.isBlockSpecial(id) ? authored.special1x1RowsBase
                : BlockSettings.isBlockArmored(id) ? authored.armoredWallsRowsBase : authored.wallsRowsBase).Add(row);
            if (previewed.Contains(id)) authored.special2x2PreviewRowsBase.Add(row);
        }
        // The asset as a scene loads it: its authored rows are read before its OnEnable adds the damaged rows.
        SpacecraftTexturePackLayout_SO layout = UnityEngine.Object.Instantiate(authored);
        foreach (var (sheet, tile, rows) in new[] { ("Walls", 64, layout.WallsRowsExpanded), ("ArmoredWalls", 64, layout.ArmoredWallsRowsExpanded),
            ("Special_1x1", 64, layout.Special1x1RowsExpanded), ("Special_2x2", 128, layout.Special2x2RowsExpanded), ("Special_2x2_Preview", 128, layout.Special2x2PreviewRowsExpanded) })
            Resources.Assets["SpacecraftTexturePacks/OG/" + sheet] = new Texture2D(tile, tile * rows.Count);
        return layout;
    }

    /// <summary>The default keys of the actions the options rebind and of Escape. The code shows a key without its interaction's
    /// word ("Press Tab" as "Tab"), so each is pressed; the scoreboard is on Tab, as the code's comments have it.</summary>
    static readonly Dictionary<string, string> DefaultKeys = new Dictionary<string, string>
    {
        { "EscapeButton", "<Keyboard>/escape" }, { "InGame_ShowScoreboard", "<Keyboard>/tab" }, { "InGame_ToggleSelectShipMenu", "<Keyboard>/b" },
        { "InGame_ActivateSelfDestruct", "<Keyboard>/x" }, { "Hangar_Inventory_rotateLeft", "<Keyboard>/q" }, { "Hangar_Inventory_rotateRight", "<Keyboard>/e" },
        { "Hangar_Inventory_flipVertically", "<Keyboard>/v" }, { "Hangar_Inventory_flipHorizontally", "<Keyboard>/h" },
    };

    static readonly RuntimeInitializeLoadType[] LoadOrder =
    {
        RuntimeInitializeLoadType.SubsystemRegistration, RuntimeInitializeLoadType.AfterAssembliesLoaded,
        RuntimeInitializeLoadType.BeforeSplashScreen, RuntimeInitializeLoadType.BeforeSceneLoad, RuntimeInitializeLoadType.AfterSceneLoad,
    };

    /// <summary>Runs every [RuntimeInitializeOnLoadMethod] of the game in Unity's order of load types.</summary>
    public static void RunRuntimeInitializeMethods()
    {
        var methods = GameAssembly.GetTypes()
            .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            .Select(m => (method: m, attribute: m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>()))
            .Where(p => p.attribute != null)
            .OrderBy(p => Array.IndexOf(LoadOrder, p.attribute.loadType));
        foreach (var p in methods)
            p.method.Invoke(null, null);
    }
}
