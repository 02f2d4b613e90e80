using ALVETRA.Xamarin.Core.Services.Interfaces;
using MvvmCross.Navigation;
using SytaRio.Core.Entities;
using SytaRio.Core.ViewModels;
using Xunit;

namespace SytaRio.Core.Tests;

[Collection("Mvx")]
public class RecentStopsViewModelTests
{
    private readonly ApiServer _server;

    public RecentStopsViewModelTests(ApiServer server)
    {
        _server = server;
    }

    [Fact]
    public async Task RecentStopsListTheSavedStopsAndARemovedOneStaysRemoved()
    {
        var ioc = TestPlatform.Start(_server);
        var settings = SaveTwoRecentStops(ioc);
        await ioc.Resolve<IMvxNavigationService>().Navigate<HomeViewModel>();

        ((HomeViewModel)TestPlatform.Presenter.Stack[^1]).OpenRecentStopsPageCommand.Execute();
        var recent = Assert.IsType<RecentStopsViewModel>(TestPlatform.Presenter.Stack[^1]);
        Assert.Equal(new[] { "1005", "1101" }, recent.Stops.Select(s => s.StopDetails.StopId));

        recent.RemoveStop.Execute(recent.Stops[0]);

        settings.Load();
        Assert.Equal("1101", Assert.Single(settings.Settings.Recent20Stops).StopId);
        Assert.Single(recent.Stops);
    }

    /// <summary>
    /// Market Square, then Main St &amp; River Rd, as the rider viewed them.
    /// </summary>
    public static ISettingsService<AppSettings> SaveTwoRecentStops(MvvmCross.IoC.IMvxIoCProvider ioc)
    {
        var settings = ioc.Resolve<ISettingsService<AppSettings>>();
        settings.Settings.Recent20Stops = new List<StopDetails>
        {
            new(new Stop { StopId = "1005", StopName = "Market Square" }, "Ho414_10", "Ho414_10_N", "Northbound"),
            new(new Stop { StopId = "1101", StopName = "Main St & River Rd" }, "Ho414_32", "Ho414_32_E", "Eastbound"),
        };
        settings.Save();
        return settings;
    }
}
