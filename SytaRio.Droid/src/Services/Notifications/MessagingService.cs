/*
 * Receives push messages and token changes from Firebase Cloud Messaging and hands them to the
 * registered IPushNotificationService. The service can start with no activity running, so OnCreate
 * first makes sure the MvvmCross setup has run before the container is used.
 */
using Android.App;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using Firebase.Messaging;
using MvvmCross;
using MvvmCross.Core;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.Platforms.Android.Views;

namespace SytaRio.Droid.Services.Notifications;

[Service(Exported = true)]
[IntentFilter(new [] { "com.google.firebase.MESSAGING_EVENT" })]
public class MessagingService : FirebaseMessagingService
{
    private void InitializeMvxCore()
    {
        var setup = MvvmCross.Platforms.Android.Core.MvxAndroidSetupSingleton.EnsureSingletonAvailable(MvxAndroidApplication.Instance);
        setup.EnsureInitialized();
    }
    
    public override void OnCreate()
    {
        InitializeMvxCore();
    }

    public override void OnNewToken(string token)
    {
        // When no push service is registered, the new token is dropped without notice.
        if (Mvx.IoCProvider.CanResolve<IPushNotificationService>())
        {
            Mvx.IoCProvider.Resolve<IPushNotificationService>().OnRegistered(token);
        }
    }

    public override void OnMessageReceived(RemoteMessage message)
    {
        // Messages are likewise dropped when no push service is registered.
        if (Mvx.IoCProvider.CanResolve<IPushNotificationService>())
        {
            Mvx.IoCProvider.Resolve<IPushNotificationService>().OnNotificationReceived(message);
        }
    }
}
