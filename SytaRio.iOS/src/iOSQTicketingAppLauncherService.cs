/*
 * Detects the ticketing app by whether iOS can open its custom URL scheme, and opens its store
 * page so the user can install it.
 */
using Foundation;
using SytaRio.Core;
using UIKit;

namespace SytaRio.iOS
{
    public class iOSQTicketingAppLauncherService : QTicketingAppLauncherService
    {
        public override void InstallApp()
        {
            UIApplication.SharedApplication.OpenUrl(new NSUrl($"https://apps.apple.com/us/app/q-ticketing/id1467914008"));
        }

        public override bool IsAppInstalled()
        {
            return UIApplication.SharedApplication.CanOpenUrl(new NSUrl($"org.branetix.qticketing://"));
        }
    }
}
