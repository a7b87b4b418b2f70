/*
 * A global publish-subscribe hub keeps callbacks for each EventID in a static dictionary.
 * PostEvent calls every callback for that ID in registration order, passing the given object, and
 * RemoveListener takes one callback out.
 */
using System.Collections.Generic;
using System;

namespace DevOne.Patterns
{
    public static class Dispatcher
    {
        public static Dictionary<EventID, List<Action<object>>> actionDic = new Dictionary<EventID, List<Action<object>>>();

        public static void RegisterListener(EventID eventID, Action<object> callBack)
        {
            if (actionDic.ContainsKey(eventID))
            {
                // Duplicates are kept, so a callback registered twice runs twice on each post.
                actionDic[eventID].Add(callBack);
            }
            else
            {
                UnityEngine.Debug.Log("Add event : " + eventID);
                actionDic.Add(eventID, new List<Action<object>>() { callBack });
            }
        }

        public static void PostEvent (EventID eventID, object paramet)
        {
            if (actionDic.ContainsKey(eventID))
            {
                // A copy is walked, so a callback may add or remove a listener for this event.
                foreach(Action<object> call in actionDic[eventID].ToArray())
                {
                    call(paramet);
                }
            }
        }

        public static void RemoveListener(EventID eventID, Action<object> callBack)
        {
            if(actionDic.ContainsKey (eventID))
            {
                // List.Remove drops only the first matching entry, and the ID stays in the
                // dictionary even when its list becomes empty.
                actionDic[eventID].Remove(callBack);
            }
        }
    }
}
