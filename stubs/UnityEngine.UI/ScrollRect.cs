// Stand-in for UnityEngine.UI.ScrollRect: vertical scrolling of the content inside the viewport, clamped, done for real.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour, IScrollHandler
    {
        public RectTransform content;
        public RectTransform viewport;
        public float scrollSensitivity = 1f;

        private RectTransform viewRect => viewport != null ? viewport : transform as RectTransform;

        /// <summary>Bottom edge of the content in the view's space (the content is a child of the view).</summary>
        private float contentMinY => content.localPosition.y + content.rect.y;

        /// <summary>0 = content scrolled to its bottom, 1 = to its top.</summary>
        public float verticalNormalizedPosition
        {
            get
            {
                Rect view = viewRect.rect;
                float hidden = content.rect.height - view.height;
                if (hidden <= 0f) return view.y > contentMinY ? 1f : 0f;
                return (view.y - contentMinY) / hidden;
            }
            set
            {
                Rect view = viewRect.rect;
                float hidden = content.rect.height - view.height;
                float newContentMinY = view.y - value * hidden;
                Vector3 local = content.localPosition;
                content.localPosition = new Vector3(local.x, local.y + newContentMinY - contentMinY, local.z);
            }
        }

        /// <summary>A wheel step moves the content by scrollSensitivity, kept inside the view.</summary>
        public virtual void OnScroll(PointerEventData data)
        {
            if (content == null) return;
            float delta = data.scrollDelta.y;
            if (Mathf.Abs(data.scrollDelta.x) > Mathf.Abs(delta)) delta = data.scrollDelta.x;
            Vector3 local = content.localPosition;
            content.localPosition = new Vector3(local.x, local.y - delta * scrollSensitivity, local.z);
            float hidden = content.rect.height - viewRect.rect.height;
            verticalNormalizedPosition = hidden > 0f ? Mathf.Clamp01(verticalNormalizedPosition) : 1f;
        }
    }
}
