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

    [Fact]
    public async Task SignInWithThePasswordGetsTokensAndAWrongPasswordIsRefused()
    {
        Assert.False(await _login.Login("rider@example.com", "wrong"));
        Assert.Null(_login.AccessToken);

        Assert.True(await _login.Login("rider@example.com", "ride2work"));
        Assert.NotNull(_login.AccessToken);
        Assert.True(_login.AccessExpiration > DateTime.UtcNow);
    }

    [Fact]
    public async Task RefreshGivesNewTokensAndSignOutForgetsThem()
    {
        await _login.Login("rider@example.com", "ride2work");

        Assert.True(LoginService.IsRefreshSuccessful(await _login.RefreshTokens()));

        await _login.LogOut();
        Assert.Null(_login.RefreshToken);
    }
}
