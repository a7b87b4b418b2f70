/*
 * Starts OneSignal push notifications when the scene starts, and shows notifications that arrive
 * while the app is in focus as normal notifications.
 */
using UnityEngine;

public class OneSignController : MonoBehaviour
{
    public const string ID = "YOUR_ONESIGNAL_APP_ID";
    static OneSignal.NotificationOpened np;
    void Start()
    {
        OneSignal.StartInit(ID)
          .HandleNotificationOpened(HandleNotificationOpened)
          .EndInit();
        OneSignal.inFocusDisplayType = OneSignal.OSInFocusDisplayOption.Notification;
    }

    // Gets called when the player opens the notification.
    static void HandleNotificationOpened(OSNotificationOpenedResult result)
    {
    }
}
