using MvvmCross.Navigation;
using SytaRio.Core.ViewModels;
using Xunit;

namespace SytaRio.Core.Tests;

[Collection("Mvx")]
public class MenuViewModelTests
{
    private readonly ApiServer _server;

    public MenuViewModelTests(ApiServer server)
    {
        _server = server;
    }

    [Fact]
    public async Task MenuOpensPagesInTheAppLanguageAndScreensInTheApp()
    {
        var ioc = TestPlatform.Start(_server);
        await ioc.Resolve<IMvxNavigationService>().Navigate<MenuViewModel>();
        var menu = (MenuViewModel)TestPlatform.Presenter.Stack[^1];
        var clicks = MenuClicks();

        await menu.OpenServiceAlertsUrl.ExecuteAsync();
        await menu.OpenFeedbackUrl.ExecuteAsync();
        await menu.ShowSettings.ExecuteAsync();

        Assert.Equal(new[] { MenuViewModel.ServiceAlertsUrl + "&lang=en", MenuViewModel.FeedbackUrl }, TestPlatform.Opened);
        Assert.IsType<SettingsViewModel>(TestPlatform.Presenter.Stack[^1]);
        Assert.Equal(clicks + 3, MenuClicks());
    }

    private static int MenuClicks() => Firebase.Analytics.FirebaseAnalytics.GetInstance(null).LoggedEvents.Count(e => e.Name == "menu_item_click");
}
