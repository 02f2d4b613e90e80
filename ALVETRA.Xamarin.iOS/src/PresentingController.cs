using UIKit;

namespace ALVETRA.Xamarin.iOS
{
    /// <summary>
    /// The controller a dialog or composer is presented over: the key window's root, or the
    /// controller it presents, to the topmost; null when no window shows.
    /// </summary>
    internal static class PresentingController
    {
        public static UIViewController Find()
        {
            var controller = UIApplication.SharedApplication.KeyWindow?.RootViewController;
            while (controller?.PresentedViewController != null)
                controller = controller.PresentedViewController;
            return controller;
        }
    }
}
