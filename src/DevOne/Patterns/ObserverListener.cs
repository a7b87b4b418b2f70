using UnityEngine;
using UnityEngine.Events;

namespace DevOne.Patterns
{
    public class ObserverListener : MonoBehaviour
    {
        public EventID eventID;
        public UnityEvent funEvent;

        private void Awake()
        {
            // Registered in Awake and removed in OnDestroy, so a destroyed object is never called.
            Dispatcher.RegisterListener(eventID, OnCallBack);
        }

        private void OnDestroy()
        {
            Dispatcher.RemoveListener(eventID, OnCallBack);
        }

        private void OnCallBack(object obj)
        {
            funEvent.Invoke();
        }
    }
}
