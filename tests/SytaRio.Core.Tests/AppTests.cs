using MvvmCross.ViewModels;
using SytaRio.Core.Services;
using SytaRio.Core.Services.Contracts;
using SytaRio.Core.ViewModels;
using Xunit;

namespace SytaRio.Core.Tests;

[Collection("Mvx")]
public class AppTests
{
    private readonly ApiServer _server;

    public AppTests(ApiServer server)
    {
        _server = server;
    }

    [Fact]
    public void InitializeRegistersTheStartAndTheServices()
    {
        var ioc = TestPlatform.Start(_server);

        Assert.IsType<AppStart>(ioc.Resolve<IMvxAppStart>());
        // By convention: every creatable *Service against its interfaces, one instance each.
        Assert.IsType<SytaRioApiService>(ioc.Resolve<ISytaRioApiService>());
        Assert.Same(ioc.Resolve<IBindableDataService>(), ioc.Resolve<IBindableDataService>());
        // By name: one location service under its interface and its class.
        Assert.Same(ioc.Resolve<ProxyLocationService>(), ioc.Resolve<ILocationService>());
        Assert.IsType<RoutingService>(ioc.Resolve<IRoutingService>());
        Assert.Same(ioc.Resolve<NearbyArrivalsService>(), ioc.Resolve<NearbyArrivalsService>());
    }

    [Fact]
    public async Task StartOpensTheTabsAndAsksForUndeterminedPermissions()
    {
        var ioc = TestPlatform.Start(_server);
        ioc.RegisterSingleton<IPermissionService>(new UndeterminedPermissions());

        await ioc.Resolve<IMvxAppStart>().StartAsync();

        Assert.IsType<TabsViewModel>(TestPlatform.Presenter.Stack[0]);
        Assert.IsType<PermissionViewModel>(TestPlatform.Presenter.Stack[^1]);
    }

    private class UndeterminedPermissions : IPermissionService
    {
        public Task<AppPermissionStatus> CheckAsync(AppPermissionType permission) => Task.FromResult(AppPermissionStatus.NotDetermined);

        public Task<AppPermissionStatus> RequestAsync(AppPermissionType permission) => Task.FromResult(AppPermissionStatus.NotDetermined);
    }
}
