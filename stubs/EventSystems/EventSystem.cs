// Stand-in for UnityEngine.EventSystems: the event system, its event data and the input module's scroll reading; no pointer raycasts run here.
using UnityEngine;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
    }

    /// <summary>Keeps the selected object and tells the old one it was deselected and the new one it was selected.</summary>
    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }

        public GameObject currentSelectedGameObject { get; private set; }

        public BaseInputModule currentInputModule => GetComponent<BaseInputModule>();

        private void OnEnable()
        {
            if (current == null) current = this;
        }

        private void OnDisable()
        {
            if (current == this) current = null;
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            if (currentSelectedGameObject == selected) return;
            var eventData = new BaseEventData(this);
            GameObject previous = currentSelectedGameObject;
            currentSelectedGameObject = selected;
            if (previous != null)
                foreach (IDeselectHandler handler in previous.GetComponents<IDeselectHandler>()) handler.OnDeselect(eventData);
            if (selected != null)
                foreach (ISelectHandler handler in selected.GetComponents<ISelectHandler>()) handler.OnSelect(eventData);
        }
    }

    /// <summary>There is no mouse here: the wheel reads zero unless the host or a test sets it (stand-in-only setter).</summary>
    public class BaseInput : UIBehaviour
    {
        public virtual Vector2 mouseScrollDelta { get; set; }
    }

    public class BaseInputModule : UIBehaviour
    {
        private BaseInput inputValue;

        public BaseInput input
        {
            get
            {
                if (inputValue == null) inputValue = GetComponent<BaseInput>();
                if (inputValue == null) inputValue = gameObject.AddComponent<BaseInput>();
                return inputValue;
            }
        }
    }

    public class BaseEventData
    {
        private readonly EventSystem eventSystem;

        public BaseEventData(EventSystem eventSystem)
        {
            this.eventSystem = eventSystem;
        }

        public BaseInputModule currentInputModule => eventSystem.currentInputModule;
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0, Right = 1, Middle = 2 }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public InputButton button { get; set; }
        public Vector2 position { get; set; }
        public Vector2 scrollDelta { get; set; }
    }
}
