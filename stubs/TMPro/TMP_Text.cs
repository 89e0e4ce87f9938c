// Stand-in for TextMeshPro's text components: the text and its settings are kept, nothing is laid out or drawn.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public enum TextAlignmentOptions
    {
        TopLeft = 257, Top = 258, TopRight = 260,
        Left = 513, Center = 514, Right = 516,
        BottomLeft = 1025, Bottom = 1026, BottomRight = 1028
    }

    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] protected string m_text = string.Empty;

        public virtual string text
        {
            get => m_text;
            set => m_text = value;
        }

        public TextAlignmentOptions alignment = TextAlignmentOptions.TopLeft;

        /// <summary>No glyphs are laid out here, so the text takes no space.</summary>
        public Bounds textBounds => new Bounds(Vector3.zero, Vector3.zero);

        public void SetText(string sourceText) => text = sourceText;

        public void ForceMeshUpdate() { }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
