using MvvmCross.Navigation;
using SytaRio.Core.ViewModels;
using Xunit;

namespace SytaRio.Core.Tests;

[Collection("Mvx")]
public class RouteAlertsViewModelTests
{
    private readonly ApiServer _server;

    public RouteAlertsViewModelTests(ApiServer server)
    {
        _server = server;
    }

    [Fact]
    public async Task AlertsScreenListsTheRoutesActiveIncidents()
    {
        var ioc = TestPlatform.Start(_server);

        await ioc.Resolve<IMvxNavigationService>().Navigate<object>(typeof(RouteAlertsViewModel), "Ho414_32");
        var alerts = Assert.IsType<RouteAlertsViewModel>(TestPlatform.Presenter.Stack[^1]);
        await alerts.InitializeTask.Task;

        Assert.Contains("sidewalk work", Assert.Single(alerts.Incidents).Description);
        Assert.False(alerts.NoData);
    }
}
