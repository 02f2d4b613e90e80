using ALVETRA.Xamarin.Core.Services.Interfaces;
using MvvmCross.Navigation;
using SytaRio.Core.Common;
using SytaRio.Core.ViewModels;
using Xunit;

namespace SytaRio.Core.Tests;

[Collection("Mvx")]
public class TripPlannerViewModelTests
{
    private readonly ApiServer _server;

    public TripPlannerViewModelTests(ApiServer server)
    {
        _server = server;
    }

    [Fact]
    public async Task StartFromTheMapAndDestinationFromSearchGiveTripsAndTheChosenTripsSteps()
    {
        var ioc = TestPlatform.Start(_server);
        // The map shows the default area.
        ioc.Resolve<IAppStateService<AppState>>().AppState.CurrentMapView = new MapViewSettings(Branding.DefaultLocation, 14);
        await ioc.Resolve<IMvxNavigationService>().Navigate<object>(typeof(TripPlannerViewModel), new CallbackParameter());
        var planner = Assert.IsType<TripPlannerViewModel>(TestPlatform.Presenter.Stack[^1]);
        await planner.InitializeTask.Task;

        // A long press on the map near Hill St, used as the start (the dialog's first button).
        await planner.SetFirstCoordinate.ExecuteAsync(new Coordinates { Latitude = 38.8967, Longitude = -77.0544 });
        Assert.True(planner.IsFromSet);

        await planner.ShowToPicker.ExecuteAsync();
        var picker = Assert.IsType<AddressChooseViewModel>(TestPlatform.Presenter.Stack[^1]);
        picker.SearchQuery = "Union Hospital";
        await TestPlatform.Until(() => picker.Results?.Count > 0);
        picker.SelectItemCommand.Execute(picker.Results[0]);

        await TestPlatform.Until(() => planner.IsTripOptions && !planner.IsLoading);
        Assert.Equal("900 Hill St, Riverton, DC 20007", planner.ToLabel);
        Assert.Contains(planner.TripOptions[0].Legs, l => l.RouteId == "Ho414_10");

        await planner.ShowTrip.ExecuteAsync(planner.TripOptions[0]);
        var trip = Assert.IsType<TripViewModel>(TestPlatform.Presenter.Stack[^1]);
        await trip.InitializeTask.Task;

        Assert.Equal(planner.FromLabel, trip.TripSteps[0].StopName);
        Assert.Equal("900 Hill St, Riverton, DC 20007", trip.TripSteps[^1].StopName);
        Assert.Equal(planner.TripOptions[0].ItineraryId, ioc.Resolve<IBindableDataService>().CurrentJourney.ItineraryId);
    }
}
