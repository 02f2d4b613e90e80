/*
 * Finds the key window: before iOS 13 it reads KeyWindow, and from iOS 13 on it searches the
 * windows of every connected UIWindowScene for one marked key, returning null when none is found.
 */
using System.Linq;
using UIKit;

namespace SytaRio.iOS;

public static class UIApplicationExtensions
{
    public static UIWindow GetKeyWindow(this UIApplication application) =>
        !UIDevice.CurrentDevice.CheckSystemVersion(13, 0)
            ? application.KeyWindow
            : application.ConnectedScenes
                .ToArray()
                .OfType<UIWindowScene>()
                .SelectMany(scene => scene.Windows)
                .FirstOrDefault(window => window.IsKeyWindow);
}
