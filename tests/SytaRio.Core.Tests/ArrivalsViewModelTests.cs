using MvvmCross.Navigation;
using SytaRio.Core.ViewModels;
using Xunit;

namespace SytaRio.Core.Tests;

[Collection("Mvx")]
public class ArrivalsViewModelTests
{
    private readonly ApiServer _server;

    public ArrivalsViewModelTests(ApiServer server)
    {
        _server = server;
    }

    /// <summary>
    /// The arrivals' grouping, which the tracking job test (the screen opened with its arrivals)
    /// doesn't check: in time order, a row per hour holding that hour's times.
    /// </summary>
    [Fact]
    public async Task ReviewedStopsArrivalsAreListedInTimeOrderGroupedByHour()
    {
        var ioc = TestPlatform.Start(_server);

        // What the tracking service stores and opens when the user reviews a stop's arrivals.
        ioc.Resolve<ALVETRA.Xamarin.Core.Services.Interfaces.ISettingsService<AppSettings>>().Settings.StopScheduleMeta =
            new StopScheduleMeta { StopId = "1005", RouteId = "Ho414_10", Cardinal = "Northbound" };
        await ioc.Resolve<IMvxNavigationService>().Navigate<ArrivalsViewModel>();
        var arrivals = Assert.IsType<ArrivalsViewModel>(TestPlatform.Presenter.Stack[^1]);
        await arrivals.InitializeTask.Task;

        Assert.NotEmpty(arrivals.Arrivals);
        Assert.All(arrivals.Arrivals, row => Assert.All(row.Times, t => Assert.Equal(row.Time.Hour, t.Time.Hour)));
        Assert.Equal(arrivals.Arrivals.Select(r => r.Time).Order(), arrivals.Arrivals.Select(r => r.Time));
    }
}
