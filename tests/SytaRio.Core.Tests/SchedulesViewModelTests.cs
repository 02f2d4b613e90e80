using ALVETRA.Xamarin.Core.Services.Interfaces;
using MvvmCross.Navigation;
using SytaRio.Core.Localization;
using SytaRio.Core.ViewModels;
using Xunit;

namespace SytaRio.Core.Tests;

[Collection("Mvx")]
public class SchedulesViewModelTests
{
    private readonly ApiServer _server;

    public SchedulesViewModelTests(ApiServer server)
    {
        _server = server;
    }

    [Fact]
    public async Task ChosenRouteShowsItsTimetablesByServiceDaysAndIsKeptAsRecent()
    {
        var ioc = TestPlatform.Start(_server);

        // As the menu opens it.
        await ioc.Resolve<IMvxNavigationService>().Navigate<object>(typeof(SchedulesViewModel), AppStrings.MenuViewRouteSchedules);
        var schedules = Assert.IsType<SchedulesViewModel>(TestPlatform.Presenter.Stack[^1]);
        await TestPlatform.Until(() => schedules.VisibleRoutes.Count > 0 && !schedules.IsLoading);
        Assert.Equal("Ho414", schedules.SelectedAgencyId);

        await schedules.RouteSelectedCommand.ExecuteAsync(schedules.VisibleRoutes.First(r => r.Id == "Ho414_10"));
        var route = Assert.IsType<RouteInfoViewModel>(TestPlatform.Presenter.Stack[^1]);
        await route.InitializeTask.Task;

        Assert.Equal("Ho414_10", ioc.Resolve<ISettingsService<AppSettings>>().Settings.RecentSchedules[0].RouteId);
        var rows = route.RouteItems.Where(r => r.IsDirection).ToList();
        Assert.Contains(rows, r => r.CardinalDirection == "Northbound");
        Assert.Contains(rows, r => r.CardinalDirection == "Southbound");

        // The timetable: the variant's stops down the side, a cell at each of them for every trip.
        await route.ShowScheduleCommand.ExecuteAsync(rows.First(r => r.CardinalDirection == "Northbound"));
        var timetable = Assert.IsType<ScheduleViewModel>(TestPlatform.Presenter.Stack[^1]);
        await timetable.InitializeTask.Task;
        Assert.Equal(new[] { "1001", "1002", "1003", "1004", "1005", "1006", "1007", "1008", "1009" },
            timetable.Schedule.Where(i => i.IsStop).OrderBy(i => i.Row).Select(i => i.Stop.StopId));
        Assert.All(timetable.Schedule.Where(i => i.IsTime).GroupBy(i => i.Column), trip => Assert.Equal(9, trip.Count()));
        Assert.Contains(timetable.Schedule, i => i.IsTime && i.Row == 8 && i.Label != "-");
    }
}
