using ALVETRA.Xamarin.Core.Helpers;
using ALVETRA.Xamarin.Core.Services;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using MvvmCross;
using MvvmCross.IoC;
using Xunit;

namespace SytaRio.Core.Tests;

[Collection("Mvx")]
public class SettingsServiceTests
{
    private class TestSettings : BaseAppSettings
    {
        public string Home { get; set; }
    }

    private class TestAnalytics : AnalyticsService
    {
    }

    /// <summary>
    /// Keeps the JSON in a dictionary that outlives the service, as a device store would.
    /// </summary>
    private class MemorySettingsService : SettingsService<TestSettings>
    {
        public static readonly Dictionary<string, string> Store = new();

        protected override string AppSettingsKey => "settings";

        protected override TestSettings CreateAppSettings() => new TestSettings();

        protected override string LoadSettingsJson(string key) => Store.TryGetValue(key, out var json) ? json : null;

        protected override void SaveSettingsJson(string key, string settingsJson) => Store[key] = settingsJson;
    }

    public SettingsServiceTests()
    {
        Mvx.IoCProvider = new MvxIoCProvider();
        Mvx.IoCProvider.RegisterSingleton<IAnalyticsService>(new TestAnalytics());
        MemorySettingsService.Store.Clear();
        UserContext.Current.Restore(null);
    }

    [Fact]
    public void SavedValueAndSignedInUserComeBackInANewService()
    {
        var service = new MemorySettingsService();
        service.Settings.Home = "Main St";
        UserContext.Current.UserId = "u1";
        service.Save();

        UserContext.Current.Restore(null);
        var reloaded = new MemorySettingsService();

        Assert.Equal("Main St", reloaded.Settings.Home);
        Assert.Equal("u1", UserContext.Current.UserId);
    }

    [Fact]
    public void SignedOutUserIsNotSavedAndUnreadableJsonGivesDefaults()
    {
        var service = new MemorySettingsService();
        service.Save();
        Assert.Null(new MemorySettingsService().Settings.UserContext);

        MemorySettingsService.Store["settings"] = "{not json";
        Assert.Null(new MemorySettingsService().Settings.Home);
    }
}
