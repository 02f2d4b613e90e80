using Foundation;
using Microsoft.Extensions.Logging;
using SytaRio.Core;
using UIKit;

namespace SytaRio.iOS.Services
{
    /// <summary>
    /// Push messages through Apple's notification service: the device token comes back to the
    /// application delegate, which hands it to OnRegistered; a message that arrives while the app
    /// runs is shown in the app.
    /// </summary>
    public class iOSPushNotificationService : PushNotificationService
    {
        private const string _webUrlKey = "webUrl";

        public override void Register()
        {
            if (!IsPushNotificationServiceEnabled)
                return;

            UIApplication.SharedApplication.RegisterForRemoteNotifications();
            Logger.LogTrace("Registered for remote notifications.");
        }

        /// <summary>
        /// The alert of the message's "aps" entry (a text, or a dictionary with its body) and its
        /// web link; a message without an alert is ignored.
        /// </summary>
        public override void OnNotificationReceived(object notification)
        {
            Logger.LogTrace("Notification was received.");
            if (notification is not NSDictionary userInfo)
                return;

            var alert = (userInfo[new NSString("aps")] as NSDictionary)?[new NSString("alert")];
            var notificationMessage = (alert as NSDictionary)?[new NSString("body")]?.ToString() ?? (alert as NSString)?.ToString();
            if (string.IsNullOrEmpty(notificationMessage))
                return;

            var notificationWebUrl = userInfo[new NSString(_webUrlKey)]?.ToString() ?? string.Empty;
            Logger.LogTrace($"Notification payload. Alert: [{notificationMessage}] WebUrl: [{notificationWebUrl}]");
            ProcessInAppNotification(notificationMessage, notificationWebUrl);
        }
    }
}
