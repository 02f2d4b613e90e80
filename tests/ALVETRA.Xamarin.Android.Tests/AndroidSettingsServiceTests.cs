using ALVETRA.Xamarin.Android.Services;
using ALVETRA.Xamarin.Core.Helpers;
using ALVETRA.Xamarin.Core.Services;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using MvvmCross;
using MvvmCross.IoC;
using Xunit;

namespace ALVETRA.Xamarin.Android.Tests;

public class AndroidSettingsServiceTests
{
    private class TestSettings : BaseAppSettings
    {
        public string Home { get; set; }
    }

    private class TestAnalytics : AnalyticsService
    {
    }

    private class TestSettingsService : AndroidSettingsService<TestSettings>
    {
        protected override string AppSettingsKey => "android-test-settings";

        protected override TestSettings CreateAppSettings() => new TestSettings();
    }

    [Fact]
    public void SettingSavedToSharedPreferencesIsLoadedByAFreshService()
    {
        Mvx.IoCProvider = new MvxIoCProvider();
        Mvx.IoCProvider.RegisterSingleton<IAnalyticsService>(new TestAnalytics());

        var service = new TestSettingsService();
        service.Settings.Home = "Main St";
        service.Save();

        var reloaded = new TestSettingsService();
        reloaded.Load();

        Assert.Equal("Main St", reloaded.Settings.Home);
    }
}
