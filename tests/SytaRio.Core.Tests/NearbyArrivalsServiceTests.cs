using MvvmCross.Plugin.Messenger;
using SytaRio.Core.Data;
using Xunit;

namespace SytaRio.Core.Tests;

[Collection("Mvx")]
public class NearbyArrivalsServiceTests
{
    private readonly ApiServer _server;

    public NearbyArrivalsServiceTests(ApiServer server)
    {
        _server = server;
    }

    /// <summary>
    /// The nearby order, which the home job tests don't check: the route last viewed first, then
    /// the others by name.
    /// </summary>
    [Fact]
    public async Task RoutesNearbyArePublishedLastViewedFirstThenByName()
    {
        var ioc = TestPlatform.Start(_server);
        ioc.Resolve<ILatestViewedDataService>().Create(new LatestViewedEntity { RouteId = "Ho414_R1", DateUtc = DateTime.UtcNow });
        NearbyArrivalsService.NearbyArrivalsUpdatedMessage published = null;
        using var token = ioc.Resolve<IMvxMessenger>().Subscribe<NearbyArrivalsService.NearbyArrivalsUpdatedMessage>(m => published = m);

        await ioc.Resolve<NearbyArrivalsService>().RefreshRoutes(Branding.DefaultLocation);

        Assert.Equal(new[] { "Ho414_R1", "Ho414_10", "Ho414_32", "Ho414_P5" }, published.Routes.Select(r => r.Route.RouteId));
    }
}
