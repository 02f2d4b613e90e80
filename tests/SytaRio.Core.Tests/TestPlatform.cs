using ALVETRA.Xamarin.Android.Services;
using ALVETRA.Xamarin.Core.Services.Interfaces;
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

    public static TestDialogs Dialogs { get; private set; }

    public static TestDevice Device { get; private set; }

    /// <summary>The screen in front, which a web page or the store is opened from.</summary>
    public static Activity Screen { get; private set; }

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
    /// The view models are shown on a stack, not on screens, and the user answers the dialogs.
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
        ioc.RegisterSingleton<IDialogService>(Dialogs = new TestDialogs());
        ioc.RegisterSingleton<IPersistentDialogService>(Dialogs);
        ActivityContext.ResetContext(Screen = new Activity());
        return ioc;
    }

    /// <summary>The web pages the app opened over the screen in front.</summary>
    public static IEnumerable<string> Opened => Screen.StartedActivities.Where(i => i.Action == Intent.ActionView).Select(i => i.Data.ToString());
}

/// <summary>
/// Records each message shown and answers every question with the first button.
/// </summary>
public class TestDialogs : IDialogService, IPersistentDialogService
{
    public Task Select(string message, string title, bool isCancel, Func<int, bool, Task> buttonClicked, params string[] buttons)
    {
        Shown.Add(message);
        return Task.CompletedTask;
    }

    public Task CloseSelect() => Task.CompletedTask;

    public List<string> Shown { get; } = new();

    public Task Show(string message, string title = "Information", string okText = null)
    {
        Shown.Add(message);
        return Task.CompletedTask;
    }

    public Task<bool> Confirm(string message, string title = "Question", string buttonOk = null, string buttonCancel = null)
    {
        Shown.Add(message);
        return Task.FromResult(true);
    }

    public Task<int> Select(string message, string title, bool isCancel, params string[] buttons)
    {
        Shown.Add(message);
        return Task.FromResult(0);
    }

    public Task<int> Select(string title, string cancel, string preferredAction = null, string destructiveAction = null, params string[] buttons)
    {
        Shown.Add(title);
        return Task.FromResult(0);
    }
}
