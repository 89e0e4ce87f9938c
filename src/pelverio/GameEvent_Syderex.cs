/*
 * Event asset that listeners register with; Raise calls OnEventRaised on each registered listener.
 */
using System.Collections.Generic;
using UnityEngine;

namespace pelverio
{
    [CreateAssetMenu(fileName = "SO_GameEvent", menuName = "ScriptableObjects/GameEvent/GameEvent")]
    public class GameEvent_Syderex : ScriptableObject
    {
        private List<GameEventListener_Syderex> listeners = new List<GameEventListener_Syderex>();


        public void Raise()
        {
            // Walks backwards so that a listener unregistering during its response does not make
            // the loop skip another listener.
            for (int i = listeners.Count - 1; i >= 0; i--)
            {
                listeners[i].OnEventRaised();
            }
        }

        public void RegisterListener(GameEventListener_Syderex listener)
        {
            // Duplicates are not checked, so a listener added twice is called twice.
            listeners.Add(listener);
        }

        public void UnregisterListener(GameEventListener_Syderex listener)
        {
            listeners.Remove(listener);
        }
    }
}
