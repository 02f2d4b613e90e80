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
        var ioc = TestPlatform.Start(_server, new App());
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
}
