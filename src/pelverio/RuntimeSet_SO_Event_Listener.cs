/*
 * Scene component that, while enabled, subscribes to a runtime set's added and removed
 * notifications. It forwards each notification to its own inspector UnityEvent.
 */
using UnityEngine.Events;
using UnityEngine;

namespace pelverio
{
    public abstract class RuntimeSet_SO_Event_Listener<T> : MonoBehaviour
    {
        /// <summary>
        /// Must be assigned before the component is enabled, since OnEnable registers with it
        /// straight away. Responses get no argument, so they must read the set's Items to learn
        /// what changed.
        /// </summary>
        public RuntimeSet_SO<T>  runtimeSet_SO;
        public UnityEvent response_Item_Added;
        public UnityEvent response_Item_Removed;

        private void OnEnable()
        {
            runtimeSet_SO.RegisterListener_Item_Added(this);
            runtimeSet_SO.RegisterListener_Item_Removed(this);
        }

        private void OnDisable()
        {
            runtimeSet_SO.UnregisterListener_Item_Added(this);
            runtimeSet_SO.UnregisterListener_Item_Removed(this);
        }

        public void OnEventRaised_Item_Added()
        {
            response_Item_Added.Invoke();
        }
        
        public void OnEventRaised_Item_Removed()
        {
            response_Item_Removed.Invoke();
        }
    }
}
