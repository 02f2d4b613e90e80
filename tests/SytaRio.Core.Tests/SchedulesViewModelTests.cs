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
        var ioc = TestPlatform.Start(_server, new App());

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

        await route.ShowScheduleCommand.ExecuteAsync(rows[0]);
        Assert.IsType<ScheduleViewModel>(TestPlatform.Presenter.Stack[^1]);
    }
}
