using Android.App;
using Android.Content;
using MvvmCross.Navigation;
using SytaRio.Core.Localization;
using SytaRio.Core.Services;
using SytaRio.Core.ViewModels;
using SytaRio.Core.ViewModels.Items;
using SytaRio.Droid;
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
        var ioc = TestPlatform.Start(_server);
        var tracking = ioc.Resolve<ITrackingService>();
        var journeys = await ioc.Resolve<ISytaRioApiService>().BuildTripStartingAt(38.8967, -77.0544, 38.9327, -77.0544, DateTime.Now, null);
        // As the trip planner opens a trip.
        await ioc.Resolve<IMvxNavigationService>().Navigate<object>(typeof(TripViewModel),
            new TripViewModel.Parameter { From = "Hill St", To = "Hillcrest", Journey = JourneyItemViewModel.GetObject(journeys[0]) });
        var trip = Assert.IsType<TripViewModel>(TestPlatform.Presenter.Stack[^1]);
        await trip.InitializeTask.Task;
        Assert.True(trip.CanTrackItinerary);

        await trip.TrackItinerary.ExecuteAsync();
        Assert.True(trip.IsTrackingOn);
        Assert.Contains(ActivityThread.Services, s => s is ItineraryTrackingService);
        var start = tracking.Itinerary.TrackingStop;
        Assert.Equal(ItineraryStopType.StartStop, start.Type);

        // The device, in the background, finds itself at the start stop.
        tracking.ValidateItineraryByLocation(start.StopLocation);

        var notifications = (NotificationManager)Application.Context.GetSystemService(Context.NotificationService);
        await TestPlatform.Until(() => notifications.Posted.Values.Any(n => n.Title == AppStrings.TrackingItineraryStartStopNotification));
        var posted = notifications.Posted.Values.Single();
        Assert.Contains(start.StopDetails.StopName, posted.Text);
        Assert.Equal(start.StopId, posted.Actions[^1].ActionIntent.Intent.GetStringExtra(NotificationsActionsBroadcastReceiver.DataStopIdKey));
        Assert.NotSame(start, tracking.Itinerary.TrackingStop);
        Assert.Equal(ItineraryStopType.FinalStop, tracking.Itinerary.TrackingStop.Type);
    }
}
