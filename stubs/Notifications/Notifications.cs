// Stand-in for the Area730 local-notification plugin (Android, and its iOS side): nothing reaches the phone; each call
// prints what would be scheduled (once, or repeating every so many seconds), cancelled or shown. The iOS permission
// is remembered for the run.
using UnityEngine;

namespace Area730.Notifications
{
    // What both sides print for a schedule.
    static class Printed
    {
        internal static void schedule(string os, int id, System.DateTime fire_time, long repeat_seconds, string title, string body, string sound)
        {
            Host.Log("notification: " + os + " #" + id + " at " + fire_time.ToString("yyyy-MM-dd HH:mm:ss") + (repeat_seconds > 0 ? " repeating every " + repeat_seconds + " s" : " once") + " \"" + title + "\" \"" + body + "\" sound " + sound);
        }
    }

    public static class AndroidNotifications
    {
        public static void scheduleNotification(int id, System.DateTime fire_time, long repeat_seconds, string title, string body, string sound)
        {
            Printed.schedule("Android", id, fire_time, repeat_seconds, title, body, sound);
        }

        public static void cancelNotification(int id)
        {
            Host.Log("notification: Android #" + id + " cancelled");
        }

        public static void showToast(string text)
        {
            Host.Log("toast: " + text);
        }
    }
}

namespace Area730.Notifications.IOS
{
    public static class IOSNotifications
    {
        static bool registered;

        static IOSNotifications()
        {
            Host.Resetting += () => { registered = false; };
        }

        public static bool isRegistered()
        {
            return registered;
        }

        public static void register()
        {
            registered = true;
            Host.Log("notification: iOS permission asked and given");
        }

        public static void scheduleNotification(int id, System.DateTime fire_time, long repeat_seconds, string title, string body, string sound)
        {
            Printed.schedule("iOS", id, fire_time, repeat_seconds, title, body, sound);
        }

        public static void cancelNotification(int id)
        {
            Host.Log("notification: iOS #" + id + " cancelled");
        }

        public static void showToast(string text)
        {
            Host.Log("toast: " + text);
        }
    }
}
