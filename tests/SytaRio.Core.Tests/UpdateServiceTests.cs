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

    [Theory]
    [InlineData("1.0.0", nameof(AppStrings.UpdatePopupRequired))]
    [InlineData("2.0.0", nameof(AppStrings.UpdatePopupRecommended))]
    [InlineData("9.9.9", nameof(AppStrings.UpdatePopupApiNotFound))]
    public async Task VersionGateAsksForTheUpdateTheServerGives(string version, string message)
    {
        TestPlatform.Device.AppVersion = version;

        await _update.CheckForUpdate();

        Assert.Equal(AppStrings.ResourceManager.GetString(message), Assert.Single(TestPlatform.Dialogs.Shown));
    }

    [Fact]
    public async Task CurrentVersionPassesTheGate()
    {
        await _update.CheckForUpdate();

        Assert.Empty(TestPlatform.Dialogs.Shown);
    }
}
