/*
 * Forwards scroll events received by this object to a ScrollRect. Start uses the serialized
 * ScrollRect if one is set; otherwise it searches this object and then each parent up to the root,
 * and only warns if none is found. OnScroll takes BaseEventData, casts it to PointerEventData and
 * passes it on.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace pelverio {
    public class UI_ScrollableComponent : MonoBehaviour {
        [Header("This is set through code if not set in editor")]
        [SerializeField] private ScrollRect scrollRect;

        void Start() {
            if (scrollRect == null) {
                scrollRect = FindScrollRect(this.transform);
            }

            if (scrollRect == null) {
                Debug.LogWarning("<color=orange>UIBehaviour:</color> No ScrollRect found above " + name + " in the hierarchy");
            }
        }

        /// <summary>
        /// The starting transform is checked first, so a ScrollRect on this object wins over any
        /// ancestor. The method returns null once it passes the root without a match.
        /// </summary>
        ScrollRect FindScrollRect(Transform t) {
            while (t != null) {
                ScrollRect sr = t.GetComponent<ScrollRect>();
                if (sr != null)
                    return sr;
                t = t.parent;
            }
            return null;
        }

        // Rewired the scroll
        public void OnScroll(BaseEventData baseEventData) {
            // A failed cast gives null rather than throwing, so non-pointer event data is logged
            // and ignored.
            PointerEventData pointerEventData = baseEventData as PointerEventData;
            if (pointerEventData == null) {
                Debug.LogWarning("OnScroll: expected PointerEventData, got " + baseEventData.GetType().Name);
                return;
            };

            // This check catches the case where Start found no ScrollRect.
            if (scrollRect == null) {
                Debug.LogError("OnScroll scrollRect == null", gameObject);
                return;
            }
            scrollRect.OnScroll(pointerEventData);
        }
    }
}
