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
/// Steps a player would take, one a line (`#` starts a comment):
/// `frames N` runs N frames; `trigger Map/Action [value]` performs an input action (a button press when no value);
/// `call Type[i].member.Method arg...` calls a method of the live object of that class (the i-th one, or a static method),
/// reached through its fields, properties or methods without arguments (`member[i]`, `member[i,j]`: an element of it);
/// `set Type[i].member value` sets a field or property there; `get Type[i].member` prints it.
/// Arguments: numbers, true/false, enum names, null, text (`\s` for a space), `./path` for a path in the working directory,
/// `$` for the last call's result, `left`/`right` for a click of that mouse button.
/// A call's or get's result is printed and kept: `$` at the start of a path is that result (`call $.set_Item key value`).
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
            case "get":
                var (owner, type, member) = Walk(target);
                if (verb != "call")
                {
                    MemberInfo m = (MemberInfo)type.GetField(member, Members) ?? type.GetProperty(member, Members) ?? throw new ArgumentException("no field " + target);
                    if (verb == "get") Debug.Log("[Script] => " + (lastResult = m is FieldInfo g ? g.GetValue(owner) : ((PropertyInfo)m).GetValue(owner)));
                    else if (m is FieldInfo f) f.SetValue(owner, Convert(args[0], f.FieldType));
                    else ((PropertyInfo)m).SetValue(owner, Convert(args[0], ((PropertyInfo)m).PropertyType));
                    return;
                }
                MethodInfo method = type.GetMethods(Members).FirstOrDefault(m => m.Name == member && m.GetParameters().Length == args.Length)
                    ?? throw new ArgumentException("no method " + target + " with " + args.Length + " arguments");
                if (owner == null && !method.IsStatic) throw new ArgumentException("no live " + type.Name);
                object result = method.Invoke(owner, method.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray());
                if (method.ReturnType != typeof(void)) Debug.Log("[Script] => " + (lastResult = result));
                return;
            default:
                throw new ArgumentException("unknown step " + verb);
        }
    }

    /// <summary>What the last call or get returned: `$`.</summary>
    static object lastResult;

    /// <summary>Finds the class named at the start of the path, its live object, and walks the fields and properties between.</summary>
    static (object owner, Type type, string member) Walk(string target)
    {
        string[] parts = target.Split('.');
        for (int n = 1; n < parts.Length; n++)
        {
            string name = string.Join(".", parts.Take(n)), index = name.Contains('[') ? name.Split('[', ']')[1] : null;
            name = name.Split('[')[0];
            Type type = name == "$" ? lastResult?.GetType()
                : AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name) ?? a.GetType("pelverio." + name)).FirstOrDefault(t => t != null);
            if (type == null) continue;
            object owner = name == "$" ? lastResult : typeof(UnityEngine.Object).IsAssignableFrom(type)
                ? UnityEngine.Object.FindObjectsOfType(type).ElementAtOrDefault(index == null ? 0 : int.Parse(index)) : null;
            foreach (string part in parts.Skip(n).Take(parts.Length - n - 1))
            {
                string step = part.Split('[')[0];
                object next = type.GetField(step, Members)?.GetValue(owner) ?? type.GetProperty(step, Members)?.GetValue(owner)
                    ?? type.GetMethod(step, Members, Type.EmptyTypes)?.Invoke(owner, null) ?? throw new ArgumentException(step + " of " + type.Name + " is null or missing");
                // An element of an array or list: cells[11,11], list[0].
                int[] at = part.Contains('[') ? part.Split('[', ']')[1].Split(',').Select(int.Parse).ToArray() : null;
                if (at != null) next = next is Array array ? array.GetValue(at) : ((System.Collections.IList)next)[at[0]];
                (owner, type) = (next, next.GetType());
            }
            return (owner, type, parts[^1]);
        }
        throw new ArgumentException("no class in " + target);
    }

    static object Value(string word) =>
        bool.TryParse(word, out bool b) ? b : float.TryParse(word, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float f) ? f : (object)word;

    static object Convert(string word, Type type)
    {
        if (word == "null") return null;
        if (word == "$") return lastResult;
        // A click of the left or right mouse button, as the event trigger hands it on.
        if ((word == "left" || word == "right") && type.IsAssignableFrom(typeof(UnityEngine.EventSystems.PointerEventData)))
            return new UnityEngine.EventSystems.PointerEventData(null) { button = word == "left" ? UnityEngine.EventSystems.PointerEventData.InputButton.Left : UnityEngine.EventSystems.PointerEventData.InputButton.Right };
        if (type == typeof(string)) return word.StartsWith("./") ? Path.GetFullPath(word.Replace("\\s", " ")) : word.Replace("\\s", " ");
        if (type.IsEnum) return Enum.Parse(type, word);
        return System.Convert.ChangeType(word, type, System.Globalization.CultureInfo.InvariantCulture);
    }
}
