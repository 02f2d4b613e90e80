/*
 * Implements the shared ticketing-app launcher on Android: it checks whether the ticketing package
 * is installed, opens its store listing so it can be installed, and starts it through its launch
 * intent. The store listing is opened through the market: scheme first, and the Play Store web
 * page is used only when no activity can handle that. Every failure is logged at trace level and
 * swallowed, so callers never see an exception. IsAppInstalled and TryLaunchAppById use the
 * application context, while InstallApp needs the current activity from ActivityContext.
 */
using Android.Content;
using Android.Content.PM;
using Android.Net;
using ALVETRA.Xamarin.Android.Services;
using ALVETRA.Xamarin.Core.Services;
using Microsoft.Extensions.Logging;
using System;
using CoreTicketingService = SytaRio.Core.QTicketingAppLauncherService;
using Uri = Android.Net.Uri;

namespace SytaRio.Droid
{
    public class AndroidQTicketingAppLauncherService : CoreTicketingService
    {
        public override void InstallApp()
        {
            try
            {
                // The market: URI needs an installed store app to handle it; without one
                // StartActivity throws ActivityNotFoundException, which leads to the web fallback
                // below.
                var uri = Uri.Parse("market://details?id=" + "org.branetix.qticketing");
                var intent = new Intent(Intent.ActionView, uri);
                ActivityContext.Current.StartActivity(intent);
            }
            catch (ActivityNotFoundException ex)
            {
                Logger.LogTrace("ActivityNotFoundException: {0}", ex.ToString());
                // If the web fallback also fails, the error is only logged and nothing is opened.
                try
                {
                    var uri = Uri.Parse("https://play.google.com/store/apps/details?id=" + "org.branetix.qticketing");
                    var intent = new Intent(Intent.ActionView, uri);
                    ActivityContext.Current.StartActivity(intent);
                }
                catch (Exception fallbackEx)
                {
                    Logger.LogTrace("Exception: {0}", fallbackEx.ToString());
                }
            }
        }

        public override bool IsAppInstalled()
        {
            var context = global::Android.App.Application.Context;

            try
            {
                // GetApplicationInfo throws NameNotFoundException when the package is absent, so
                // reaching the return means it is installed; flag 0 asks for no extra data.
                context.PackageManager.GetApplicationInfo("org.branetix.qticketing", 0);
                return true;
            }
            catch (PackageManager.NameNotFoundException)
            {
                return false;
            }
        }

        protected override void TryLaunchAppById()
        {
            var context = global::Android.App.Application.Context;
            try
            {
                var intent = context.PackageManager.GetLaunchIntentForPackage("org.branetix.qticketing");
                // The launch intent is null when the package is not installed or has no launcher
                // activity, and then nothing is started.
                if (intent != null)
                {
                    // NewTask is required because the activity is started from the application
                    // context, not from an activity.
                    intent.SetFlags(ActivityFlags.NewTask);
                    context.StartActivity(intent);
                }
            }
            catch (Exception ex)
            {
                Logger.LogTrace("Exception: {0}", ex.ToString());
            }
        }
    }
}
