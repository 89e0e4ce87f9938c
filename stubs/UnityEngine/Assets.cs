// Stand-in for UnityEngine's ScriptableObject, TextAsset and Resources (no asset files exist here: loads find nothing).
using System;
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
        public static Object Load(string path) => null;
        public static T Load<T>(string path) where T : Object => null;
        public static Object[] LoadAll(string path) => new Object[0];
        public static T[] LoadAll<T>(string path) where T : Object => new T[0];
    }
}
