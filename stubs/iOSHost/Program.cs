// The host example of the iOS app: it does the iOS system's part and no more. It plays the device
// (the answers of the MAUI stand-in with the platform iOS, the location authorization and the
// location CoreLocation reports), runs the app's entry point, Application.Main, whose
// UIApplication.Main makes the AppDelegate and launches it (with the link that opened the app, if
// one is given), hands the delegate a local notification tapped while the app runs, or one of its
// actions, as iOS does, and prints each screen the app shows until the app settles. With a beacon
// put in range (--beacon, a Melvitix S beacon: its identifier in hex and its battery voltage), it
// then waits for the beacon health scan to end.
//
//   dotnet run --project stubs/iOSHost -- [--lat 38.91476] [--lon -77.0544] [--link <uri>]
//       [--notification StopId=1005,RouteId=10,Cardinal=Northbound [--action ReviewArrivalsActionId]]
//       [--location-permission granted|denied|undetermined] [--beacon 1005:2.75]
using System.Globalization;
using System.Reflection;
using System.Text;
using CoreLocation;
using Foundation;
using Melvitix.Native;
using Microsoft.Maui.Devices;
using UIKit;

namespace SytaRio.iOSHost;

public static class Host
{
    public static void Main(string[] args)
    {
        Start(args);
        WaitUntilSettled(Console.Out.Write);
        if (args.Contains("--beacon"))
            Thread.Sleep(SytaRio.Core.Common.Constants.Settings.BeaconHealthTrackingTimeout);
    }

    /// <summary>
    /// Plays the device, launches the app through its entry point, reports the location, and hands
    /// the delegate the notification given.
    /// </summary>
    public static UIApplication Start(string[] args)
    {
        string Option(string name, string fallback) => Array.IndexOf(args, name) is var i and >= 0 && i + 1 < args.Length ? args[i + 1] : fallback;
        // The device's answers (app version, device, network on line, secure storage in memory), as
        // the tests hand them, on iOS, at the bundle's version (Info.plist), and its permissions (see TestDevice.Permit).
        var permission = Option("--location-permission", "granted");
        var device = SytaRio.Core.Tests.TestDevice.Install().Permit(permission);
        (device.Platform, device.AppVersion) = (DevicePlatform.iOS, NSBundle.MainBundle.ObjectForInfoDictionary("CFBundleShortVersionString").ToString());
        // Its share sheet (see ShareSheet).
        Microsoft.Maui.ApplicationModel.DataTransfer.Share.SetDefault(new ShareSheet());
        if (permission != "undetermined")
            CLLocationManager.ReportAuthorization(permission == "granted" ? CLAuthorizationStatus.AuthorizedWhenInUse : CLAuthorizationStatus.Denied);
        // The Melvitix beacon in range of the device, if any.
        if (Option("--beacon", null)?.Split(':') is [var identifier, var voltage])
            BLUBeaconManager.PutInRange(new BLUSBeacon(ulong.Parse(identifier, NumberStyles.HexNumber), new BLUBattery(float.Parse(voltage, CultureInfo.InvariantCulture))));

        // The entry point of the app's executable, as the system runs it, launching the app with the
        // link that opened it, if any.
        var launchOptions = new NSMutableDictionary();
        if (Option("--link", null) is { } link)
            launchOptions.Add(UIApplication.LaunchOptionsUrlKey, new NSUrl(link));
        UIApplication.LaunchOptions = launchOptions;
        typeof(SytaRio.iOS.Application).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static)!.Invoke(null, new object[] { Array.Empty<string>() });
        var application = UIApplication.SharedApplication;

        // The user allows the app the location when the device asks.
        if (CLLocationManager.IsAuthorizationPromptShown)
            CLLocationManager.ReportAuthorization(CLAuthorizationStatus.AuthorizedWhenInUse);
        // The device's location, told to the app's location managers.
        CLLocationManager.ReportLocation(new CLLocation(
            double.Parse(Option("--lat", "38.91476"), CultureInfo.InvariantCulture),
            double.Parse(Option("--lon", "-77.0544"), CultureInfo.InvariantCulture)));

        var appDelegate = (UIApplicationDelegate)application.Delegate;
        if (Option("--notification", null) is { } payload)
        {
            // The local notification the user tapped (or one of its actions), with its user info.
            var userInfo = new NSMutableDictionary();
            foreach (var pair in payload.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('=', 2)))
                userInfo.Add(new NSString(pair[0]), new NSString(pair.ElementAtOrDefault(1) ?? ""));
            var notification = new UILocalNotification { UserInfo = userInfo };
            if (Option("--action", null) is { } action)
                appDelegate.HandleAction(application, action, notification, () => { });
            else
                appDelegate.ReceivedLocalNotification(application, notification);
        }
        return application;
    }

    /// <summary>Waits until the screen in front settles, printing it as it goes (see Settling).</summary>
    public static string WaitUntilSettled(Action<string> print, double quietSeconds = 3, double timeoutSeconds = 60)
        => Hosts.Settling.WaitUntilSettled(Screen, print, quietSeconds, timeoutSeconds);

    /// <summary>
    /// What the key window shows: its controller in front (the top of a navigation stack, then
    /// what is presented over it), each with its title, bar buttons and views; then the alert views
    /// shown, with their titles, messages and buttons.
    /// </summary>
    public static string Screen()
    {
        var text = new StringBuilder();
        try
        {
            for (var controller = UIApplication.SharedApplication.KeyWindow?.RootViewController; controller != null; controller = controller.PresentedViewController)
                Describe(controller, "", text);
            // The alert views shown over them.
            foreach (var alert in UIAlertView.Showing)
                text.AppendLine($"{alert.GetType().Name} \"{alert.Title}\"\n  {alert.Message} [{string.Join(", ", Enumerable.Range(0, (int)alert.ButtonCount).Select(i => alert.ButtonTitle(i)))}]");
        }
        catch (InvalidOperationException)
        {
            // The app changed a list while it was read; the next poll reads it again.
            return "";
        }
        return text.AppendLine().ToString();
    }

    private static void Describe(UIViewController controller, string indent, StringBuilder text)
    {
        if (controller is UINavigationController navigation)
        {
            text.AppendLine($"{indent}{string.Join(" > ", navigation.ViewControllers.Select(c => c.GetType().Name))}{(navigation.NavigationBarHidden ? " (bar hidden)" : "")}");
            Describe(navigation.TopViewController, indent + "  ", text);
            return;
        }
        var buttons = new[] { controller.NavigationItem.LeftBarButtonItem }.Concat(controller.NavigationItem.RightBarButtonItems ?? Array.Empty<UIBarButtonItem>())
            .Where(b => b != null).Select(b => b.Title ?? b.AccessibilityLabel ?? b.SystemItem?.ToString() ?? "button").ToList();
        text.AppendLine($"{indent}{controller.GetType().Name}{(string.IsNullOrEmpty(controller.Title) ? "" : $" \"{controller.Title}\"")}{(buttons.Count == 0 ? "" : $" [{string.Join(", ", buttons)}]")}");
        if (controller is UIAlertController alert)
        {
            text.AppendLine($"{indent}  {alert.Message} [{string.Join(", ", alert.Actions.Select(a => a.Title))}]");
            return;
        }
        var names = Outlets(controller);
        if (controller.NavigationItem.TitleView is { } titleView)
            Describe(titleView, names, indent + "  ", text);
        Describe(controller.View, names, indent + "  ", text);
    }

    /// <summary>
    /// A view with its outlet's name where it has one: its text (an outlet's even when empty);
    /// hidden outlets are said to be so, and no hidden view is entered; a table or collection lists
    /// its rows' texts, then its other views; a tab bar its items; a map its camera, its markers'
    /// titles and its lines.
    /// </summary>
    private static void Describe(UIView view, Dictionary<UIView, string> names, string indent, StringBuilder text)
    {
        names.TryGetValue(view, out var name);
        name ??= view.GetType().Name;
        if (view.Hidden)
        {
            if (names.ContainsKey(view))
                text.AppendLine($"{indent}{name} (hidden)");
            return;
        }
        switch (view)
        {
            case UITableView table:
                Rows(name, table.VisibleCells, indent, text);
                break;
            case UICollectionView collection:
                Rows(name, collection.VisibleCells, indent, text);
                break;
            case Google.Maps.MapView map:
                var markers = map.Overlays.OfType<Google.Maps.Marker>().ToList();
                text.AppendLine($"{indent}{name}: at {map.Camera.Target.Latitude:F5},{map.Camera.Target.Longitude:F5} zoom {map.Camera.Zoom}, {markers.Count} markers"
                    + $"{string.Concat(markers.Where(m => m.Title != null).Select(m => $"\n{indent}  - {m.Title}"))}"
                    + $"{(map.Overlays.OfType<Google.Maps.Polyline>().Count() is var lines and > 0 ? $"\n{indent}  {lines} lines" : "")}");
                return;
            case UITabBar tabBar:
                text.AppendLine($"{indent}{name}: {string.Join(" | ", tabBar.Items.Select(i => (i == tabBar.SelectedItem ? "*" : "") + i.Title + (i.BadgeValue == null ? "" : $" ({i.BadgeValue})")))}");
                return;
        }
        var value = Text(view);
        if (!string.IsNullOrEmpty(value) || (value != null && names.ContainsKey(view)))
            text.AppendLine($"{indent}{name}: {value}");
        // A table's or collection's cells are its rows, above; its other views are shown as any.
        foreach (var subview in view.Subviews.Where(v => v is not (UITableViewCell or UICollectionReusableView)))
            Describe(subview, names, indent, text);
    }

    private static void Rows(string name, UIView[] cells, string indent, StringBuilder text)
    {
        text.AppendLine($"{indent}{name}: {cells.Length} rows");
        foreach (var cell in cells)
            text.AppendLine($"{indent}  - {string.Join(" | ", Texts(cell))}");
    }

    private static string Text(UIView view) => view switch
    {
        UILabel label => label.Text ?? "",
        UIButton button => button.CurrentTitle ?? button.TitleLabel.Text,
        UITextField field => field.Text,
        UITextView field => field.Text,
        UISearchBar bar => bar.Text,
        UISwitch toggle => toggle.On ? "on" : "off",
        UIPageControl pages => $"page {pages.CurrentPage + 1} of {pages.Pages}",
        UIDatePicker picker => ((DateTime)picker.Date).ToLocalTime().ToString("HH:mm", CultureInfo.InvariantCulture),
        UISegmentedControl segments => $"segment {segments.SelectedSegment}",
        WebKit.WKWebView web => web.Url?.AbsoluteString,
        _ => null,
    };

    private static IEnumerable<string> Texts(UIView view)
        => view.Hidden ? Enumerable.Empty<string>()
            : (Text(view) is { Length: > 0 } text ? new[] { text } : Enumerable.Empty<string>()).Concat(view.Subviews.SelectMany(Texts));

    /// <summary>What the controller names so (see Named): a view of it, or a controller it keeps.</summary>
    public static T Find<T>(UIViewController controller, string name) where T : NSObject
        => Named(controller).Where(pair => pair.Name == name).Select(pair => pair.Value).OfType<T>().First();

    /// <summary>The views the controller names (see Named), by their names.</summary>
    private static Dictionary<UIView, string> Outlets(UIViewController controller)
    {
        var names = new Dictionary<UIView, string>(ReferenceEqualityComparer.Instance);
        foreach (var (name, value) in Named(controller))
        {
            if (value is UIView view)
                names.TryAdd(view, name);
        }
        return names;
    }

    /// <summary>What the controller names: its outlets, and the fields its code keeps views and controllers in.</summary>
    private static IEnumerable<(string Name, NSObject Value)> Named(UIViewController controller)
    {
        for (var type = controller.GetType(); type != typeof(UIViewController); type = type.BaseType)
        {
            const BindingFlags members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            foreach (var property in type.GetProperties(members).Where(p => p.GetCustomAttribute<OutletAttribute>() != null))
                yield return (property.Name, property.GetValue(controller) as NSObject);
            foreach (var field in type.GetFields(members).Where(f => !f.Name.Contains('<') && typeof(NSObject).IsAssignableFrom(f.FieldType)))
                yield return (field.Name.TrimStart('_'), field.GetValue(controller) as NSObject);
        }
    }

    /// <summary>The device's share sheet: it offers the file to the apps that take it; printed.</summary>
    private class ShareSheet : Microsoft.Maui.ApplicationModel.DataTransfer.IShare
    {
        public Task RequestAsync(Microsoft.Maui.ApplicationModel.DataTransfer.ShareFileRequest request)
        {
            Console.WriteLine($"Share: {request.File.FullPath}");
            return Task.CompletedTask;
        }
    }
}
