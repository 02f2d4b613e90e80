/*
 * Puts the bundled "app-logo" image, aspect-fitted in a 175 by 40 point container, into a view
 * controller's navigation bar as its title view.
 */
using CoreGraphics;
using UIKit;

namespace SytaRio.iOS;

public static class ViewControllerExtensions
{
    public static void AddLogo(this UIViewController controller)
    {
        var logo = new UIImageView(UIImage.FromBundle("app-logo"));
        logo.ContentMode = UIViewContentMode.ScaleAspectFit;

        var container = new UIView(new CGRect(x: 0, y: 0, width: 175, height: 40));
        // The logo fills the container's bounds, so aspect-fit scaling keeps it within 175 by 40
        // points whatever the image size.
        logo.Frame = container.Bounds;
        container.AddSubview(logo);

        controller.NavigationItem.TitleView = container;
        controller.NavigationItem.TitleView.AccessibilityElementsHidden = true; // Hide element from accessibility audits
    }
}
