/*
 * Builds a feedback email and hands it to the platform's send action. The email carries the
 * caller's text, device model, screen resolution, connection type, OS version and app version. A
 * broadcast receiver registered for the package-replaced intent is also declared here; its handler
 * does nothing.
 */
using System;
using System.Text;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Views;
using ALVETRA.Xamarin.Android.Services;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using Java.Interop;

namespace SytaRio.Droid
{
    public class MailService : IMailService
    {
        private readonly IPlatformService _platformService;

        public MailService(IPlatformService platformService)
        {
            _platformService = platformService;
        }

        public void SendFeedback(string body = null)
        {
            var appVersion = _platformService.AppVersion;
            // The model label is empty when Build.Model is empty. If the model already starts with
            // the manufacturer, it is used as is. Otherwise the two are joined with a space, e.g.
            // manufacturer "Acme" and model "X1" give "Acme X1".
            var model = string.IsNullOrEmpty(Build.Model) ? string.Empty : Build.Model.StartsWith(Build.Manufacturer) ? Build.Model : string.Format("{0} {1}", Build.Manufacturer, Build.Model);
            var osVersion = Build.VERSION.Release;

            var wm = Application.Context.GetSystemService(Context.WindowService).JavaCast<IWindowManager>();
            var size = new Point(0, 0);
            wm.DefaultDisplay.GetSize(size);
            // The longer side always goes first, so the reported resolution does not depend on
            // orientation: 720x1280 and 1280x720 both give 1280x720.
            var w = size.X > size.Y ? size.X : size.Y;
            var h = size.X > size.Y ? size.Y : size.X;

            var connectivityMode = "N/A";
            var cm = (ConnectivityManager)Application.Context.GetSystemService(Context.ConnectivityService);
            var connectedNetwork = cm.ActiveNetworkInfo;
            // The mode stays "N/A" unless an active network is connected. Wi-Fi is checked after
            // mobile, so it overrides "Mobile" when both report connected.
            if (connectedNetwork != null && connectedNetwork.IsConnected)
            {
                var network = cm.GetNetworkInfo(ConnectivityType.Mobile);
                if (network != null && network.GetState() == NetworkInfo.State.Connected)
                {
                    connectivityMode = "Mobile";
                }
                network = cm.GetNetworkInfo(ConnectivityType.Wifi);
                if (network != null && network.GetState() == NetworkInfo.State.Connected)
                {
                    connectivityMode = "Wi-Fi";
                }
            }

            var mailBody = new StringBuilder();
            mailBody.AppendLine("<Type your app feedback here>");
            mailBody.AppendLine(body ?? string.Empty);
            // When the model is empty this line starts with ": ", e.g. ": 1280x720".
            mailBody.AppendLine(string.Format("{0}: {1}x{2}", model.ToUpper(), w, h));
            mailBody.AppendLine(string.Format("Connection Type: {0}", connectivityMode));
            mailBody.AppendLine(string.Format("OS Version: {0}", osVersion));
            mailBody.AppendLine(string.Format("App Version: {0}", appVersion));
            var emailIntent = new Intent(Intent.ActionSend);
            emailIntent.PutExtra(Intent.ExtraEmail, ReportEmails);
            emailIntent.PutExtra(Intent.ExtraSubject, string.Format("{0} v{1} - App Feedback", this.ApplicationName, appVersion));
            emailIntent.PutExtra(Intent.ExtraText, mailBody.ToString());
            // message/rfc822 is the MIME type for an email message.
            emailIntent.SetType("message/rfc822");
            ActivityContext.Current.StartActivity(emailIntent);
        }

        /// <summary>
        /// Both properties return fixed values. Their setters discard whatever is assigned, so the
        /// recipient list and app name cannot be changed at runtime.
        /// </summary>
        public string[] ReportEmails
        {
            get
            {
                return new[] { "feedback@shuttle-app.example" };
            }
            set
            {

            }
        }

        public string ApplicationName
        {
            get
            {
                return "City Shuttle";
            }
            set
            {

            }
        }
    }

    [BroadcastReceiver]
    [IntentFilter(new string[] { Intent.ActionMyPackageReplaced })]
    public class UpdateReceiver : BroadcastReceiver
    {
        public UpdateReceiver()
        {
        }

        public override void OnReceive(Context context, Intent intent)
        {
        }
    }
}
