using ALVETRA.Xamarin.Android.Services;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.Runtime;
using MvvmCross;
using MvvmCross.IoC;
using MvvmCross.Presenters;
using SytaRio.Core.Common;
using SytaRio.Core.Services;
using SytaRio.Droid;

namespace SytaRio.Core.Tests;

/// <summary>
/// The platform's part, as the Android app hands it to the core: a fresh process of the app, whose
/// Setup registers the Android services over the core's, as on a device. The tests keep their own
/// part only for what the device and the user do, and for the screens, which the core's tests
/// don't show.
/// </summary>
public static class TestPlatform
{
    public static MvxStackViewPresenter Presenter { get; private set; }

    public static TestDevice Device { get; private set; }

    /// <summary>
    /// Waits for work the program starts without awaiting it.
    /// </summary>
    public static async Task Until(Func<bool> condition)
    {
        for (var i = 0; i < 200 && !condition(); i++)
        {
            await Task.Delay(50);
        }

        Xunit.Assert.True(condition());
    }

    /// <summary>
    /// The app freshly installed and started (TransitApplication, its Setup and the core's App),
    /// with the API setting pointed at the server stand-in; the device grants every permission.
    /// The view models are shown on a stack, not on screens; the app's own dialogs wait for the user.
    /// </summary>
    public static IMvxIoCProvider Start(ApiServer server)
    {
        Constants.API.Current = server.Url;
        Constants.Init.WebUrl = server.Url;
        Device = TestDevice.Install().Permit("granted");
        // The app's local data folder, where the SQLite database lives: a fresh one per start.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory("sytario").FullName);
        var application = new TransitApplication(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
        application.PackageManager.AddPackage(new PackageInfo { PackageName = application.PackageName, VersionName = Device.AppVersion, ApplicationInfo = application.ApplicationInfo });
        // The same device on the Android side: on line over Wi-Fi.
        var connectivity = (ConnectivityManager)application.GetSystemService(Context.ConnectivityService);
        connectivity.SetNetworkInfo(new NetworkInfo(ConnectivityType.Wifi, NetworkInfo.State.Connected));
        connectivity.SetNetworkCapabilities(ConnectivityType.Wifi, new NetworkCapabilities(4, NetCapability.Internet));
        application.OnCreate();

        var ioc = Mvx.IoCProvider;
        ioc.RegisterSingleton<IMvxViewPresenter>(Presenter = new MvxStackViewPresenter());
        // The screen in front, which a web page or the store is opened from.
        ActivityContext.ResetContext(new Activity());
        return ioc;
    }

    /// <summary>
    /// The user answers the app's dialog in front with its button of that text, as Ui.Answer does;
    /// then the work that asked goes on to its end.
    /// </summary>
    public static async Task Answer(string text, Task asking = null)
    {
        await Until(() => Dialog.Showing.Count > 0);
        var dialog = Dialog.Showing.OfType<AlertDialog>().Last();
        new[] { DialogButtonType.Positive, DialogButtonType.Negative }.Select(b => dialog.GetButton((int)b)).First(b => b?.Text == text).PerformClick();
        await (asking ?? Task.CompletedTask);
    }
}

