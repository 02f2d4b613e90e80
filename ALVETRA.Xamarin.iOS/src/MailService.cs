/*
 * Composes a feedback e-mail on iOS. The app version and current environment come from services
 * resolved from the MvvmCross container, and the user comes from UserContext.Current. The device
 * model, screen size and OS version are appended to the body before the system composer is shown
 * over the topmost controller. ReportEmails and ApplicationName are read at each call.
 */
using System;
using System.Text;
using ALVETRA.Xamarin.Core.Helpers;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using MessageUI;
using MvvmCross;
using UIKit;

namespace ALVETRA.Xamarin.iOS
{
    /// <summary>
    /// Opens the mail composer with a prefilled feedback message; nothing is sent without the
    /// user's action. A device with no mail account gets CantSendMail instead.
    /// </summary>
    public class MailService : IMailService
    {
        public string[] ReportEmails { get; set; }

        public string ApplicationName { get; set; }

        public void SendFeedback(string body = null)
        {
            if (!MFMailComposeViewController.CanSendMail)
            {
                CantSendMail();
                return;
            }

            var appVersion = Mvx.IoCProvider.Resolve<IPlatformService>().AppVersion;
            var currentEnv = Mvx.IoCProvider.Resolve<IBaseSettingsService>().BaseSettings.CurrentEnvironment;
            UserContext sessionManager = UserContext.Current;

            var device = UIDevice.CurrentDevice;
            var bounds = UIScreen.MainScreen.Bounds;
            // The long side comes first, so bounds of 375x812 points read as 812x375 in either
            // orientation.
            var screenWidth = Math.Max(bounds.Width, bounds.Height);
            var screenHeight = Math.Min(bounds.Width, bounds.Height);

            var bodyBuilder = new StringBuilder();
            bodyBuilder.AppendLine("<Type your feedback here>");
            bodyBuilder.AppendLine(body ?? string.Empty);
            bodyBuilder.AppendLine($"{device.Model.ToUpper()}: {screenWidth}x{screenHeight}");
            bodyBuilder.AppendLine($"OS Version: {device.SystemVersion}");
            bodyBuilder.AppendLine($"App Version: {appVersion}");

            var mail = new MFMailComposeViewController();
            mail.SetToRecipients(ReportEmails);
            // This gives, say, "MyApp v1.2 (Staging) - Feedback from name (id)"; a signed-out user
            // leaves the name and id blank.
            mail.SetSubject(string.Format("{0} v{1} ({2}) - Feedback from {3} ({4})", ApplicationName, appVersion, currentEnv, sessionManager.UserName, sessionManager.UserId));
            mail.SetMessageBody(bodyBuilder.ToString(), false);
            // Dismisses the composer on any outcome, whether the mail was sent or cancelled.
            mail.Finished += (sender, e) => e.Controller.DismissViewController(true, null);

            // With no controller to present over, the composer is dropped and nothing is shown.
            PresentingController.Find()?.PresentViewController(mail, true, null);
        }

        /// <summary>
        /// Called instead of opening the composer when the device has no mail account.
        /// </summary>
        protected virtual void CantSendMail()
        {
        }
    }
}
