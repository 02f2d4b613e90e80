using System.Text.Json;
using SytaRio.AndroidHost;
using SytaRio.Core.Tests;
using Xunit;

namespace SytaRio.Droid.Tests;

public class StartTests
{
    /// <summary>
    /// The start as the host example runs it, on a device that never answered the location
    /// permission: the permission screen comes first, and only once the user is through it do push
    /// registration and the update check reach the server; then the home tab shows the departures
    /// the server computes near the device (each direction that has one), and, as the app installed
    /// is older than the server's latest, the update dialog over them.
    /// </summary>
    [Fact]
    public async Task StartShowsThePermissionScreenThenTheDeparturesNearby()
    {
        using var server = Ui.Start("--lat", "38.91476", "--lon", "-77.0544", "--location-permission", "undetermined", "--app-version", "2.0.0");

        Assert.StartsWith("PermissionView", Host.WaitUntilSettled(_ => { }));
        Assert.DoesNotContain(server.Output, line => line.Contains("RegisterOnNotificationHub") || line.Contains("VersionInfo"));

        var home = Ui.TapText("Continue");
        Assert.StartsWith("HomeView", home);
        Assert.Contains("NextTransportView (fragment in content)", home);
        using var arrivals = JsonDocument.Parse(await new HttpClient().GetStringAsync(server.Url + "Service.svc/Arrivals?lat=38.91476&lon=-77.0544"));
        foreach (var route in arrivals.RootElement.EnumerateArray())
        {
            foreach (var direction in route.GetProperty("DirectionArrivals").EnumerateArray().Where(d => d.GetProperty("Arrivals").GetArrayLength() > 0))
                Assert.Contains($"- {route.GetProperty("RouteName").GetString()} | {direction.GetProperty("Cardinal").GetString()} |", home);
        }
        Assert.Contains(server.Output, line => line.StartsWith("POST /Service.svc/RegisterOnNotificationHub"));
        Assert.Contains(server.Output, line => line.StartsWith("GET /Service.svc/VersionInfo"));
        Ui.Until(() => Android.App.Dialog.Showing.Count > 0);
        Assert.Contains("  AlertDialog: App Update Recommended\n    Update popup recommended\n    [Update, Cancel]\n", Ui.Settle().ReplaceLineEndings("\n"));
    }
}
