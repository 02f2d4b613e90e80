using System.Net;
using SytaRio.Core.Services;
using Xunit;

namespace SytaRio.Core.Tests;

/// <summary>
/// The transit API client and HttpService against the server stand-in on loopback.
/// </summary>
[Collection("Mvx")]
public class SytaRioApiServiceTests
{
    private const double MarketSquareLat = 38.91476, MarketSquareLon = -77.0544;
    private readonly ISytaRioApiService _api;

    public SytaRioApiServiceTests(ApiServer server)
    {
        _api = TestPlatform.Start(server).Resolve<ISytaRioApiService>();
    }

    [Fact]
    public async Task ArrivalsNearAPointComeFromItsNearestStops()
    {
        var routes = await _api.Arrivals(MarketSquareLat, MarketSquareLon);

        Assert.NotEmpty(routes);
        var nearest = routes[0].DirectionArrivals[0].Arrivals[0].OnStop.Stop;
        Assert.Equal("1005", nearest.StopId);

        var stops = await _api.GetStopsInArea(MarketSquareLat, MarketSquareLon, 0.3);
        Assert.Equal("Market Square", stops[0].StopName);
    }

    [Fact]
    public async Task StopScheduleListsArrivalsAfterTheTimeAsked()
    {
        var from = DateTime.Now;
        var arrivals = await _api.GetStopSchedule("1005", "Ho414_10", "Northbound", from);

        Assert.NotEmpty(arrivals);
        Assert.All(arrivals, a => Assert.True(a.OnStop.RealTimeUtc >= from.ToUniversalTime().AddMinutes(-1)));
    }

    [Fact]
    public async Task SearchFindsAStopByName()
    {
        var result = await _api.GetSearch(MarketSquareLat, MarketSquareLon, "Market");

        Assert.Contains(result.Stops, s => s.StopId == "1005");
    }

    [Fact]
    public async Task AgenciesOfTheBrandingHaveTheirRoutesAndScheduleInfo()
    {
        var agencies = await _api.GetAgenciesByBranding();
        var routes = await _api.GetRoutes(agencies[0].OrgId);

        Assert.NotEmpty(routes);
        Assert.All(routes, r => Assert.Equal(agencies[0].OrgId, r.OrgId));

        var info = await _api.GetScheduleRouteInfo(routes[0].RouteId);
        Assert.NotEmpty(info.Directions);
    }

    [Fact]
    public async Task TripBetweenTwoStopsOfOneRouteRidesThatRoute()
    {
        var journeys = await _api.BuildTripStartingAt(38.8967, -77.0544, 38.9327, -77.0544, DateTime.Now, null);

        var ride = journeys.SelectMany(j => j.Legs).First(l => !string.IsNullOrEmpty(l.RouteId));
        Assert.Equal("Ho414_10", ride.RouteId);
    }

    [Fact]
    public async Task VersionCheckGivesTheStatusOrNotFoundAsHttpServiceException()
    {
        var old = await _api.GetVersionInfo("com.solderio.dallefen", "1.0.0", VersionPlatform.Android, "14");
        Assert.Equal(VersionStatus.UpdateRequired, old.Status);

        var ex = await Assert.ThrowsAsync<HttpServiceException>(() => _api.GetVersionInfo("com.solderio.dallefen", "9.9.9", VersionPlatform.Android, "14"));
        Assert.Equal(HttpStatusCode.NotFound, ex.HttpStatusCode);
    }

    [Fact]
    public async Task ServerErrorReachesTheCallerWithItsStatus()
    {
        var ex = await Assert.ThrowsAsync<HttpServiceException>(() => _api.GetItinerary("no-such-itinerary"));

        Assert.Equal(HttpStatusCode.NotFound, ex.HttpStatusCode);
        Assert.Equal("Internet", ex.ConnectivityInfo["NetworkAccess"]);
    }
}
