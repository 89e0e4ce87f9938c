// The start: does the engine's part and no more. It runs the [RuntimeInitializeOnLoadMethod] methods,
// creates what the boot scene holds, loads the main menu and runs the frame loop; the log goes to the console.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>Frames the start runs when no number is given (ten seconds of game time).</summary>
    const int DefaultFrames = 600;

    public static int Main(string[] args)
    {
        int frames = args.Select(a => int.TryParse(a, out int n) ? n : -1).FirstOrDefault(n => n >= 0, DefaultFrames);
        Boot.Start();
        EngineLoop.RunFrames(frames);
        Debug.Log("[Host] ran " + Time.frameCount + " frames" + (EngineLoop.QuitRequested ? " (the game quit)" : ""));
        return 0;
    }
}

/// <summary>What Unity does before the first frame: the load-time methods, the boot scene, the first scene.</summary>
public static class Boot
{
    /// <summary>The classes the boot scene holds, in the order the scene creates them.</summary>
    public static readonly string[] BootClasses =
    {
        "GameMaster", "SteamManager", "AchievementManager", "SO_WeaponLibrary", "AudioManager", "LoadingScreen_UI",
        "ScreenMessagesUIManager", "Pause_and_Time_Manager", "pelverio.GameMaster_ErrorHandler",
        "pelverio.SpacecraftTexture_Manager", "Texture2DManager", "NetworkMaster", "NetworkRoomManagerExt",
        "SteamLobbyManager_Heathen", "SteamEventCalls_Lobby", "pelverio.Player_Input_Manager", "LocalizationMaster",
        "pelverio.EasyFeedback_Customized", "MainMenu", "MapStorageManager",
    };

    public static Assembly GameAssembly => typeof(FinalSettings).Assembly;

    public static void Start()
    {
        RunRuntimeInitializeMethods();
        string[] missing = BootClasses.Where(n => GameAssembly.GetType(n) == null).ToArray();
        if (missing.Length > 0)
            Debug.LogWarning("[Host] boot classes still out of the build: " + string.Join(", ", missing));
        SceneManager.LoadScene(FinalSettings.sceneName_mainMenu);
    }

    /// <summary>Runs every [RuntimeInitializeOnLoadMethod] of the game in Unity's order of load types.</summary>
    public static void RunRuntimeInitializeMethods()
    {
        var methods = GameAssembly.GetTypes()
            .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            .Select(m => (method: m, attribute: m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>()))
            .Where(p => p.attribute != null)
            .OrderBy(p => LoadOrder(p.attribute.loadType));
        foreach (var p in methods)
            p.method.Invoke(null, null);
    }

    static int LoadOrder(RuntimeInitializeLoadType type)
    {
        switch (type)
        {
            case RuntimeInitializeLoadType.SubsystemRegistration: return 0;
            case RuntimeInitializeLoadType.AfterAssembliesLoaded: return 1;
            case RuntimeInitializeLoadType.BeforeSplashScreen: return 2;
            case RuntimeInitializeLoadType.BeforeSceneLoad: return 3;
            default: return 4;
        }
    }
}
