// The start: does the engine's part and no more. Boot.Start builds the boot scene and loads the main menu,
// then the frame loop runs for the given frames (or a script's steps); the log goes to the console.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    /// <summary>Frames the start runs when no number is given (ten seconds of game time).</summary>
    const int DefaultFrames = 600;

    /// <summary>dotnet run --project host [frames] [--script steps.txt]</summary>
    public static int Main(string[] args)
    {
        int scriptIndex = Array.IndexOf(args, "--script");
        int frames = args.Where((a, i) => i != scriptIndex + 1 || scriptIndex < 0)
            .Select(a => int.TryParse(a, out int n) ? n : -1).FirstOrDefault(n => n >= 0, DefaultFrames);
        Boot.Start();
        if (scriptIndex >= 0) Script.Run(File.ReadAllLines(args[scriptIndex + 1]));
        EngineLoop.RunFrames(frames);
        Debug.Log("[Host] ran " + Time.frameCount + " frames" + (EngineLoop.QuitRequested ? " (the game quit)" : ""));
        return 0;
    }
}

/// <summary>
/// Steps a player would take, one a line: `frames N`, `call Type.Method arg...` (a public method of the live object
/// of that type, or a static one), `trigger Map/Action [value]` (an input action), `set Type.field value`;
/// `#` starts a comment. The result of a call is printed.
/// </summary>
public static class Script
{
    const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

    public static void Run(string[] lines)
    {
        foreach (string raw in lines)
        {
            string line = raw.Split('#')[0].Trim();
            if (line.Length == 0) continue;
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            Debug.Log("[Script] " + line);
            try { Step(words[0], words.Length > 1 ? words[1] : "", words.Skip(2).ToArray()); }
            catch (Exception e) { Debug.LogError("[Script] " + line + ": " + (e is TargetInvocationException ? e.InnerException : e)); }
        }
    }

    static void Step(string verb, string target, string[] args)
    {
        switch (verb)
        {
            case "frames":
                EngineLoop.RunFrames(int.Parse(target));
                return;
            case "trigger":
                string[] path = target.Split('/');
                Boot.Action(path[0], path[1]).Trigger(args.Length > 0 ? Value(args[0]) : true);
                return;
            case "call":
            case "set":
                int dot = target.LastIndexOf('.');
                Type type = Boot.GameAssembly.GetType(target.Substring(0, dot)) ?? Boot.GameAssembly.GetType("pelverio." + target.Substring(0, dot))
                    ?? throw new ArgumentException("no class " + target.Substring(0, dot));
                string member = target.Substring(dot + 1);
                object live = UnityEngine.Object.FindObjectOfType(type, true);
                if (verb == "set")
                {
                    FieldInfo field = type.GetField(member, Members) ?? throw new ArgumentException("no field " + target);
                    field.SetValue(field.IsStatic ? null : live, Convert(args[0], field.FieldType));
                    return;
                }
                MethodInfo method = type.GetMethods(Members).FirstOrDefault(m => m.Name == member && m.GetParameters().Length == args.Length)
                    ?? throw new ArgumentException("no method " + target + " with " + args.Length + " arguments");
                object[] values = method.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
                object result = method.Invoke(method.IsStatic ? null : live ?? throw new ArgumentException("no live " + type.Name), values);
                if (method.ReturnType != typeof(void)) Debug.Log("[Script] => " + result);
                return;
            default:
                throw new ArgumentException("unknown step " + verb);
        }
    }

    static object Value(string word) =>
        bool.TryParse(word, out bool b) ? b : float.TryParse(word, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float f) ? f : (object)word;

    static object Convert(string word, Type type)
    {
        if (word == "null") return null;
        if (type == typeof(string)) return word.Replace("\\s", " ");
        if (type.IsEnum) return Enum.Parse(type, word);
        return System.Convert.ChangeType(word, type, System.Globalization.CultureInfo.InvariantCulture);
    }
}
