/*
 * Builds notifications on one channel with the monitoring icon and shows them under two fixed ids.
 * ShowForegroundNotification makes the given service a foreground service under one id, and
 * Notificate posts under the other. Each new call replaces the notification already shown under
 * the same id.
 */
using Android.App;
using Android.Content;
using AndroidX.Core.App;
using Application = Android.App.Application;

namespace Beacons.Droid.DroidServices
{
    /// <summary>
    /// Notifications of the background monitoring service
    /// </summary>
    public static class ShowNotificationService
    {
        /// <summary>
        /// On Android 8 and later, notifications show only if a channel with this id exists.
        /// </summary>
        private const string ChannelId = "beacons_monitoring";
        private const int ForegroundNotificationId = 1;
        private const int CallNotificationId = 2;

        public static void ShowForegroundNotification(Service service, string title, string text)
        {
            // StartForeground requires a non-zero id, which ForegroundNotificationId meets.
            service.StartForeground(ForegroundNotificationId, Create(service, title, text));
        }

        public static Notification Notificate(string title, string text)
        {
            var notification = Create(Application.Context, title, text);
            // The notification is returned after it is posted.
            NotificationManagerCompat.From(Application.Context).Notify(CallNotificationId, notification);
            return notification;
        }

        private static Notification Create(Context context, string title, string text)
        {
            return new NotificationCompat.Builder(context, ChannelId)
                .SetContentTitle(title)
                .SetContentText(text)
                .SetSmallIcon(Resource.Drawable.ic_beacon_monitoring)
                .Build();
        }
    }
}
