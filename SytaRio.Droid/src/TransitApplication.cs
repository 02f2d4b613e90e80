/*
 * Starts Sentry error reporting when the app is created. A lifecycle observer then refreshes
 * cached virtual cards each time the app comes to the foreground, and tells the tracking service
 * whether the app is in front or in the background.
 */
using System.Threading.Tasks;
using Android.App;
using Android.Runtime;
using MvvmCross;
using MvvmCross.Platforms.Android.Views;
using SytaRio.Core;
using SytaRio.Core.Services;

namespace SytaRio.Droid
{
    [Application]
    public class TransitApplication : MvxAndroidApplication<Setup, App>
    {
        /// <summary>
        /// Kept in a field so the observer stays referenced for as long as the application object
        /// lives.
        /// </summary>
        ForegroundObserver _foregroundObserver;
        public TransitApplication(System.IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();

            Mvx.IoCProvider.Resolve<ISentryService>().InitSentry();

            _foregroundObserver = new ForegroundObserver();
            _foregroundObserver.AppEntersForeground += () =>
            {
                var barcodeService = Mvx.IoCProvider.Resolve<IBarcodeService>();
                if (barcodeService != null)
                {
                    // Runs on the thread pool and is not awaited, so returning to the foreground
                    // is not held up by the cache refresh.
                    _ = Task.Run(barcodeService.CacheVirtualCards);
                }
            };
            // The tracking service shows a stop's arrival in the app while the app is in front.
            _foregroundObserver.AppEntersForeground += () => Mvx.IoCProvider.Resolve<ITrackingService>().SetAppActive(true);
            _foregroundObserver.AppEntersBackground += () => Mvx.IoCProvider.Resolve<ITrackingService>().SetAppActive(false);
            // The observer raises its foreground and background events from the activity lifecycle
            // callbacks it receives after this registration.
            RegisterActivityLifecycleCallbacks(_foregroundObserver);
        }
    }
}
