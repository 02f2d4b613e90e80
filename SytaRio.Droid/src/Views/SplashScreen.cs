/*
 * After base startup, this start activity hands the launch intent's data to the URL scheme
 * service. When the push service is the Android implementation, it also passes the intent extras
 * to HandleLaunching.
 */
using Android.App;
using MvvmCross;
using MvvmCross.Platforms.Android.Views;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using SytaRio.Core;
using SytaRio.Droid.Services;

namespace SytaRio.Droid.Views
{
    [Activity(Name = "com.solderio.dallefen.DALLEFEN")]
    public class SplashScreen : MvxStartActivity
    {
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            Mvx.IoCProvider.Resolve<IUrlSchemeService>().HandleUrlScheme(Intent.Data);
            (Mvx.IoCProvider.Resolve<IPushNotificationService>() as AndroidPushNotificationService)?.HandleLaunching(Intent.Extras);
        }
    }
}
