using MvvmCross.Navigation;
using SytaRio.Core.ViewModels;
using Xunit;

namespace SytaRio.Core.Tests;

[Collection("Mvx")]
public class SearchViewModelTests
{
    private readonly ApiServer _server;

    public SearchViewModelTests(ApiServer server)
    {
        _server = server;
    }

    [Fact]
    public async Task SearchFromTheMapFindsTheStopAroundTheMapCentre()
    {
        var ioc = TestPlatform.Start(_server);
        await ioc.Resolve<IMvxNavigationService>().Navigate<HomeViewModel>();
        var home = (HomeViewModel)TestPlatform.Presenter.Stack[^1];
        home.CurrentCoordinates = Branding.DefaultLocation;

        home.OpenSearchPageCommand.Execute("Market");
        var search = Assert.IsType<SearchViewModel>(TestPlatform.Presenter.Stack[^1]);
        Assert.Equal("Market", search.SearchQuery);
        search.SearchCommand.Execute(search.SearchQuery);
        await TestPlatform.Until(() => search.Results?.Count > 0);

        Assert.Contains(search.Results, r => r is StopResultItemViewModel stop && stop.Item.StopId == "1005");
    }

    [Fact]
    public async Task WithoutAQueryTheRecentStopsAreListedAndARemovedOneIsForgotten()
    {
        var ioc = TestPlatform.Start(_server);
        var settings = RecentStopsViewModelTests.SaveTwoRecentStops(ioc);
        await ioc.Resolve<IMvxNavigationService>().Navigate<HomeViewModel>();
        var home = (HomeViewModel)TestPlatform.Presenter.Stack[^1];
        home.CurrentCoordinates = Branding.DefaultLocation;

        home.OpenSearchPageCommand.Execute(null);
        var search = Assert.IsType<SearchViewModel>(TestPlatform.Presenter.Stack[^1]);
        Assert.True(search.IsShowingRecents);
        Assert.Equal(new[] { "1005", "1101" }, search.DisplayedItems.Select(i => ((StopResultItemViewModel)i).Item.StopId));

        search.RemoveRecentCommand.Execute(search.DisplayedItems[0]);
        settings.Load();
        Assert.Equal("1101", Assert.Single(settings.Settings.Recent20Stops).StopId);

        search.SearchCommand.Execute("Market");
        await TestPlatform.Until(() => search.Results?.Count > 0);
        Assert.False(search.IsShowingRecents);
        Assert.Same(search.Results, search.DisplayedItems);
    }
}
