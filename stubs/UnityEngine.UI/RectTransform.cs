// Stand-in for UnityEngine.RectTransform: the UI rectangle maths (anchors, pivot, size, corners) done for real.
namespace UnityEngine
{
    /// <summary>
    /// A Transform with a rectangle: anchors in the parent's rectangle, a pivot and a size. The anchored
    /// position is read from and written to the local position, as Unity does.
    /// </summary>
    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }

        private Vector2 anchorMinValue = new Vector2(0.5f, 0.5f);
        private Vector2 anchorMaxValue = new Vector2(0.5f, 0.5f);
        private Vector2 pivotValue = new Vector2(0.5f, 0.5f);

        public Vector2 sizeDelta = new Vector2(100f, 100f);

        private Rect parentRect => parent is RectTransform parentRectTransform ? parentRectTransform.rect : new Rect(0f, 0f, 0f, 0f);

        /// <summary>Where the anchors put the pivot when the anchored position is zero, in the parent's space.</summary>
        private Vector2 anchorReferencePoint
        {
            get
            {
                Rect p = parentRect;
                return new Vector2(
                    p.x + p.width * (anchorMinValue.x + (anchorMaxValue.x - anchorMinValue.x) * pivotValue.x),
                    p.y + p.height * (anchorMinValue.y + (anchorMaxValue.y - anchorMinValue.y) * pivotValue.y));
            }
        }

        public Vector2 anchoredPosition
        {
            get
            {
                // The anchored position is worked out again from the stored local position on each
                // read, so when the parent's rectangle changes, the anchored position changes and
                // the object stays put. Unity keeps the anchored position and moves the object
                // instead. For example, take a parent 200 wide with pivot 0.5 and a child with
                // both x anchors at 1: the reference x is 100. If the parent grows to 400, the
                // reference x becomes 200, so a child at local x 100 now reads -100 here, while
                // Unity would keep 0 and move it to x 200.
                Vector3 local = localPosition;
                Vector2 reference = anchorReferencePoint;
                return new Vector2(local.x - reference.x, local.y - reference.y);
            }
            set
            {
                Vector2 reference = anchorReferencePoint;
                localPosition = new Vector3(reference.x + value.x, reference.y + value.y, localPosition.z);
            }
        }

        public Vector3 anchoredPosition3D
        {
            get { Vector2 a = anchoredPosition; return new Vector3(a.x, a.y, localPosition.z); }
            set { anchoredPosition = new Vector2(value.x, value.y); localPosition = new Vector3(localPosition.x, localPosition.y, value.z); }
        }

        public Vector2 anchorMin
        {
            get => anchorMinValue;
            set { Vector2 kept = anchoredPosition; anchorMinValue = value; anchoredPosition = kept; }
        }

        public Vector2 anchorMax
        {
            get => anchorMaxValue;
            set { Vector2 kept = anchoredPosition; anchorMaxValue = value; anchoredPosition = kept; }
        }

        public Vector2 pivot
        {
            get => pivotValue;
            set { Vector2 kept = anchoredPosition; pivotValue = value; anchoredPosition = kept; }
        }

        /// <summary>The rectangle in local space: the pivot is the origin.</summary>
        public Rect rect
        {
            get
            {
                Rect p = parentRect;
                float width = sizeDelta.x + p.width * (anchorMaxValue.x - anchorMinValue.x);
                float height = sizeDelta.y + p.height * (anchorMaxValue.y - anchorMinValue.y);
                return new Rect(-pivotValue.x * width, -pivotValue.y * height, width, height);
            }
        }

        public Vector2 offsetMin
        {
            get { Vector2 a = anchoredPosition; return new Vector2(a.x - sizeDelta.x * pivotValue.x, a.y - sizeDelta.y * pivotValue.y); }
            set
            {
                Vector2 current = offsetMin;
                Vector2 change = new Vector2(value.x - current.x, value.y - current.y);
                sizeDelta = new Vector2(sizeDelta.x - change.x, sizeDelta.y - change.y);
                Vector2 a = anchoredPosition;
                anchoredPosition = new Vector2(a.x + change.x * (1f - pivotValue.x), a.y + change.y * (1f - pivotValue.y));
            }
        }

        public Vector2 offsetMax
        {
            get { Vector2 a = anchoredPosition; return new Vector2(a.x + sizeDelta.x * (1f - pivotValue.x), a.y + sizeDelta.y * (1f - pivotValue.y)); }
            set
            {
                Vector2 current = offsetMax;
                Vector2 change = new Vector2(value.x - current.x, value.y - current.y);
                sizeDelta = new Vector2(sizeDelta.x + change.x, sizeDelta.y + change.y);
                Vector2 a = anchoredPosition;
                anchoredPosition = new Vector2(a.x + change.x * pivotValue.x, a.y + change.y * pivotValue.y);
            }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            Rect p = parentRect;
            if (axis == Axis.Horizontal)
                sizeDelta = new Vector2(size - p.width * (anchorMaxValue.x - anchorMinValue.x), sizeDelta.y);
            else
                sizeDelta = new Vector2(sizeDelta.x, size - p.height * (anchorMaxValue.y - anchorMinValue.y));
        }

        /// <summary>Bottom-left, top-left, top-right, bottom-right, in local space.</summary>
        public void GetLocalCorners(Vector3[] fourCornersArray)
        {
            // A null array or one shorter than four throws here, where Unity logs an error and
            // returns without writing.
            Rect r = rect;
            fourCornersArray[0] = new Vector3(r.x, r.y, 0f);
            fourCornersArray[1] = new Vector3(r.x, r.y + r.height, 0f);
            fourCornersArray[2] = new Vector3(r.x + r.width, r.y + r.height, 0f);
            fourCornersArray[3] = new Vector3(r.x + r.width, r.y, 0f);
        }

        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            GetLocalCorners(fourCornersArray);
            for (int i = 0; i < 4; i++) fourCornersArray[i] = TransformPoint(fourCornersArray[i]);
        }
    }
}
