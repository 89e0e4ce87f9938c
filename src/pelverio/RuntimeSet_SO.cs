using System.Collections.Generic;
using UnityEngine;

namespace pelverio
{
    // RuntimeSet_SO does away with the need to setup individual Scriptable Objects and 
    // RuntimeSet_SO_Event_Listener components on each object that wants to be aware of changes.
    // Now one Scriptable Object can be added once and another scripts can be set up required for all
    // objects. They can then add and remove themselves as needed. In the case of event listeners they 
    // will only need to add their script componets, not another Scriptable Object instance.
    // The next benefit comes from the ability to then inspect the contents of the list in the editor
    // for debugging and keeping track of the list under different runtime conditions.


    public abstract class RuntimeSet_SO<T> : ScriptableObject
    {
        // This creates a generic class to create and store our objects and then can be access anywhere
        // by any of the game objects.


        public List<T> Items = new List<T>();


        /// <summary>
        /// Ignores an item already in the set, and the added event fires only when the list
        /// actually changes.
        /// </summary>
        public void Add(T t)
        {
            if (!Items.Contains(t))
            {
                Items.Add(t); // If this is the first time being added, add it to the list
                Raise_Item_Added();
            }
        }
            
        /// <summary>
        /// Removing an item that is not present does nothing and raises no event.
        /// </summary>
        public void Remove(T t)
        {
            if (Items.Contains(t))
            {
                Items.Remove(t); // Object is in the list so removed it.
                Raise_Item_Removed();
            }
        }


        // Item Added Observers
        private List<RuntimeSet_SO_Event_Listener<T>> listeners_Item_Added = new List<RuntimeSet_SO_Event_Listener<T>>();

        public void Raise_Item_Added()
        {
            // Iterated in reverse so listeners may unregister while the event is being raised.
            for (int i = listeners_Item_Added.Count - 1; i >= 0; i--)
            {
                listeners_Item_Added[i].OnEventRaised_Item_Added();
            }
        }

        /// <summary>
        /// Listeners are called with no argument; they must read Items to see what changed.
        /// </summary>
        public void RegisterListener_Item_Added(RuntimeSet_SO_Event_Listener<T> listener)
        {
            listeners_Item_Added.Add(listener);
        }

        public void UnregisterListener_Item_Added(RuntimeSet_SO_Event_Listener<T> listener)
        {
            listeners_Item_Added.Remove(listener);
        }

        // Item Removed Observers
        private List<RuntimeSet_SO_Event_Listener<T>> listeners_Item_Removed = new List<RuntimeSet_SO_Event_Listener<T>>();

        public void Raise_Item_Removed()
        {
            for (int i = listeners_Item_Removed.Count - 1; i >= 0; i--)
            {
                listeners_Item_Removed[i].OnEventRaised_Item_Removed();
            }
        }

        public void RegisterListener_Item_Removed(RuntimeSet_SO_Event_Listener<T> listener)
        {
            listeners_Item_Removed.Add(listener);
        }

        public void UnregisterListener_Item_Removed(RuntimeSet_SO_Event_Listener<T> listener)
        {
            listeners_Item_Removed.Remove(listener);
        }

    }
}
