// Stand-in for UnityEngine's ScriptableObject, TextAsset and Resources (no asset files exist here: Resources finds the assets the host registers).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Reflection;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = "";
            Register(so);
            return so;
        }

        /// <summary>Registers a new asset object and runs Awake and OnEnable, as Unity does on creation.</summary>
        internal static void Register(ScriptableObject so)
        {
            Lifecycle.Others.Add(so);
            Lifecycle.Call(so, "Awake");
            if (!so.m_Destroyed) Lifecycle.Call(so, "OnEnable");
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        public TextAsset() : this("") { }
        public TextAsset(string text) { this.text = text; m_Bytes = System.Text.Encoding.UTF8.GetBytes(text); }
        public string text { get; }
        public byte[] bytes => m_Bytes;
    }

    public static class Resources
    {
        /// <summary>The assets by their path under a Resources folder, without extension (stand-in only: the host registers them).</summary>
        public static Dictionary<string, Object> Assets { get; } = new Dictionary<string, Object>();

        public static Object Load(string path) => Load<Object>(path);
        public static T Load<T>(string path) where T : Object => Assets.GetValueOrDefault(path) as T;
        public static Object[] LoadAll(string path) => LoadAll<Object>(path);
        /// <summary>The assets at the path and in the folder it names.</summary>
        public static T[] LoadAll<T>(string path) where T : Object =>
            Assets.Where(a => a.Key == path || a.Key.StartsWith(path.TrimEnd('/') + "/")).Select(a => a.Value).OfType<T>().ToArray();
    }
}
