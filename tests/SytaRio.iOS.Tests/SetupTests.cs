using ALVETRA.Xamarin.Core.Services.Interfaces;
using MvvmCross;
using SytaRio.Core;
using UIKit;
using Xunit;

namespace SytaRio.iOS.Tests;

[Collection("Mvx")]
public class SetupTests
{
    /// <summary>
    /// The application delegate's setup, run as the delegate runs it at launch, gives the core the
    /// iOS services it resolves.
    /// </summary>
    [Fact]
    public void SetupRegistersTheIosServices()
    {
        SytaRio.Core.Tests.TestDevice.Install();
        var setup = new Setup<App>();
        setup.PlatformInitialize(new AppDelegate(), new UIWindow(UIScreen.MainScreen.Bounds));
        setup.InitializePrimary();
        setup.InitializeSecondary();

        Assert.IsType<ALVETRA.Xamarin.iOS.DialogService>(Mvx.IoCProvider.Resolve<IDialogService>());
        Assert.IsType<BeaconHealthService>(Mvx.IoCProvider.Resolve<IBeaconHealthService>());
        Assert.NotNull(Mvx.IoCProvider.Resolve<IAnalyticsService>());
    }
}
