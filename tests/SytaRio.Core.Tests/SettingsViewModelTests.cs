using ALVETRA.Xamarin.Core.Services.Interfaces;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using SytaRio.Core.ViewModels;
using Xunit;

namespace SytaRio.Core.Tests;

[Collection("Mvx")]
public class SettingsViewModelTests
{
    private readonly ApiServer _server;

    public SettingsViewModelTests(ApiServer server)
    {
        _server = server;
    }

    [Fact]
    public async Task ProviderSwitchIsSavedAndAnnouncedWhenTheScreenLeaves()
    {
        var ioc = TestPlatform.Start(_server);
        var announced = 0;
        using var token = ioc.Resolve<IMvxMessenger>().Subscribe<ChangeServiceItemProvidersMessage>(_ => announced++);
        await ioc.Resolve<IMvxNavigationService>().Navigate<HomeViewModel>();
        ((HomeViewModel)TestPlatform.Presenter.Stack[^1]).OpenSettingsPageCommand.Execute();
        var settings = Assert.IsType<SettingsViewModel>(TestPlatform.Presenter.Stack[^1]);
        var enabled = settings.IsZipCarsEnabled;

        settings.IsZipCarsEnabled = !enabled;
        // The platform view deactivates its view model when it leaves the screen.
        settings.Deactivate();

        var store = ioc.Resolve<ISettingsService<AppSettings>>();
        store.Load();
        Assert.Equal(!enabled, store.Settings.IsZipCarsEnabled);
        Assert.Equal(1, announced);
    }
}
