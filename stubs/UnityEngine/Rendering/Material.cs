// Stand-in for UnityEngine.Material: its named shader properties kept as set (no shader runs here).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, object> m_Properties = new Dictionary<string, object>();

        public Material(Material source)
        {
            name = source.name;
            foreach (KeyValuePair<string, object> property in source.m_Properties) m_Properties[property.Key] = property.Value;
        }

        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }

        public void SetFloat(string name, float value) => m_Properties[name] = value;
        public void SetColor(string name, Color value) => m_Properties[name] = value;
        Color GetColor(string name) => m_Properties.TryGetValue(name, out object v) && v is Color c ? c : default;
        public void SetVector(string name, Vector4 value) => m_Properties[name] = value;
        public void SetTexture(string name, Texture value) => m_Properties[name] = value;
        Texture GetTexture(string name) => m_Properties.TryGetValue(name, out object v) ? v as Texture : null;

        /// <summary>Readies the material for the immediate-mode GL calls that follow; there is no GPU, so it always succeeds.</summary>
        public bool SetPass(int pass) => true;
    }
}
