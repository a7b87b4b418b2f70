/*
 * Lets MonoBehaviour code call this.RegisterListener and this.RemoveListener. Both forward to the
 * static Dispatcher, so listeners outlive the object unless they are removed.
 */
using UnityEngine;
using System;

namespace DevOne.Patterns
{
    public static class DispatcherExtension
    {
        public static void RegisterListener(this MonoBehaviour mon, EventID eventID, Action<object> callBack)
        {
            Dispatcher.RegisterListener(eventID, callBack); 
        }

        public static void RemoveListener(this MonoBehaviour mon, EventID eventID, Action<object> callBack)
        {
            Dispatcher.RemoveListener(eventID, callBack);
        }
    }
}
