/*
 * Initializes the OneSignal push SDK when this component starts, registering a handler for opened
 * notifications and setting how notifications show while the app is in focus.
 */
using UnityEngine;
using UnityEngine.UI;

public class OneSignalManager : MonoBehaviour
{
    void Start()
    {
        OneSignal.StartInit("YOUR_ONESIGNAL_APP_ID", null)
                 .HandleNotificationOpened(HandleNotificationOpened)
                 .EndInit();
        // Notifications that arrive while the app is in the foreground are shown as ordinary
        // notifications.
        OneSignal.inFocusDisplayType = OneSignal.OSInFocusDisplayOption.Notification;
    }

    static OneSignal.NotificationOpened notificationOpenCallback;

    private static void HandleNotificationOpened(OSNotificationOpenedResult result)
    {
    }
}
