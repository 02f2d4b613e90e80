// The host example of the Android app: it does the Android system's part and no more. It plays the
// device (the answers of the MAUI stand-in: app version, device, network, permissions, secure
// storage; and the location, reported through the location manager that the app asks),
// creates the application class the manifest names and calls OnCreate, starts the manifest's
// launcher activity with the launch intent (a link given on the command line is its data), and
// prints each screen the app shows, with the dialogs over it, until the app settles.
//
//   dotnet run --project stubs/AndroidHost -- [--lat 38.91476] [--lon -77.0544] [--link <uri>]
//       [--location-permission granted|denied|undetermined] [--app-version 2.1.0]
using System.Text;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Microsoft.Maui.Devices;

namespace SytaRio.AndroidHost;

public static class Host
{
    private static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";

    public static void Main(string[] args)
    {
        Start(args);
        WaitUntilSettled(Console.Out.Write);
    }

    /// <summary>Plays the device, creates and starts the application, and starts its launcher activity.</summary>
    public static Application Start(string[] args)
    {
        string Option(string name, string fallback) => Array.IndexOf(args, name) is var i and >= 0 && i + 1 < args.Length ? args[i + 1] : fallback;
        // The device's answers (app version, device, network on line, secure storage in memory), as
        // the tests hand them, and its permissions (see TestDevice.Permit).
        var locationPermission = Option("--location-permission", "granted");
        var device = SytaRio.Core.Tests.TestDevice.Install().Permit(locationPermission);
        device.AppVersion = Option("--app-version", device.AppVersion);
        // Its share sheet (see ShareSheet).
        Microsoft.Maui.ApplicationModel.DataTransfer.Share.SetDefault(new ShareSheet());

        // Each start is a new process of the app (the application object), freshly installed.
        var manifest = ApkAssets.Manifest.Root;
        var application = (Application)Activator.CreateInstance(ApkAssets.FindClass((string)manifest.Element("application").Attribute(AndroidNs + "name")),
            IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer);
        // The app is installed, at the version the device reports.
        application.PackageManager.AddPackage(new PackageInfo { PackageName = application.PackageName, VersionName = device.AppVersion, ApplicationInfo = application.ApplicationInfo });
        // The same device as the Android system reports it: its maker, model and version, on line over
        // Wi-Fi, its display's size, Bluetooth on, and notifications and Bluetooth allowed.
        (Android.OS.Build.Manufacturer, Android.OS.Build.Model, Android.OS.Build.VERSION.Release) = (DeviceInfo.Manufacturer, DeviceInfo.Model, DeviceInfo.VersionString);
        ((Android.Net.ConnectivityManager)application.GetSystemService(Context.ConnectivityService)).SetNetworkInfo(new Android.Net.NetworkInfo(Android.Net.ConnectivityType.Wifi, Android.Net.NetworkInfo.State.Connected));
        ((Android.Bluetooth.BluetoothManager)application.GetSystemService(Context.BluetoothService)).Adapter = new Android.Bluetooth.BluetoothAdapter { IsEnabled = true };
        foreach (var permission in new[] { Android.Manifest.Permission.PostNotifications, Android.Manifest.Permission.BluetoothScan, Android.Manifest.Permission.BluetoothConnect })
            application.PackageManager.SetPermission(permission, true);
        // The location permission behind the MAUI one (undetermined: the user allows it when asked).
        application.PackageManager.SetPermission(Android.Manifest.Permission.AccessFineLocation, locationPermission != "denied");
        var display = ((IWindowManager)application.GetSystemService(Context.WindowService)).DefaultDisplay;
        (display.Width, display.Height) = ((int)DeviceDisplay.Current.MainDisplayInfo.Width, (int)DeviceDisplay.Current.MainDisplayInfo.Height);
        application.OnCreate();

        // The device's location, as its GPS reports it to the location manager.
        ((Android.Locations.LocationManager)application.GetSystemService(Context.LocationService)).ReportLocation(new Android.Locations.Location(Android.Locations.LocationManager.GpsProvider)
        {
            Latitude = double.Parse(Option("--lat", "38.91476"), System.Globalization.CultureInfo.InvariantCulture),
            Longitude = double.Parse(Option("--lon", "-77.0544"), System.Globalization.CultureInfo.InvariantCulture),
        });

        var launcher = manifest.Descendants("activity").First(a => a.Descendants("category").Any(c => (string)c.Attribute(AndroidNs + "name") == "android.intent.category.LAUNCHER"));
        var intent = new Intent(Intent.ActionMain).SetClassName(application.PackageName, (string)launcher.Attribute(AndroidNs + "name"));
        if (Option("--link", null) is { } link)
            intent.SetData(Android.Net.Uri.Parse(link));
        application.StartActivity(intent);
        return application;
    }

    /// <summary>Waits until the screen in front settles, printing it as it goes (see Settling).</summary>
    public static string WaitUntilSettled(Action<string> print, double quietSeconds = 3, double timeoutSeconds = 60)
        => Hosts.Settling.WaitUntilSettled(() => Screen(ActivityThread.Activities.LastOrDefault()), print, quietSeconds, timeoutSeconds);

    /// <summary>
    /// The activity, its fragments, and their views: each one that has a text, or an id and no
    /// children, with its text and visibility (a tip over the activity with its title); each list
    /// with its items' texts; then the dialogs shown over it.
    /// </summary>
    public static string Screen(Activity activity)
    {
        var text = new StringBuilder();
        if (activity == null)
            return text.ToString();
        text.AppendLine(activity.GetType().Name);
        var fragments = (activity as FragmentActivity)?.SupportFragmentManager.Fragments.Where(f => f.View != null).ToDictionary(f => f.View) ?? new();
        Describe(activity.ContentView, fragments, "  ", text);
        // The dialogs in front of it: their title, message, items and buttons.
        foreach (var dialog in Dialog.Showing.OfType<AlertDialog>())
        {
            text.AppendLine($"  {dialog.GetType().Name}: {dialog.Title}");
            if (!string.IsNullOrEmpty(dialog.Message))
                text.AppendLine($"    {dialog.Message.ReplaceLineEndings("\n    ")}");
            Describe(dialog.ListView, fragments, "    ", text);
            var buttons = new[] { DialogButtonType.Positive, DialogButtonType.Negative }.Select(b => dialog.GetButton((int)b)?.Text).Where(b => b != null);
            text.AppendLine($"    [{string.Join(", ", buttons)}]");
        }
        return text.AppendLine().ToString();
    }

    private static void Describe(View view, Dictionary<View, AndroidX.Fragment.App.Fragment> fragments, string indent, StringBuilder text)
    {
        if (view == null)
            return;
        if (fragments.TryGetValue(view, out var fragment))
        {
            text.AppendLine($"{indent}{fragment.GetType().Name} (fragment in {ApkAssets.NameOf(fragment.Id) ?? "the activity"})");
            indent += "  ";
        }
        var name = ApkAssets.NameOf(view.Id);
        var value = (view as TextView)?.Text ?? (view as AndroidX.AppCompat.Widget.Toolbar)?.Title ?? (view as Android.Webkit.WebView)?.Text
            ?? Com.Getrenrevan.Taptargetview.TapTargetView.TitleOf(view);
        var state = view.Visibility == ViewStates.Visible ? "" : $" ({view.Visibility.ToString().ToLowerInvariant()})";
        if (view is RecyclerView or AdapterView)
        {
            var items = Children(view).ToList();
            text.AppendLine($"{indent}{name ?? view.GetType().Name}{state}: {items.Count} items");
            foreach (var item in items)
                text.AppendLine($"{indent}  - {string.Join(" | ", Texts(item))}");
            return;
        }
        if (!string.IsNullOrEmpty(value) || (name != null && view is not ViewGroup))
            text.AppendLine($"{indent}{name ?? view.GetType().Name}{state}: {value}");
        if (view.Visibility != ViewStates.Gone)
        {
            foreach (var child in Children(view))
                Describe(child, fragments, indent, text);
        }
    }

    private static IEnumerable<View> Children(View view)
    {
        for (var i = 0; view is ViewGroup group && i < group.ChildCount; i++)
        {
            if (group.GetChildAt(i) is { } child)
                yield return child;
        }
    }

    private static IEnumerable<string> Texts(View view)
        => view.Visibility == ViewStates.Gone ? Enumerable.Empty<string>()
            : (view is TextView { Text: { Length: > 0 } text } ? new[] { text } : Enumerable.Empty<string>()).Concat(Children(view).SelectMany(Texts));

    /// <summary>
    /// The device's share sheet, as the package shares a file on Android: a send intent for the
    /// file, in a chooser started from the activity in front; printed.
    /// </summary>
    private class ShareSheet : Microsoft.Maui.ApplicationModel.DataTransfer.IShare
    {
        public Task RequestAsync(Microsoft.Maui.ApplicationModel.DataTransfer.ShareFileRequest request)
        {
            var send = new Intent(Intent.ActionSend).SetType("application/octet-stream").PutExtra(Intent.ExtraStream, Android.Net.Uri.Parse(new Uri(request.File.FullPath).AbsoluteUri));
            ActivityThread.Activities.Last().StartActivity(Intent.CreateChooser(send, ""));
            Console.WriteLine($"Share: {send.Action} {send.Type} {send.GetParcelableExtra(Intent.ExtraStream)}, in a chooser");
            return Task.CompletedTask;
        }
    }
}
