/*
 * Once at Start, sets the ScrollRect on the same GameObject to a scroll sensitivity of 500. If
 * there is no ScrollRect, it logs an error and changes nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace pelverio {
    public class UI_Scroll_Speed_Setter : MonoBehaviour {
        private float scrollSensitivity = 500;

        void Start() {
            ScrollRect scrollRect = transform.GetComponent<ScrollRect>();

            if (scrollRect == null) {
                Debug.LogError("ScrollRect scrollRect == null", gameObject);
                return;
            }

            scrollRect.scrollSensitivity = scrollSensitivity;
        }
    }
}
