using ALVETRA.Xamarin.Core;
using ALVETRA.Xamarin.Core.Services;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;
using SytaRio.Core.Common;
using SytaRio.Core.Services;
using SytaRio.Core.Services.Contracts;

namespace SytaRio.Core.Tests;

/// <summary>
/// The platform's part, as a Setup hands it to the core: the services the core calls and doesn't
/// make itself, in their plainest form.
/// </summary>
public static class TestPlatform
{
    public static readonly Dictionary<string, string> Store = new();

    public static MvxStackViewPresenter Presenter { get; private set; }

    public static TestDialogs Dialogs { get; private set; }

    public static TestDevice Device { get; private set; }

    public static TestWebNavigator WebNavigator { get; private set; }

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
    /// A fresh container with the platform's part registered and the API setting pointed at the
    /// server stand-in; with <paramref name="app"/>, the app is initialized as Setup does.
    /// </summary>
    public static IMvxIoCProvider Start(ApiServer server, App app = null)
    {
        Constants.API.Current = server.Url;
        Constants.Init.WebUrl = server.Url;
        Device = TestDevice.Install();
        // The app's local data folder, where the SQLite database lives: a fresh one per start.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory("sytario").FullName);
        Store.Clear();
        var ioc = Mvx.IoCProvider = new MvxIoCProvider();
        ioc.RegisterSingleton<ILoggerFactory>(NullLoggerFactory.Instance);
        ioc.RegisterSingleton<IAnalyticsService>(new TestAnalytics());
        ioc.RegisterSingleton<IConnectivityService>(new TestConnectivity());
        ioc.RegisterType<IHttpClientHandlerFactory, DefaultHttpClientHandlerFactory>();
        ioc.RegisterType<IHttpMessageHandlerFactory, HttpMessageHandlerFactory>();
        ioc.RegisterType<ITimerService, ALVETRA.Xamarin.Android.TimerService>();
        ioc.RegisterType<IFileService, ALVETRA.Xamarin.Android.Services.FileService>();
        ioc.RegisterSingleton<IMvxMessenger>(new MvxMessengerHub());
        ioc.RegisterSingleton<IMvxViewPresenter>(Presenter = new MvxStackViewPresenter());
        ioc.RegisterSingleton<IMvxNavigationService>(new MvxNavigationService());
        ioc.RegisterSingleton<IDialogService>(Dialogs = new TestDialogs());
        ioc.RegisterSingleton<ISettingsService<AppSettings>>(new TestSettingsService());
        ioc.RegisterSingleton<IAppStateService<AppState>>(new TestAppStateService());
        ioc.RegisterSingleton<IFirebaseService>(new TestFirebase());
        ioc.RegisterSingleton<IPlatformService>(new TestPlatformService());
        ioc.RegisterSingleton<IPlatformDetectionService>(new TestPlatformService());
        ioc.RegisterSingleton<IPersistentDialogService>(Dialogs);
        ioc.LazyConstructAndRegisterSingleton<IPermissionOrchestrator, PermissionOrchestrator>();
        ioc.RegisterSingleton<IWebNavigatorService>(WebNavigator = new TestWebNavigator());
        ioc.RegisterSingleton<IMvxMainThreadAsyncDispatcher>(new MvxMainThreadAsyncDispatcher());
        ioc.LazyConstructAndRegisterSingleton<IPushNotificationService, TestPushNotificationService>();
        ioc.LazyConstructAndRegisterSingleton<ITrackingService, TestTrackingService>();
        ioc.LazyConstructAndRegisterSingleton<IUrlSchemeService, TestUrlSchemeService>();
        ioc.LazyConstructAndRegisterSingleton<IBarcodeService, TestBarcodeService>();
        ioc.RegisterSingleton<IPermissionService>(new TestPermissions());
        if (app != null)
        {
            ioc.RegisterSingleton<IMvxApplication>(app);
            app.Initialize();
        }

        return ioc;
    }
}

public class TestAnalytics : AnalyticsService
{
}

public class TestConnectivity : IConnectivityService
{
    public bool IsOnline => true;

    public Dictionary<string, object> GetConnectivityInfo() => new() { ["IsOnline"] = true };
}

public class TestPlatformService : IPlatformService, IPlatformDetectionService
{
    public VersionPlatform Platform => VersionPlatform.Android;

    public string AppId => "com.solderio.dallefen";

    public string UriToAppDetails => "market://details?id=" + AppId;

    public Task TerminateApp() => Task.CompletedTask;

    public List<string> Launched { get; } = new();

    public string AppVersion => TestPlatform.Device.AppVersion;

    public string AppName => "SytaRio";

    public string BuildNumber => "1";

    public void LaunchUrl(string url) => Launched.Add(url);

    public void SetScreenLockIsEnabled(bool isEnabled)
    {
    }
}

/// <summary>
/// The fare card SDK's part: this device holds no virtual card.
/// </summary>
public class TestBarcodeService : BaseBarcodeService
{
    public override Task<bool?> HasVirtualCard() => Task.FromResult<bool?>(false);

    public override Task<Tuple<object, TimeSpan>> GetVirtualCard(bool transferOrCreate) => Task.FromResult<Tuple<object, TimeSpan>>(null);
}

/// <summary>
/// The user has granted every permission.
/// </summary>
public class TestPermissions : IPermissionService
{
    public Task<AppPermissionStatus> CheckAsync(AppPermissionType permission) => Task.FromResult(AppPermissionStatus.Granted);

    public Task<AppPermissionStatus> RequestAsync(AppPermissionType permission) => Task.FromResult(AppPermissionStatus.Granted);
}

public class TestWebNavigator : IWebNavigatorService
{
    public List<string> Opened { get; } = new();

    public Task Navigate(string url, string title = null)
    {
        Opened.Add(url);
        return Task.CompletedTask;
    }
}

/// <summary>
/// The push messages service takes the token and the messages as the device hands them in.
/// </summary>
public class TestPushNotificationService : PushNotificationService
{
}

/// <summary>
/// The device's part of tracking: no radio or vibrator here; it keeps whether its watch runs and
/// the notifications it would post.
/// </summary>
public class TestTrackingService : TrackingService
{
    public bool IsItineraryWatchRunning { get; private set; }

    public List<Notification> Posted { get; } = new();

    public override bool IsPlatformForRecentStopTrackingSupported => false;

    public override bool IsBackgroundLocationGranted => false;

    public override void SetupNotificationSettings()
    {
    }

    protected override Task Vibrate(VibrationType vibration) => Task.CompletedTask;

    protected override void StartItineraryTrackingService() => IsItineraryWatchRunning = true;

    protected override void StopItineraryTrackingService() => IsItineraryWatchRunning = false;

    protected override void ShowOutOfAppNotification(Notification data) => Posted.Add(data);

    protected override void StartBusStopTrackingService()
    {
    }

    protected override void StopBusStopTrackingService()
    {
    }

    protected override void RestartRecentStopsMonitoringService(bool force)
    {
    }

    protected override void StopRecentStopsTrackingService()
    {
    }
}

/// <summary>
/// Links come in as a <see cref="Uri"/>; their query holds the trip.
/// </summary>
public class TestUrlSchemeService : UrlSchemeService
{
    public override Dictionary<string, string> ParseUrlParameters(object schemeData)
        => schemeData is Uri uri ? ParseQuery(uri.Query) : null;
}


public class TestFirebase : BaseFirebaseService
{
    public List<string> Events { get; } = new();

    public override void LogEvent(string name, Dictionary<string, string> parameters = default) => Events.Add(name);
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

public class TestSettingsService : SettingsService<AppSettings>
{
    protected override string AppSettingsKey => "settings";

    protected override AppSettings CreateAppSettings() => AppSettings.Default();

    protected override string LoadSettingsJson(string key) => TestPlatform.Store.TryGetValue(key, out var json) ? json : null;

    protected override void SaveSettingsJson(string key, string settingsJson) => TestPlatform.Store[key] = settingsJson;
}

public class TestAppStateService : AppStateService<AppState>
{
    protected override string LoadAppStateJson(string key) => TestPlatform.Store.TryGetValue(key, out var json) ? json : null;

    protected override void SaveAppStateJson(string key, string appStateJson) => TestPlatform.Store[key] = appStateJson;
}
