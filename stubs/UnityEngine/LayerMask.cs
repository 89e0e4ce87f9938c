// Stand-in for UnityEngine.LayerMask: the project's layer table is not here, so unknown layer names get free slots from 8 up.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly string[] s_BuiltIn = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
        static readonly List<string> s_Layers = new List<string>();

        int m_Mask;
        public int value { get => m_Mask; set => m_Mask = value; }
        public static implicit operator int(LayerMask mask) => mask.m_Mask;
        public static implicit operator LayerMask(int mask) => new LayerMask { m_Mask = mask };

        static LayerMask() => Reset();

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            int index = s_Layers.IndexOf(layerName);
            if (index >= 0) return index;
            // Unity returns -1 for any name missing from the project's layer table; this stub
            // returns -1 only once all 32 slots are in use.
            if (s_Layers.Count >= 32) return -1;
            s_Layers.Add(layerName);
            return s_Layers.Count - 1;
        }

        public static string LayerToName(int layer) => layer >= 0 && layer < s_Layers.Count ? s_Layers[layer] ?? "" : "";

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames) { int l = NameToLayer(n); if (l >= 0) mask |= 1 << l; }
            return mask;
        }

        internal static void Reset()
        {
            s_Layers.Clear();
            s_Layers.AddRange(s_BuiltIn);
            while (s_Layers.Count < 8) s_Layers.Add(null);
        }
    }
}
