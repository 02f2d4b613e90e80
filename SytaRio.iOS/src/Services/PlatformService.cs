using ALVETRA.Xamarin.Core.Services.Interfaces;
using Foundation;
using UIKit;

namespace SytaRio.iOS.Services
{
    /// <summary>
    /// The app's version and name from its Info.plist; links opened by the system.
    /// </summary>
    public class PlatformService : IPlatformService
    {
        public string AppVersion => InfoValue("CFBundleShortVersionString");

        public string AppName => InfoValue("CFBundleDisplayName");

        public string BuildNumber => InfoValue("CFBundleVersion");

        /// <summary>
        /// Nothing opens when no app on the device handles the link.
        /// </summary>
        public void LaunchUrl(string url)
        {
            UIApplication.SharedApplication.OpenUrl(new NSUrl(url));
        }

        /// <summary>
        /// Keeping the screen on disables the idle timer that locks it.
        /// </summary>
        public void SetScreenLockIsEnabled(bool isEnabled)
        {
            UIApplication.SharedApplication.IdleTimerDisabled = !isEnabled;
        }

        private static string InfoValue(string key) => NSBundle.MainBundle.ObjectForInfoDictionary(key)?.ToString();
    }
}
