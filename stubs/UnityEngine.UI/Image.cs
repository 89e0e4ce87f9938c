// Stand-in for UnityEngine.UI's Image and RawImage: the sprite or texture and the fill are kept, nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public bool preserveAspect;

        private float fillAmountValue = 1f;

        /// <summary>Clamped to 0..1, as Unity does.</summary>
        public float fillAmount
        {
            get => fillAmountValue;
            set => fillAmountValue = Mathf.Clamp01(value);
        }

        /// <summary>Sizes the rectangle to the sprite's pixel size.</summary>
        public void SetNativeSize()
        {
            if (sprite == null || rectTransform == null) return;
            rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
    }
}
