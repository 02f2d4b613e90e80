using Foundation;
using UIKit;

namespace ALVETRA.Xamarin.iOS
{
    public static class UIViewControllerExtensions
    {
        /// <summary>
        /// Turns the device to portrait, the orientation the app's screens are laid out for.
        /// Called by name from the screens (a plain static method, as `using static` imports no
        /// extension method as a simple name).
        /// </summary>
        public static void ForcePortrait()
        {
            UIDevice.CurrentDevice.SetValueForKey(new NSNumber((int)UIInterfaceOrientation.Portrait), new NSString("orientation"));
        }
    }
}
