/*
 * Answers app metadata queries from the Android package manager and application context. It also
 * opens URLs in whatever app can handle them, and toggles the keep-screen-on flag on the current
 * activity's window.
 */
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.Views;
using ALVETRA.Xamarin.Core.Services.Interfaces;

namespace ALVETRA.Xamarin.Android.Services
{
    public class PlatformService : IPlatformService
    {
        public string AppVersion
        {
            get
            {
                // The package info is fetched anew on every read, and its VersionName is returned.
                PackageInfo info = global::Android.App.Application.Context.PackageManager.GetPackageInfo(global::Android.App.Application.Context.PackageName, PackageInfoFlags.MetaData);
                return info.VersionName;
            }
        }

        public string AppName
        {
            get
            {
                // The app label is read from its string resource id, so the returned name follows
                // the current locale.
                return global::Android.App.Application.Context.GetString(global::Android.App.Application.Context.ApplicationInfo.LabelRes);
            }
        }

        public string BuildNumber
        {
            get
            {
                PackageInfo info = global::Android.App.Application.Context.PackageManager.GetPackageInfo(global::Android.App.Application.Context.PackageName, PackageInfoFlags.MetaData);
                // The numeric VersionCode is returned as text.
                return info.VersionCode.ToString();
            }
        }

        public void LaunchUrl(string url)
        {
            var uri = Uri.Parse(url);
            var intent = new Intent(Intent.ActionView, uri);
            var context = global::Android.App.Application.Context;
            var packageManager = context.PackageManager;
            // The intent is only started if at least one activity can handle the URI; otherwise
            // the call does nothing and reports nothing.
            var list = packageManager.QueryIntentActivities(intent, 0);

            var isIntentSafe = list.Count > 0;

            if (isIntentSafe)
            {
                // NewTask is required because the intent is started from the application context
                // rather than from an activity.
                intent.SetFlags(ActivityFlags.NewTask);
                context.StartActivity(intent);
            }
        }

        public void SetScreenLockIsEnabled(bool isEnabled)
        {
            // The screen is kept on through the current activity's window, so without an activity
            // nothing changes.
            var window = ActivityContext.Current?.Window;
            if (window == null)
                return;

            // Enabling the screen lock means removing KeepScreenOn, so the device may sleep again.
            if (isEnabled)
                window.ClearFlags(WindowManagerFlags.KeepScreenOn);
            else
                window.AddFlags(WindowManagerFlags.KeepScreenOn);
        }
    }
}
