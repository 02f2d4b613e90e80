/*
 * Implements the shared push notification base for Android, where clearing notifications cancels
 * every notification this app has posted through the system NotificationManager.
 */
using ALVETRA.Xamarin.Core;

namespace ALVETRA.Xamarin.Android.Services
{
    public class PushNotificationService : BasePushNotificationService
    {
        private bool _initialized;

        public override void ClearNotifications()
        {
            var notificationManager = (global::Android.App.NotificationManager)global::Android.App.Application.Context.GetSystemService(global::Android.App.Application.NotificationService);
            notificationManager.CancelAll();
        }
    }
}
