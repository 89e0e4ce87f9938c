using UnityEngine;
using UnityEngine.Events;

namespace pelverio
{
    /// <summary>
    /// Scene component that forwards a GameEvent_Syderex raise to the UnityEvent set up in the
    /// inspector.
    /// </summary>
    public class GameEventListener_Syderex : MonoBehaviour
    {
        [Header("Game Event Listener")]
        public GameEvent_Syderex gameEvent;
        public UnityEvent response;


        private void OnEnable()
        {
            // gameEvent must be assigned before the object is enabled, or registering throws.
            gameEvent.RegisterListener(this);
        }

        private void OnDisable()
        {
            gameEvent.UnregisterListener(this);
        }

        public void OnEventRaised()
        {
            response.Invoke();
        }
    }
}
