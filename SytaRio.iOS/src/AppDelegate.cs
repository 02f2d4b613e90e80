using System;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using Foundation;
using MvvmCross;
using MvvmCross.Platforms.Ios.Core;
using SytaRio.Core;
using SytaRio.iOS.Views;
using UIKit;

namespace SytaRio.iOS
{
    /// <summary>
    /// The application delegate Application.Main names: runs the Setup and the app's start as the
    /// app launches, and hands the system's launch options, links, local notifications, push
    /// registrations and the app's coming to the front or going to the background to the services
    /// that handle them.
    /// </summary>
    [Register("AppDelegate")]
    public class AppDelegate : MvxApplicationDelegate<Setup<App>, App>
    {
        private static iOSTrackingService TrackingService => Mvx.IoCProvider.Resolve<ITrackingService>() as iOSTrackingService;

        public override bool FinishedLaunching(UIApplication application, NSDictionary launchOptions)
        {
            Firebase.Core.App.Configure();
            Theme.Apply();

            var result = base.FinishedLaunching(application, launchOptions);

            // A launch for a location event or from a local notification is handled once the
            // services exist.
            TrackingService?.HandleLaunching(launchOptions);
            return result;
        }

        /// <summary>
        /// The app in front: the tracking service shows a tracked stop's arrival in the app.
        /// </summary>
        public override void OnActivated(UIApplication application)
        {
            TrackingService?.SetAppActive(true);
        }

        /// <summary>
        /// The app in the background: the tracking service posts its notifications instead.
        /// </summary>
        public override void DidEnterBackground(UIApplication application)
        {
            TrackingService?.SetAppActive(false);
        }

        /// <summary>
        /// A link with the app's scheme: the trip it asks for is kept for the map.
        /// </summary>
        public override bool OpenUrl(UIApplication app, NSUrl url, NSDictionary options)
        {
            Mvx.IoCProvider.Resolve<IUrlSchemeService>().HandleUrlScheme(url);
            return true;
        }

        public override void ReceivedLocalNotification(UIApplication application, UILocalNotification notification)
        {
            TrackingService?.OpenApplicationFromNotification(notification);
        }

        public override void HandleAction(UIApplication application, string actionIdentifier, UILocalNotification localNotification, Action completionHandler)
        {
            TrackingService?.PerformActionFromNotification(actionIdentifier, localNotification?.UserInfo, false);
            completionHandler?.Invoke();
        }

        /// <summary>
        /// The push token, as hexadecimal text, goes to the push notification service.
        /// </summary>
        public override void RegisteredForRemoteNotifications(UIApplication application, NSData deviceToken)
        {
            Mvx.IoCProvider.Resolve<IPushNotificationService>().OnRegistered(Convert.ToHexString(deviceToken.ToArray()));
        }

        public override void FailedToRegisterForRemoteNotifications(UIApplication application, NSError error)
        {
            Mvx.IoCProvider.Resolve<IPushNotificationService>().OnRegistrationFailed(error.LocalizedDescription);
        }

        public override void DidReceiveRemoteNotification(UIApplication application, NSDictionary userInfo, Action<UIBackgroundFetchResult> completionHandler)
        {
            Mvx.IoCProvider.Resolve<IPushNotificationService>().OnNotificationReceived(userInfo);
            completionHandler?.Invoke(UIBackgroundFetchResult.NewData);
        }
    }
}
