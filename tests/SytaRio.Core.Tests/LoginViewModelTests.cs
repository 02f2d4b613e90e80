using MvvmCross.Navigation;
using SytaRio.Core.Services;
using SytaRio.Core.ViewModels;
using Xunit;

namespace SytaRio.Core.Tests;

[Collection("Mvx")]
public class LoginViewModelTests
{
    private readonly ApiServer _server;

    public LoginViewModelTests(ApiServer server)
    {
        _server = server;
    }

    [Fact]
    public async Task SignInFromTheTicketScreenTakesTheTypedCredentialsAndReturns()
    {
        var ioc = TestPlatform.Start(_server);
        await ioc.Resolve<IMvxNavigationService>().Navigate<TicketViewModel>();
        await ((TicketViewModel)TestPlatform.Presenter.Stack[^1]).SignIn.ExecuteAsync();
        var login = Assert.IsType<LoginViewModel>(TestPlatform.Presenter.Stack[^1]);
        Assert.False(login.Login.CanExecute());

        login.Email = "rider@example.com";
        login.Password = "ride2work";
        await login.Login.ExecuteAsync();

        Assert.NotNull(ioc.Resolve<ILoginService>().AccessToken);
        Assert.IsType<TicketViewModel>(TestPlatform.Presenter.Stack[^1]);
    }
}
