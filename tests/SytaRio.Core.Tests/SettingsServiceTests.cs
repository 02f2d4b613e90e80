using ALVETRA.Xamarin.Core.Helpers;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using MvvmCross;
using MvvmCross.IoC;
using Xunit;

namespace SytaRio.Core.Tests;

/// <summary>
/// The JSON settings store of 003, over the in-memory device store the other tests use.
/// </summary>
[Collection("Mvx")]
public class SettingsServiceTests
{
    public SettingsServiceTests()
    {
        Mvx.IoCProvider = new MvxIoCProvider();
        Mvx.IoCProvider.RegisterSingleton<IAnalyticsService>(new TestAnalytics());
        TestPlatform.Store.Clear();
        UserContext.Current.Restore(null);
    }

    [Fact]
    public void SavedValueAndSignedInUserComeBackInANewService()
    {
        var service = new TestSettingsService();
        service.Settings.UserFullName = "Alex Rider";
        UserContext.Current.UserId = "u1";
        service.Save();

        UserContext.Current.Restore(null);
        var reloaded = new TestSettingsService();

        Assert.Equal("Alex Rider", reloaded.Settings.UserFullName);
        Assert.Equal("u1", UserContext.Current.UserId);
    }

    [Fact]
    public void SignedOutUserIsNotSavedAndUnreadableJsonGivesDefaults()
    {
        var service = new TestSettingsService();
        service.Save();
        Assert.Null(new TestSettingsService().Settings.UserContext);

        TestPlatform.Store["settings"] = "{not json";
        Assert.Null(new TestSettingsService().Settings.UserFullName);
    }
}
