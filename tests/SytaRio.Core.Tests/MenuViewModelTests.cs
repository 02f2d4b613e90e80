using MvvmCross.Navigation;
using SytaRio.Core.Services.Contracts;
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
        var ioc = TestPlatform.Start(_server, new App());
        await ioc.Resolve<IMvxNavigationService>().Navigate<MenuViewModel>();
        var menu = (MenuViewModel)TestPlatform.Presenter.Stack[^1];

        await menu.OpenServiceAlertsUrl.ExecuteAsync();
        await menu.OpenFeedbackUrl.ExecuteAsync();
        await menu.ShowSettings.ExecuteAsync();

        Assert.Equal(new[] { MenuViewModel.ServiceAlertsUrl + "&lang=en", MenuViewModel.FeedbackUrl }, TestPlatform.WebNavigator.Opened);
        Assert.IsType<SettingsViewModel>(TestPlatform.Presenter.Stack[^1]);
        Assert.Equal(3, ((TestFirebase)ioc.Resolve<IFirebaseService>()).Events.Count(e => e == "menu_item_click"));
    }
}
