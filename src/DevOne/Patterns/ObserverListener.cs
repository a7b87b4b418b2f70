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
            // Registered in Awake and never removed, so the callback stays in the static list
            // after this object is destroyed.
            Dispatcher.RegisterListener(eventID, OnCallBack);
        }

        private void OnCallBack(object obj)
        {
            funEvent.Invoke();
        }
    }
}
