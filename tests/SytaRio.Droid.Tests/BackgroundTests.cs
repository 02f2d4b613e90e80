using Android.App;
using Android.Content;
using Android.Bluetooth;
using Firebase.Messaging;
using SytaRio.Core.Common;
using SytaRio.Droid.Services.Notifications;
using Xunit;
using static SytaRio.Droid.Tests.Ui;

namespace SytaRio.Droid.Tests;

/// <summary>The app's background jobs: its services, as the system and the device run them.</summary>
public class BackgroundTests
{
    /// <summary>
    /// Firebase starts the messaging service and hands it a new token, then a message: the token is
    /// registered with the server, and the message shown, its link opened when the user asks.
    /// </summary>
    [Fact]
    public void APushMessageShowsItsNotificationWhoseTapOpensItsLinkAndANewTokenIsRegistered()
    {
        using var server = Start();
        Application.Context.StartService(new Intent(Application.Context, typeof(MessagingService)));
        var messaging = ActivityThread.Services.OfType<MessagingService>().Single();
        messaging.OnNewToken("token-2");
        Until(() => server.Output.Any(line => line.EndsWith(": token token-2")));

        messaging.OnMessageReceived(new RemoteMessage(new Dictionary<string, string> { ["webUrl"] = "https://transit-redirect.example/?id=5" },
            new RemoteMessage.Notification("Service alert", "Route 10 detoured")));
        Settle();
        var notification = Dialog.Showing.OfType<AlertDialog>().Single();
        Assert.Equal(($"Push notification in app title: {Constants.AppBrand.ApplicationName}", "Route 10 detoured"), (notification.Title, notification.Message));
        Answer("Push notification open url");
        Assert.Equal((Intent.ActionView, "https://transit-redirect.example/?id=5"), (Front.StartedActivities[^1].Action, Front.StartedActivities[^1].Data.ToString()));
    }

    /// <summary>
    /// In the brand that monitors beacons, with location allowed, the scan finds the beacons in
    /// range and their battery readings reach the server when it ends.
    /// </summary>
    [Fact]
    public void BeaconHealthScanSendsTheBatteryReadingsOfTheBeaconsInRange()
    {
        var beacon = new BluetoothBeacon { SBeaconId = 0x1005, BatteryVoltage = 2.75 };
        Constants.AppBrand.Current = Constants.AppBrand.Houston;
        Constants.Settings.BeaconHealthTrackingTimeout = TimeSpan.FromSeconds(1);
        BluetoothBeacon.PutInRange(beacon);
        try
        {
            using var server = Start("--location-permission", "granted");
            Until(() => server.Output.Contains("  beacon Ho414/1005: battery 2.75"));
        }
        finally
        {
            BluetoothBeacon.TakeOutOfRange(beacon);
            Constants.AppBrand.Current = Constants.AppBrand.Fenbedex;
            Constants.Settings.BeaconHealthTrackingTimeout = TimeSpan.FromSeconds(30);
        }
    }
}
