using MvvmCross.Navigation;
using SytaRio.Core.ViewModels;
using Xunit;

namespace SytaRio.Core.Tests;

[Collection("Mvx")]
public class UrlSchemeServiceTests
{
    private readonly ApiServer _server;

    public UrlSchemeServiceTests(ApiServer server)
    {
        _server = server;
    }

    /// <summary>
    /// The link's parsing (a percent-encoded query, as a browser hands it on) and the iOS home map's
    /// branch that plans a pending link once the map is ready, which the Android link test (the
    /// trip planner opened by the launch intent) doesn't reach.
    /// </summary>
    [Fact]
    public async Task LinkToPlanATripIsPlannedOnceTheMapIsReady()
    {
        var ioc = TestPlatform.Start(_server);
        var links = ioc.Resolve<IUrlSchemeService>();
        // As the launcher hands in the link that opened the app, here with a trailing '&'.
        links.HandleUrlScheme(Android.Net.Uri.Parse("dallefen://trip?start%5Blatitude%5D=38.8967&start%5Blongitude%5D=-77.0544"
            + "&destination%5Baddress%5D=Hillcrest&destination%5Blatitude%5D=38.9327&destination%5Blongitude%5D=-77.0544&"));
        Assert.Equal("Hillcrest", links.UrlScheme.EndLocation.Address);

        await ioc.Resolve<IMvxNavigationService>().Navigate<HomeViewModel>();
        var home = Assert.IsType<HomeViewModel>(TestPlatform.Presenter.Stack[^1]);
        home.OnMapReady();

        Assert.True(home.IsDirectionsModeOn);
        Assert.Null(links.UrlScheme);
        await TestPlatform.Until(() => home.TripRequest.Journeys.Count > 0);
        Assert.Contains(home.TripRequest.Journeys[0].Legs, l => l.RouteId == "Ho414_10");
    }
}
