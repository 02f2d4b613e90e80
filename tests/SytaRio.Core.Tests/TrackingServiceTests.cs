using MvvmCross.Navigation;
using SytaRio.Core.Localization;
using SytaRio.Core.Services;
using SytaRio.Core.ViewModels;
using SytaRio.Core.ViewModels.Items;
using Xunit;

namespace SytaRio.Core.Tests;

[Collection("Mvx")]
public class TrackingServiceTests
{
    private readonly ApiServer _server;

    public TrackingServiceTests(ApiServer server)
    {
        _server = server;
    }

    [Fact]
    public async Task TrackedTripPostsTheStartStopWhenTheDeviceIsThereAndMovesOnToTheNextStop()
    {
        var ioc = TestPlatform.Start(_server, new App());
        var tracking = (TestTrackingService)ioc.Resolve<ITrackingService>();
        var journeys = await ioc.Resolve<ISytaRioApiService>().BuildTripStartingAt(38.8967, -77.0544, 38.9327, -77.0544, DateTime.Now, null);
        // As the trip planner opens a trip.
        await ioc.Resolve<IMvxNavigationService>().Navigate<object>(typeof(TripViewModel),
            new TripViewModel.Parameter { From = "Hill St", To = "Hillcrest", Journey = JourneyItemViewModel.GetObject(journeys[0]) });
        var trip = Assert.IsType<TripViewModel>(TestPlatform.Presenter.Stack[^1]);
        await trip.InitializeTask.Task;
        Assert.True(trip.CanTrackItinerary);

        await trip.TrackItinerary.ExecuteAsync();
        Assert.True(trip.IsTrackingOn);
        Assert.True(tracking.IsItineraryWatchRunning);
        var start = tracking.Itinerary.TrackingStop;
        Assert.Equal(ItineraryStopType.StartStop, start.Type);

        // The device, in the background, finds itself at the start stop.
        tracking.ValidateItineraryByLocation(start.StopLocation);

        await TestPlatform.Until(() => tracking.Posted.Count == 1);
        Assert.Equal(AppStrings.TrackingItineraryStartStopNotification, tracking.Posted[0].Title);
        Assert.Contains(start.StopDetails.StopName, tracking.Posted[0].Message);
        Assert.Equal(start.StopId, tracking.Posted[0].StopSchedule.StopId);
        Assert.NotSame(start, tracking.Itinerary.TrackingStop);
        Assert.Equal(ItineraryStopType.FinalStop, tracking.Itinerary.TrackingStop.Type);
    }
}
