// Stand-in for the OneSignal SDK: it records and prints what it is sent.
using UnityEngine;

public class OSNotificationOpenedResult { }

public static class OneSignal
{
    public delegate void NotificationOpened(OSNotificationOpenedResult result);
    public enum OSInFocusDisplayOption { None, InAppAlert, Notification }

    public static OSInFocusDisplayOption inFocusDisplayType { get; set; }

    public class UnityBuilder
    {
        internal string appId;
        internal NotificationOpened opened;

        /// <summary>
        /// Stored but never called; OneSignal calls it for each opened notification.
        /// </summary>
        public UnityBuilder HandleNotificationOpened(NotificationOpened handler) { opened = handler; return this; }
        public void EndInit() => Engine.Print("[onesignal] started for app " + appId);
    }

    public static UnityBuilder StartInit(string appID) => new UnityBuilder { appId = appID };
}
