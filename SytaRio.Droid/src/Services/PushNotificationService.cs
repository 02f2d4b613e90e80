/*
 * Registers the app for Firebase push messages and turns incoming messages into in-app
 * notifications. Register initialises Firebase once and asks for a token.
 * FirebaseInstanceTokenListener hands the token or the failure to the registered
 * IPushNotificationService, and later Register calls only re-run the notification hub
 * registration. Messages arrive either as a RemoteMessage or, through HandleLaunching, as launch
 * intent extras. Both are flattened into a string dictionary, and only payloads with a body are
 * shown.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.OS;
using Firebase;
using Firebase.Messaging;
using Java.Lang;
using Microsoft.Extensions.Logging;
using MvvmCross;
using MvvmCross.Platforms.Android;
using SytaRio.Core;
using SytaRio.Droid.Views;
using ALVETRA.Xamarin.Core.Services.Interfaces;

namespace SytaRio.Droid.Services
{
    public class AndroidPushNotificationService : PushNotificationService
    {
        /// <summary>
        /// Set after the first token request, so later Register calls skip Firebase setup and go
        /// straight to the hub.
        /// </summary>
        private bool _initialized;
        private const string _bodyKey = "body";
        private const string _titleKey = "title";
        private const string _webUrlKey = "webUrl";

        public override void Register()
        {
            if (!IsPushNotificationServiceEnabled)
                return;

            if (_initialized)
            {
                // Runs on a thread-pool task that is not awaited, so Register returns before the
                // hub registration finishes.
                Task.Run(async () => await RegisterOnNotificationHub());
                return;
            }

            FirebaseApp.InitializeApp(Android.App.Application.Context);
            var instanceIdResultListener = new FirebaseInstanceTokenListener();
            FirebaseMessaging.Instance.GetToken()
                .AddOnCompleteListener(instanceIdResultListener)
                .AddOnFailureListener(instanceIdResultListener);
            _initialized = true;
            Logger.LogTrace("Registered for remote notifications.");
        }

        public override void OnNotificationReceived(object notification)
        {
            Logger.LogTrace("Notification was received.");
            var payload = GetNotificationPayload(notification);
            // A payload without a body is dropped, even if it has a title or a URL.
            if (!payload.ContainsKey(_bodyKey))
                return;

            var notificationMessage = payload[_bodyKey];
            var notificationWebUrl = payload.ContainsKey(_webUrlKey)
                ? payload[_webUrlKey]
                : string.Empty;

            var notificationTitle = payload.ContainsKey(_titleKey)
                ? payload[_titleKey]
                : string.Empty;

            Logger.LogTrace($"Notification payload. Alert: [{notificationMessage}] WebUrl: [{notificationWebUrl}]");

            var currentActivity = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activity;

            // While the splash screen is the top activity, showing the notification is deferred by
            // 500 ms on a continuation task.
            if (currentActivity is SplashScreen)
            {
                Task.Delay(500).ContinueWith(t =>
                {
                    ProcessInAppNotification(notificationMessage, notificationWebUrl);
                });
            }
            else
            {
                ProcessInAppNotification(notificationMessage, notificationWebUrl);
            }
        }

        /// <summary>
        /// Each extra key is copied through GetString into a dictionary, which
        /// OnNotificationReceived passes through unchanged; a null or empty bundle is ignored.
        /// </summary>
        public void HandleLaunching(Bundle intentExtra)
        {
            if (intentExtra is not null && !intentExtra.IsEmpty)
            {
                var dictionary = new Dictionary<string, string>();
                foreach (var key in intentExtra.KeySet())
                {
                    dictionary[key] = intentExtra.GetString(key);
                }

                OnNotificationReceived(dictionary);
            }
        }

        /// <summary>
        /// A dictionary is returned as it is, and anything other than a RemoteMessage yields an
        /// empty payload.
        /// </summary>
        private Dictionary<string, string> GetNotificationPayload(object message)
        {
            if (message is Dictionary<string, string> dictionary)
            {
                return dictionary;
            }

            var payload = new Dictionary<string, string>();

            if (!(message is RemoteMessage remoteMessage))
                return payload;

            if (remoteMessage.Data is not null)
            {
                foreach (var keyValuePair in remoteMessage.Data)
                {
                    payload.Add(keyValuePair.Key, keyValuePair.Value);
                }
            }

            // The notification's title and body overwrite any title and body keys from the data
            // map. They are stored even when null, so the body key is then present.
            var notification = remoteMessage.GetNotification();
            if (notification is not null)
            {
                payload[_titleKey] = notification.Title;
                payload[_bodyKey] = notification.Body;
            }

            return payload;
        }
    }

    /// <summary>
    /// Both callbacks resolve IPushNotificationService at call time and do nothing if no service is
    /// registered.
    /// </summary>
    public class FirebaseInstanceTokenListener : Java.Lang.Object, Android.Gms.Tasks.IOnCompleteListener, Android.Gms.Tasks.IOnFailureListener
    {
        public void OnFailure(Java.Lang.Exception exception)
        {
            LogFailure(exception.ToString());
        }

        public void OnComplete(Android.Gms.Tasks.Task task)
        {
            try
            {
                if (task.IsSuccessful)
                {
                    // The completed task's Result holds the token, which is passed to
                    // OnRegistered.
                    var token = task.Result.ToString();
                    if (Mvx.IoCProvider.CanResolve<IPushNotificationService>())
                        Mvx.IoCProvider.Resolve<IPushNotificationService>().OnRegistered(token);
                }
                else
                {
                    LogFailure(task.Exception.ToString());
                }
            }
            catch (Java.Lang.Exception e)
            {
                LogFailure(e.ToString());
            }
        }

        private void LogFailure(string message)
        {
            if (Mvx.IoCProvider.CanResolve<IPushNotificationService>())
                Mvx.IoCProvider.Resolve<IPushNotificationService>().OnRegistrationFailed(message);
        }
    }
}
