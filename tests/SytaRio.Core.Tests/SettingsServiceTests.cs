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

    /// <summary>
    /// The signed-in user saved with the settings comes back in a new service, as after a restart,
    /// which no job test reaches (the jobs' tests run in one start).
    /// </summary>
    [Fact]
    public void SignedInUserComesBackInANewService()
    {
        var service = new SettingsSerivce();
        service.Load();
        UserContext.Current.UserId = "u1";
        service.Save();

        UserContext.Current.Restore(null);
        new SettingsSerivce().Load();

        Assert.Equal("u1", UserContext.Current.UserId);
    }

    /// <summary>Settings on bad data: a signed-out user is not saved; unreadable JSON gives the defaults.</summary>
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
