using UIKit;

namespace SytaRio.iOS;

/// <summary>
/// App entry point; the delegate is given by type so UIKit creates AppDelegate itself.
/// </summary>
public class Application
{
    // This is the main entry point of the application.
    private static void Main(string[] args) =>
        // if you want to use a different Application Delegate class from "AppDelegate"
        // you can specify it here.
        UIApplication.Main(args, null, typeof(AppDelegate));
}
