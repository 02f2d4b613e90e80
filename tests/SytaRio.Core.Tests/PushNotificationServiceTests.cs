using ALVETRA.Xamarin.Core.Services.Interfaces;
using Xunit;

namespace SytaRio.Core.Tests;

[Collection("Mvx")]
public class PushNotificationServiceTests
{
    private readonly ApiServer _server;

    public PushNotificationServiceTests(ApiServer server)
    {
        _server = server;
    }

    [Fact]
    public async Task NewTokenIsRegisteredOnTheHubAndAMessageWithALinkOpensIt()
    {
        var ioc = TestPlatform.Start(_server);
        var push = (PushNotificationService)ioc.Resolve<IPushNotificationService>();

        // As the messaging service hands in a new token, then a message received in the app.
        await push.OnRegistered("device-token-1");
        push.ProcessInAppNotification("Route 10 detour today", "https://example.com/detour");

        var settings = ioc.Resolve<ISettingsService<AppSettings>>().Settings;
        Assert.Equal("device-token-1", settings.SuccessfulRegistration.NotificationToken);
        Assert.Equal(settings.InstallationId, settings.SuccessfulRegistration.InstallationId);
        Assert.Contains("Route 10 detour today", TestPlatform.Dialogs.Shown);
        await TestPlatform.Until(() => TestPlatform.Opened.Contains("https://example.com/detour"));
    }
}
