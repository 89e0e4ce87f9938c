using UnityEngine;

namespace pelverio
{
    /// <summary>
    /// Base of the colour assigners: holds the colour a UI element should take and hands it to
    /// AssignColor, which each subclass applies to its own component (Graphic, Image, Renderer).
    /// </summary>
    public abstract class UI_ColorReference_ColorAssigner : MonoBehaviour
    {
        [SerializeField] private Color color_reference = Color.white;

        private void Awake()
        {
            AssignColor(color_reference);
        }

        protected abstract void AssignColor(Color color);
    }
}
