/*
 * Implements TrackingService for iOS. It reports location permission and platform support, and it
 * starts and stops the singleton services for itinerary, bus-stop, recent-stop and beacon-health
 * tracking. It also shows local notifications, plays vibration patterns, and registers a "Review
 * arrivals" notification action. Notifications carry StopId, RouteId and Cardinal in UserInfo.
 * PerformActionFromNotification reads these back when the user taps a notification or the app is
 * launched from one, then calls ReviewArrivalsFromSystemNotification.
 */
using AudioToolbox;
using CoreLocation;
using Foundation;
using System.Threading.Tasks;
using SytaRio.Core;
using SytaRio.Core.Entities;
using UIKit;
using UserNotifications;

namespace SytaRio.iOS
{
    public class iOSTrackingService : TrackingService
    {
        /// <summary>
        /// Holds the last scheduled notification, so that the next one can cancel it before being
        /// scheduled.
        /// </summary>
        private UILocalNotification _currentNotification;

        public override bool IsPlatformForRecentStopTrackingSupported
        {
            // Recent-stop tracking needs iOS 11.1 or later.
            get { return UIDevice.CurrentDevice.CheckSystemVersion(11, 1); }
        }
        public override bool IsMonitoringGranted
        {
            // Bluetooth always reports granted on iOS, so the result here depends only on
            // background location.
            get { return IsBackgroundLocationGranted && IsBluetoothScanGranted;}
        }
        public override bool IsBackgroundLocationGranted
        {
            get
            {
                // Only "Always" authorization counts; "When In Use" yields false even when
                // location services are on.
                return CLLocationManager.LocationServicesEnabled && CLLocationManager.Status == CLAuthorizationStatus.AuthorizedAlways;
            }
        }
        public override bool IsBluetoothScanGranted
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// When force is true, monitoring is started; otherwise it is restarted. Both are skipped
        /// when recent-stop monitoring is unavailable.
        /// </summary>
        protected override void RestartRecentStopsMonitoringService(bool force)
        {
            Log($"[RecentStopsMonitoringService]. force: {force}");

            if (IsRecentStopsMonitoringAvailable)
            {
                Log("[RecentStopsMonitoringService]. IsRecentStopsMonitoringAvailable");
                if (force)
                {
                    RecentStopsMonitoringService.Instance.StartMonitoring();
                    Log("[RecentStopsMonitoringService.StartMonitoring]");
                }
                else
                {
                    RecentStopsMonitoringService.Instance.RestartMonitoring();
                    Log("[RecentStopsMonitoringService.RestartMonitoring]");
                }
            }

            Log("[RecentStopsMonitoringService]. Finish");
        }
        protected override void StopRecentStopsTrackingService()
        {
            Log("[StopRecentStopsTrackingService]");
            // Stopping checks the same availability flag as starting, so nothing is stopped when
            // monitoring is unavailable.
            if (IsRecentStopsMonitoringAvailable)
            {
                RecentStopsMonitoringService.Instance.StopMonitoring();
                Log("[RecentStopsMonitoringService.StopMonitoring]");
            }
            Log("[StopRecentStopsTrackingService]. Finish");
        }
        /// <summary>
        /// Unlike the recent-stop service, the itinerary, bus-stop and beacon-health services are
        /// started and stopped with no availability check.
        /// </summary>
        protected override void StartItineraryTrackingService()
        {
            ItineraryTrackingService.Instance.StartTracking();
            Log("[StartItineraryTrackingService]");
        }
        protected override void StopItineraryTrackingService()
        {
            ItineraryTrackingService.Instance.StopTracking();
            Log("[StopItineraryTrackingService]");
        }
        protected override void StartBusStopTrackingService()
        {
            BusStopTrackingService.Instance.StartTracking();
            Log("[StartBusStopTrackingService]");
        }
        protected override void StopBusStopTrackingService()
        {
            BusStopTrackingService.Instance.StopTracking();
            Log("[StopBusStopTrackingService]");
        }
        protected override void StartBeaconHealthTracking()
        {
            BeaconHealthService.Instance.Start();
            Log("[StartBeaconHealthTracking]");
        }

        /// <summary>
        /// Replaces any earlier notification. Both delivered notifications and the last scheduled
        /// one are cleared before the new one fires at once. A null data argument only logs.
        /// </summary>
        protected override void ShowOutOfAppNotification(Notification data)
        {
            Log("Show out-of-app notification");

            if(data == null)
            {
                Log("ShowOutOfAppNotification data NULL");
                return;
            }

            CancelCurrentNotification();

            var notification = new UILocalNotification
            {
                FireDate = NSDate.Now,
                TimeZone = NSTimeZone.DefaultTimeZone
            };

            notification.AlertTitle = data.Title;
            notification.AlertBody = data.Message;
            notification.SoundName = UILocalNotification.DefaultSoundName;

            // Only notifications that carry a schedule get the category and UserInfo. That is what
            // lets the registered action and PerformActionFromNotification find the stop.
            if(data.StopSchedule != null)
            {
                // Must match the category identifier that SetupNotificationSettings registers.
                notification.Category = "ReviewArrivalsCategoryId";

                // These keys are the same ones PerformActionFromNotification reads back.
                var userInfo = new NSMutableDictionary
                {
                    { new NSString("StopId"), new NSString(data.StopSchedule.StopId) },
                    { new NSString("RouteId"), new NSString(data.StopSchedule.RouteId) },
                    { new NSString("Cardinal"), new NSString(data.StopSchedule.Cardinal) }
                };
                notification.UserInfo = userInfo;
            }

            UIApplication.SharedApplication.ScheduleLocalNotification(notification);

            // Stored after scheduling, so CancelCurrentNotification can cancel it on the next
            // call.
            _currentNotification = notification;
        }

        /// <summary>
        /// Other vibration types do nothing and complete at once.
        /// </summary>
        protected override async Task Vibrate(VibrationType vibration)
        {
            Log($"[Vibrate] vibration: {vibration}");

            switch (vibration)
            {
                case VibrationType.SlowPulse:
                case VibrationType.FasterPulse:
                    await SystemSound.Vibrate.PlaySystemSoundAsync();
                    break;
                // The final pulse plays the vibration sound four times in a row, each awaited, and
                // the faster pulse is the same as the slow one.
                case VibrationType.FinalPulse:
                    await SystemSound.Vibrate.PlaySystemSoundAsync();
                    await SystemSound.Vibrate.PlaySystemSoundAsync();
                    await SystemSound.Vibrate.PlaySystemSoundAsync();
                    await SystemSound.Vibrate.PlaySystemSoundAsync();

                    break;
            }
        }

        /// <summary>
        /// Registers alert, badge and sound permissions, together with one category whose single
        /// "Review arrivals" action opens the app in the foreground. The same action is set for
        /// both the Default and Minimal contexts.
        /// </summary>
        public override void SetupNotificationSettings()
        {
            Log("[SetupNotificationSettings]");

            var notificationTypes = UIUserNotificationType.Alert | UIUserNotificationType.Badge | UIUserNotificationType.Sound;

            var reviewArrivalsAction = new UIMutableUserNotificationAction
            {
                Identifier = "ReviewArrivalsActionId",
                Title = "Review arrivals",
                ActivationMode = UIUserNotificationActivationMode.Foreground,
                Destructive = false,
                AuthenticationRequired = false
            };

            var reviewArrivalsCategory = new UIMutableUserNotificationCategory
            {
                Identifier = "ReviewArrivalsCategoryId"
            };
            reviewArrivalsCategory.SetActions(new[] { reviewArrivalsAction }, UIUserNotificationActionContext.Default);
            reviewArrivalsCategory.SetActions(new[] { reviewArrivalsAction }, UIUserNotificationActionContext.Minimal);

            var settings = UIUserNotificationSettings.GetSettingsForTypes(notificationTypes, new NSSet(new NSObject[] { reviewArrivalsCategory }));

            UIApplication.SharedApplication.RegisterUserNotificationSettings(settings);

            // Replaces any earlier notification-center delegate with a new one on each call.
            UNUserNotificationCenter.Current.Delegate = new NotificationCenterDelegate();
        }

        /// <summary>
        /// The category is only logged; a tap is always treated as the review-arrivals action, with
        /// isAppLaunching set to false.
        /// </summary>
        public void OpenApplicationFromNotification(UILocalNotification notification)
        {
            var category = notification.Category;
            
            Log("OpenApplicationFromNotification: category - " + category);

            PerformActionFromNotification("ReviewArrivalsActionId", notification?.UserInfo, false);
        }

        public void HandleLaunching(NSDictionary launchOptions)
        {
            Log("[HandleLaunching]");
            if (launchOptions != null)
            {
                // A location key means the system launched the app for a location event.
                // Monitoring is then restarted, not force-started.
                if (launchOptions.ContainsKey(UIApplication.LaunchOptionsLocationKey))
                {
                    Log("[HandleLaunching]. RestartRecentStopsMonitoringService");
                    RestartRecentStopsMonitoringService(false);
                }

                if (launchOptions.ContainsKey(UIApplication.LaunchOptionsLocalNotificationKey)
                    && launchOptions.TryGetValue(UIApplication.LaunchOptionsLocalNotificationKey, out var notification))
                {
                    Log("[HandleLaunching]. PerformActionFromNotification");
                    // A launch from a notification passes isAppLaunching set to true, so review
                    // arrivals knows the app is starting.
                    PerformActionFromNotification("ReviewArrivalsActionId", (notification as UILocalNotification)?.UserInfo, true);
                }
            }
            Log("[HandleLaunching]. Finish");
        }

        /// <summary>
        /// The action identifier is only logged. Arrivals are reviewed only when StopId is present
        /// and not blank, and RouteId and Cardinal may be null.
        /// </summary>
        public void PerformActionFromNotification(string actionIdentifier, NSDictionary userInfo, bool isAppLaunching)
        {
            Log("PerformActionFromNotification: actionIdentifier - " + actionIdentifier);

            if (userInfo == null)
            {
                Log("[PerformActionFromNotification]. userInfo == NULL");
                return;
            }
            
            var stopId = userInfo.ValueForKey(new NSString("StopId"))?.ToString();
            var routeId = userInfo.ValueForKey(new NSString("RouteId"))?.ToString();
            var cardinal = userInfo.ValueForKey(new NSString("Cardinal"))?.ToString();

            if (!string.IsNullOrWhiteSpace(stopId))
            {
                Log($"[PerformActionFromNotification]. ReviewArrivals; stopId: {stopId}; routeId: {routeId}; cardinal: {cardinal}");
                ReviewArrivalsFromSystemNotification(stopId, routeId, cardinal, isAppLaunching);
            }
        }

        /// <summary>
        /// On iOS 10 and later, every delivered notification is removed, not only the one tracked
        /// here. The last scheduled notification is then cancelled if there is one.
        /// </summary>
        private void CancelCurrentNotification()
        {
            if (UIDevice.CurrentDevice.CheckSystemVersion(10, 0))
            {
                UNUserNotificationCenter.Current.RemoveAllDeliveredNotifications();
            }
            if (_currentNotification != null)
            {
                UIApplication.SharedApplication.CancelLocalNotification(_currentNotification);
            }
        }
    }
}
