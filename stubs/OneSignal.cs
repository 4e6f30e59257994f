// Stand-in for the OneSignal push SDK, not the SDK: no push service is reached. EndInit prints
// the app id; no notification arrives here.
using System;

public class OSNotificationOpenedResult
{
}

public class OneSignal
{
    public enum OSInFocusDisplayOption { None, InAppAlert, Notification }

    public delegate void NotificationOpened(OSNotificationOpenedResult result);

    public static OSInFocusDisplayOption inFocusDisplayType;

    public static Builder StartInit(string appId, string googleProjectNumber)
    {
        return new Builder(appId);
    }

    public class Builder
    {
        readonly string appId;

        public Builder(string appId)
        {
            this.appId = appId;
        }

        public Builder HandleNotificationOpened(NotificationOpened handler)
        {
            return this;
        }

        public void EndInit()
        {
            Console.WriteLine("[push] init " + appId);
        }
    }
}
