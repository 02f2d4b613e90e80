using ALVETRA.Xamarin.Core.Services.Interfaces;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace SytaRio.Core.Tests;

[Collection("Mvx")]
public class BeaconHealthCommonServiceTests
{
    private readonly ApiServer _server;

    public BeaconHealthCommonServiceTests(ApiServer server)
    {
        _server = server;
    }

    /// <summary>
    /// The beacon readings kept and cleared, which the beacon health job test (the readings reach
    /// the server) doesn't reach: stored readings survive a restart and are cleared once sent.
    /// </summary>
    [Fact]
    public async Task StoredReadingsSurviveARestartAndAreClearedOnceTheServerTakesThem()
    {
        var ioc = TestPlatform.Start(_server);
        var settings = ioc.Resolve<ISettingsService<AppSettings>>();
        // As the platform's beacon scan does: a reading per beacon found, then a submit.
        new BeaconHealthCommonService(NullLogger.Instance).StoreBeaconHealth("FF", 2.9f);

        var restarted = new BeaconHealthCommonService(NullLogger.Instance);
        Assert.Equal(2.9f, settings.GetSetting<BeaconHealthInfo>("becons_health.v1.0.json").HealthInfo["FF"].Battery);
        restarted.SubmitBeaconHealth();

        await TestPlatform.Until(() => settings.GetSetting<BeaconHealthInfo>("becons_health.v1.0.json").HealthInfo == null);
    }
}
