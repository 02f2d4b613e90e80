using Android.App;
using MvvmCross.Navigation;
using SytaRio.Droid;
using SytaRio.Core.ViewModels;
using Xunit;

namespace SytaRio.Core.Tests;

[Collection("Mvx")]
public class HomeViewModelTests
{
    private readonly ApiServer _server;

    public HomeViewModelTests(ApiServer server)
    {
        _server = server;
    }

    /// <summary>
    /// The iOS home map's trip to a fare card store (its info window tapped), which the iOS trip test
    /// (planned from the address screen, up to the trips found) doesn't reach: the journey's steps,
    /// its tracking once confirmed, and the close that asks while it is tracked: kept tracking, the
    /// details stay open; confirmed, the tracking stops.
    /// </summary>
    [Fact]
    public async Task TripToAFareCardStoreOpensWithItsStepsIsTrackedAndClosesBackToTheTripsFound()
    {
        var ioc = TestPlatform.Start(_server);
        await ioc.Resolve<IMvxNavigationService>().Navigate<HomeViewModel>();
        var home = Assert.IsType<HomeViewModel>(TestPlatform.Presenter.Stack[^1]);
        home.UserLocation = new Coordinates { Latitude = 38.8967, Longitude = -77.0544 };

        // The info window of a fare card store on the map is tapped.
        home.NavigateToFareCardStore(38.9327, -77.0544, "Fare cards\n555-0100\n1 Hillcrest Rd");
        Assert.True(home.IsDirectionsModeOn);
        await TestPlatform.Until(() => home.TripRequest.Journeys.Count > 0);

        home.OpenJourneyDetailsCommand.Execute(home.TripRequest.Journeys[0]);
        Assert.True(home.TripRequest.TripDetailsVisible);
        Assert.True(home.TripSteps[0].IsStartDestination);
        Assert.Equal("1 Hillcrest Rd", home.TripSteps[^1].StopName);

        await TestPlatform.Answer("Confirm", home.TrackItineraryCommand.ExecuteAsync());
        Assert.True(home.IsTrackItineraryOn);
        Assert.Contains(ActivityThread.Services, s => s is ItineraryTrackingService);

        await TestPlatform.Answer("Continue", home.CloseJourneyDetailsCommand.ExecuteAsync());
        Assert.True(home.TripRequest.TripDetailsVisible);
        await TestPlatform.Answer("Confirm", home.CloseJourneyDetailsCommand.ExecuteAsync());
        Assert.DoesNotContain(ActivityThread.Services, s => s is ItineraryTrackingService);
        Assert.False(home.TripRequest.TripDetailsVisible);
        Assert.True(home.TripRequest.TripResultsVisible);
    }
}
