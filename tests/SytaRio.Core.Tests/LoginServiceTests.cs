using MvvmCross;
using SytaRio.Core.Services;
using Xunit;

namespace SytaRio.Core.Tests;

[Collection("Mvx")]
public class LoginServiceTests
{
    private readonly ILoginService _login;

    public LoginServiceTests(ApiServer server)
    {
        _login = TestPlatform.Start(server).Resolve<ILoginService>();
    }

    /// <summary>
    /// The token refresh, which no job test reaches (the fare test's tokens don't expire), and the
    /// log out forgetting the refresh token.
    /// </summary>
    [Fact]
    public async Task RefreshGivesNewTokensAndSignOutForgetsThem()
    {
        await _login.Login("rider@example.com", "ride2work");

        Assert.True(LoginService.IsRefreshSuccessful(await _login.RefreshTokens()));
        // As after a restart: a new service asked at once to refresh the stored tokens.
        var restarted = (ILoginService)Mvx.IoCProvider.IoCConstruct(typeof(LoginService));
        Assert.True(LoginService.IsRefreshSuccessful(await restarted.RefreshTokens()));

        await _login.LogOut();
        Assert.Null(_login.RefreshToken);
    }
}
