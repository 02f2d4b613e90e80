using Android.App;
using SytaRio.Core.Localization;
using SytaRio.Core.Services;
using Xunit;

namespace SytaRio.Core.Tests;

[Collection("Mvx")]
public class UpdateServiceTests
{
    private readonly IUpdateService _update;

    public UpdateServiceTests(ApiServer server)
    {
        _update = TestPlatform.Start(server).Resolve<IUpdateService>();
    }

    /// <summary>
    /// The update gate's branches, which the start tests (on the current version) don't reach: each
    /// status the server gives for an old or unknown version asks for its update in the app's
    /// dialog; the update tapped closes it only where the update is recommended, not required.
    /// </summary>
    [Theory]
    [InlineData("1.0.0", nameof(AppStrings.UpdatePopupRequired), true)]
    [InlineData("2.0.0", nameof(AppStrings.UpdatePopupRecommended), false)]
    [InlineData("9.9.9", nameof(AppStrings.UpdatePopupApiNotFound), true)]
    public async Task VersionGateAsksForTheUpdateTheServerGives(string version, string message, bool staysShown)
    {
        TestPlatform.Device.AppVersion = version;

        _ = _update.CheckForUpdate();
        await TestPlatform.Until(() => Dialog.Showing.Count > 0);
        var dialog = (AlertDialog)Assert.Single(Dialog.Showing);
        Assert.Equal(AppStrings.ResourceManager.GetString(message), dialog.Message);

        await TestPlatform.Answer(AppStrings.Update);
        Assert.Equal(staysShown, dialog.IsShowing);
    }
}
