/*
 * Builds a feedback email with device, screen, connection, OS and app version details and hands it
 * to a mail app through a send intent. The app version and environment come from IoC-resolved
 * services and the user name and id from UserContext.Current. ReportEmails and ApplicationName
 * must be set beforehand. The intent starts from ActivityContext.Current, so nothing happens when
 * no activity is recorded.
 */
using ALVETRA.Xamarin.Core.Helpers;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using System;
using System.Text;
using MvvmCross;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using UserContext = ALVETRA.Xamarin.Core.Helpers.UserContext;

namespace ALVETRA.Xamarin.Android.Services
{
    public class MailService : IMailService
    {
        public MailService()
        {
        }

        public string[] ReportEmails { get; set; }

        public string ApplicationName { get; set; }

        public void SendFeedback(string body = null)
        {
            var appVersion = Mvx.IoCProvider.Resolve<IPlatformService>().AppVersion;
            var currentEnv = Mvx.IoCProvider.Resolve<IBaseSettingsService>().BaseSettings.CurrentEnvironment;
            UserContext sessionManager = UserContext.Current;

            var model = global::Android.OS.Build.Model;
            var brand = global::Android.OS.Build.Manufacturer;
            // Prefixes the manufacturer unless the model already starts with it: brand "Brand" and
            // model "M1" give "Brand M1", while model "Brand M1" stays as is; an empty model gives
            // an empty name.
            var device = !string.IsNullOrEmpty(model) ? (model.StartsWith(brand) ? model : string.Format("{0} {1}", brand, model)) : string.Empty;
            var osVersion = global::Android.OS.Build.VERSION.Release;
            var windowManager = global::Android.App.Application.Context.GetSystemService(Context.WindowService).JavaCast<global::Android.Views.IWindowManager>();
            var dimensions = new Point(0, 0);
            windowManager.DefaultDisplay.GetSize(dimensions);
            // Always reports the longer side first, so a 1080x2340 portrait screen is written as
            // 2340x1080.
            var screenWidth = dimensions.X > dimensions.Y ? dimensions.X : dimensions.Y;
            var screenHeight = dimensions.X > dimensions.Y ? dimensions.Y : dimensions.X;
            // Stays "N/A" when there is no active connected network.
            var platformVersion = "N/A";

            var connectivity = (global::Android.Net.ConnectivityManager)global::Android.App.Application.Context.GetSystemService(Context.ConnectivityService);
            var networkInfo = connectivity.ActiveNetworkInfo;
            if (networkInfo != null && networkInfo.IsConnected)
            {
                var mobile = connectivity.GetNetworkInfo(global::Android.Net.ConnectivityType.Mobile);
                if (mobile != null && mobile.GetState() == global::Android.Net.NetworkInfo.State.Connected)
                {
                    platformVersion = "Mobile";
                }

                var wifi = connectivity.GetNetworkInfo(global::Android.Net.ConnectivityType.Wifi);
                // Checked after mobile, so Wi-Fi wins when both report connected.
                if (wifi != null && wifi.GetState() == global::Android.Net.NetworkInfo.State.Connected)
                {
                    platformVersion = "Wi-Fi";
                }
            }

            var bodyBuilder = new StringBuilder();
            bodyBuilder.AppendLine("<Type your feedback here>");
            bodyBuilder.AppendLine(body ?? string.Empty);
            bodyBuilder.AppendLine($"{device.ToUpper()}: {screenWidth}x{screenHeight}");
            bodyBuilder.AppendLine($"Connection Type: {platformVersion}");
            bodyBuilder.AppendLine($"OS Version: {osVersion}");
            bodyBuilder.AppendLine($"App Version: {appVersion}");

            var emailIntent = new Intent(Intent.ActionSend);
            // Every address in ReportEmails becomes a recipient.
            emailIntent.PutExtra(Intent.ExtraEmail, ReportEmails);
            // Produces a subject such as "App v1.2 (Env) - Feedback from Name (Id)".
            emailIntent.PutExtra(Intent.ExtraSubject,
                string.Format("{0} v{1} ({2}) - Feedback from {3} ({4})", ApplicationName, appVersion, currentEnv, sessionManager.UserName, sessionManager.UserId));
            emailIntent.PutExtra(Intent.ExtraText, bodyBuilder.ToString());
            // This MIME type limits the chooser to apps that handle email.
            emailIntent.SetType("message/rfc822");

            var activity = ActivityContext.Current;

            if (activity != null)
                activity.StartActivity(emailIntent);
        }
    }
}
