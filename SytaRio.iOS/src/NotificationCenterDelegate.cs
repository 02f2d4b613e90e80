using System;
using UserNotifications;

namespace SytaRio.iOS
{
    /// <summary>
    /// Lets the tracking alerts show, with their sound, while the app is in the foreground.
    /// </summary>
    public class NotificationCenterDelegate : UNUserNotificationCenterDelegate
    {
        public override void WillPresentNotification(UNUserNotificationCenter center, UNNotification notification, Action<UNNotificationPresentationOptions> completionHandler)
        {
            completionHandler(UNNotificationPresentationOptions.Alert | UNNotificationPresentationOptions.Sound);
        }
    }
}
