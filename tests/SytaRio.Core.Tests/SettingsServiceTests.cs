using ALVETRA.Xamarin.Core.Helpers;
using Android.App;
using Android.Content;
using SytaRio.Droid;
using Xunit;

namespace SytaRio.Core.Tests;

/// <summary>
/// The JSON settings store of 003, as the Android app keeps it in its shared preferences.
/// </summary>
[Collection("Mvx")]
public class SettingsServiceTests
{
    public SettingsServiceTests(ApiServer server)
    {
        TestPlatform.Start(server);
        UserContext.Current.Restore(null);
    }

    [Fact]
    public void SavedValueAndSignedInUserComeBackInANewService()
    {
        var service = new SettingsSerivce();
        service.Settings.UserFullName = "Alex Rider";
        UserContext.Current.UserId = "u1";
        service.Save();

        UserContext.Current.Restore(null);
        var reloaded = new SettingsSerivce();

        Assert.Equal("Alex Rider", reloaded.Settings.UserFullName);
        Assert.Equal("u1", UserContext.Current.UserId);
    }

    [Fact]
    public void SignedOutUserIsNotSavedAndUnreadableJsonGivesDefaults()
    {
        var service = new SettingsSerivce();
        service.Save();
        Assert.Null(new SettingsSerivce().Settings.UserContext);

        Application.Context.GetSharedPreferences("Settings", FileCreationMode.Private).Edit().PutString("settings", "{not json").Commit();
        Assert.Null(new SettingsSerivce().Settings.UserFullName);
    }
}
