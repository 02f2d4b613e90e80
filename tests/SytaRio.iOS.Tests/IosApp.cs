using Foundation;
using SytaRio.Core.Common;
using SytaRio.Core.Tests;
using SytaRio.iOSHost;
using UIKit;

namespace SytaRio.iOS.Tests;

/// <summary>
/// The app started by the host example against the server stand-in, and what a user does on it.
/// </summary>
public static class IosApp
{
    /// <summary>Starts the app with a fresh data folder and waits until it settles; the screen then shown.</summary>
    public static string Start(ApiServer server, params string[] args)
    {
        Constants.API.Current = server.Url;
        Constants.Init.WebUrl = server.Url;
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory("sytario").FullName);
        Host.Start(args);
        return Settle();
    }

    public static string Settle() => Host.WaitUntilSettled(_ => { }, quietSeconds: 1, timeoutSeconds: 30);

    /// <summary>The controller in front: the top of the navigation stack, or what is presented over it.</summary>
    public static UIViewController Top
    {
        get
        {
            var controller = UIApplication.SharedApplication.KeyWindow.RootViewController;
            while (controller.PresentedViewController != null || controller is UINavigationController)
                controller = controller.PresentedViewController ?? ((UINavigationController)controller).TopViewController;
            return controller;
        }
    }

    public static string Tap(string button)
    {
        Host.Find<UIButton>(Top, button).SendActionForControlEvents(UIControlEvent.TouchUpInside);
        return Settle();
    }

    public static string TapRow(string table, int row, int section = 0)
    {
        Host.Find<UITableView>(Top, table).TapRow(NSIndexPath.FromRowSection(row, section));
        return Settle();
    }

    /// <summary>Taps the button of the alert in front: the last alert view shown, else the alert controller on top.</summary>
    public static string TapAlert(string action)
    {
        if (UIAlertView.Showing.LastOrDefault() is { } view)
            view.Tap(Enumerable.Range(0, (int)view.ButtonCount).First(i => view.ButtonTitle(i) == action));
        else
        {
            var alert = (UIAlertController)Top;
            alert.Tap(alert.Actions.First(a => a.Title == action));
        }
        return Settle();
    }

    public static string TapBarButton(Func<UINavigationItem, UIBarButtonItem> button)
    {
        button(Top.NavigationItem).Tap();
        return Settle();
    }
}
