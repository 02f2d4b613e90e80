using ALVETRA.Xamarin.Core.Services.Interfaces;
using CoreLocation;
using Foundation;
using Melvitix.Native;
using MvvmCross;
using SytaRio.Core;
using SytaRio.Core.Common;
using SytaRio.Core.Tests;
using SytaRio.iOSHost;
using UIKit;
using Xunit;

namespace SytaRio.iOS.Tests;

/// <summary>The iOS app started as iOS starts it, and the jobs only the iOS app offers, run from the start.</summary>
[Collection("Mvx")]
public class AppTests(ApiServer server)
{
    /// <summary>
    /// The app starts as iOS starts it: the tabs AppStart opens give their place to the home map,
    /// alone on the navigation stack, with the routes near the device's location (where the map
    /// settles when the location is denied); the tabs' start work has run (the push registration).
    /// </summary>
    [Theory]
    [InlineData("granted")]
    [InlineData("denied")]
    public void AppStartsOnTheHomeMapWithTheRoutesNearby(string locationPermission)
    {
        var screen = IosApp.Start(server, "--lat", "38.91476", "--lon", "-77.0544", "--location-permission", locationPermission);

        Assert.StartsWith("HomeView\n", screen.ReplaceLineEndings("\n"));
        Assert.Contains("arrivalsTableView: 4 rows\n      - 10\n      - 32\n      - P5\n      - R1", screen.ReplaceLineEndings("\n"));
        Assert.True(UIApplication.SharedApplication.IsRegisteredForRemoteNotifications);
    }

    /// <summary>
    /// A nearby route tapped on the home map, and its direction chosen, opens the route panel at
    /// the stop nearest the user: its next departures and schedule, and the route's stops on the
    /// map; another route chosen then shows in the panel instead.
    /// </summary>
    [Fact]
    public void ARouteNearbyShowsItsStopsDepartures()
    {
        IosApp.Start(server);
        Assert.Contains("[10 Northbound, 10 Southbound, Cancel]", IosApp.TapRow("arrivalsTableView", 0));

        var screen = IosApp.TapAlert("10 Northbound");

        Assert.Contains("RouteNameLabel: 10 Hill St - Wharf to Hillcrest", screen);
        Assert.Contains("StopNameLabel: Market Square (11005)", screen);
        Assert.Contains("UpcomingArrivalsCollectionView: 3 rows", screen);
        Assert.Contains("      - Market Square", screen);
        Assert.DoesNotContain("RouteInfoPanel (hidden)", screen);

        // Another route, while the panel is open, takes its place there.
        IosApp.TapRow("arrivalsTableView", 1);
        screen = IosApp.TapAlert("32 Eastbound");
        Assert.Contains("RouteNameLabel: 32 Main St Crosstown", screen);
        Assert.DoesNotContain("RouteInfoPanel (hidden)", screen);
    }

    /// <summary>
    /// The stop of a route viewed is a recent stop; with background vibrations on in the settings
    /// and the location always allowed, its beacon's region entered while the app is in the
    /// background posts the stop's notification.
    /// </summary>
    [Fact]
    public void ARecentStopsBeaconInTheBackgroundPostsItsNotification()
    {
        IosApp.Start(server);
        IosApp.TapRow("arrivalsTableView", 0);
        IosApp.TapAlert("10 Northbound");
        CLLocationManager.ReportAuthorization(CLAuthorizationStatus.AuthorizedAlways);
        var tabBar = Host.Find<UITabBar>(IosApp.Top, "TabBar");
        tabBar.TapItem(tabBar.Items.First(item => item.Title == "Menu"));
        IosApp.Settle();
        IosApp.TapRow("TableView", 1, section: 2);
        var offlineVibration = Host.Find<UISwitch>(IosApp.Top, "swOfflineVibrartion");
        offlineVibration.On = true;
        offlineVibration.SendActionForControlEvents(UIControlEvent.ValueChanged);

        UIApplication.SharedApplication.EnterBackground();
        CLLocationManager.ReportRegionState("SB1005", CLRegionState.Inside);

        Assert.True(SpinWait.SpinUntil(() => UIApplication.SharedApplication.ScheduledLocalNotifications.Any(n => n.AlertTitle.Contains("11005")), 10000));
    }

    /// <summary>
    /// In trip planning, the time chosen on the trip time screen and the address chosen on the
    /// address screen become the trip's; the trip found goes there.
    /// </summary>
    [Fact]
    public void ATripTakesTheTimeAndAddressChosen()
    {
        IosApp.Start(server);
        IosApp.TapBarButton(item => item.RightBarButtonItems[0]);
        IosApp.Tap("TimePickerButton");
        var picker = Host.Find<UIDatePicker>(IosApp.Top, "TimePicker");
        picker.SetDate((NSDate)DateTime.Today.AddHours(8).AddMinutes(30), false);
        picker.SendActionForControlEvents(UIControlEvent.ValueChanged);
        var timeType = Host.Find<UISegmentedControl>(IosApp.Top, "TimeTypeSwitch");
        timeType.SelectedSegment = 1;
        timeType.SendActionForControlEvents(UIControlEvent.ValueChanged);
        var screen = IosApp.TapBarButton(item => item.RightBarButtonItem);
        // The picker's hour and minute are taken as UTC today's, shown in local time.
        Assert.Contains($"arrive at: {new DateTime(2000, 1, 1, 8, 30, 0, DateTimeKind.Utc).ToLocalTime():h:mm}", screen);

        IosApp.Tap("ToAddressPickButton");
        Host.Find<UISearchBar>(IosApp.Top, "searchBar").Text = "Hillcrest";
        IosApp.Settle();
        screen = IosApp.TapRow("TableView", 0);
        Assert.Contains("ToAddressLabel: 1 University Pl, Riverton", screen);

        screen = IosApp.Tap("BuildATripButton");
        Assert.Matches(@"ItinerariesTableView: [1-9]\d* rows", screen);
    }

    /// <summary>
    /// The tutorial, opened from the tab bar's menu, pages through its pictures; finishing it
    /// marks it shown and goes back to the menu.
    /// </summary>
    [Fact]
    public void TheTutorialPagesToItsEndAndFinishes()
    {
        IosApp.Start(server);
        var tabBar = Host.Find<UITabBar>(IosApp.Top, "TabBar");
        tabBar.TapItem(tabBar.Items.First(item => item.Title == "Menu"));
        IosApp.Settle();
        var screen = IosApp.TapRow("TableView", 2, section: 2);
        Assert.Contains("page 1 of 3", screen);

        var pages = Host.Find<UIPageViewController>(IosApp.Top, "pageController");
        while (pages.Swipe(UIPageViewControllerNavigationDirection.Forward))
        {
        }
        Assert.Contains("page 3 of 3", IosApp.Settle());

        screen = IosApp.TapBarButton(item => item.RightBarButtonItem);
        Assert.StartsWith("HomeView > AdditionalView\n", screen.ReplaceLineEndings("\n"));
        Assert.True(Mvx.IoCProvider.Resolve<ISettingsService<AppSettings>>().Settings.TutorialWasShown);
    }

    /// <summary>
    /// In the brand that monitors beacons, with location allowed, the scan finds the beacons in
    /// range and their battery readings reach the server when it ends.
    /// </summary>
    [Fact]
    public void BeaconHealthScanSendsTheBatteryReadingsOfTheBeaconsInRange()
    {
        var beacon = new BLUSBeacon(0x1005, new BLUBattery(2.75f));
        Constants.AppBrand.Current = Constants.AppBrand.Houston;
        Constants.Settings.BeaconHealthTrackingTimeout = TimeSpan.FromSeconds(1);
        BLUBeaconManager.PutInRange(beacon);
        try
        {
            IosApp.Start(server, "--location-permission", "granted");
            Assert.True(SpinWait.SpinUntil(() => server.Output.Contains("  beacon Ho414/1005: battery 2.75"), TimeSpan.FromSeconds(10)));
        }
        finally
        {
            BLUBeaconManager.TakeOutOfRange(beacon);
            Constants.AppBrand.Current = Constants.AppBrand.Fenbedex;
            Constants.Settings.BeaconHealthTrackingTimeout = TimeSpan.FromSeconds(30);
        }
    }

    /// <summary>
    /// With the server's data asking iOS users for a newer version, the update check's alert shows
    /// from the start with the server's message; its button opens the app's page in the store and,
    /// as the update is required, leaves the alert open.
    /// </summary>
    [Fact]
    public void AnUpdateRequiredShowsTheServersMessageAndOpensTheStore()
    {
        using var updating = ApiServer.WithData(data => data["apps"]!.AsArray().Single(app => (string)app!["platform"] == "Ios")!["minimum"] = "3.0.0");
        var alert = "PersistentAlertView \"App Update Required\"\n  A newer version of the app is in the App Store. [Update]";
        Assert.Contains(alert, IosApp.Start(updating).ReplaceLineEndings("\n"));

        var screen = IosApp.TapAlert("Update");

        Assert.Equal("itms://itunes.apple.com/us/app/apple-store/idYOUR_APP_STORE_ID?mt=8", UIApplication.SharedApplication.OpenedUrls[^1].AbsoluteString);
        Assert.Contains(alert, screen.ReplaceLineEndings("\n"));
    }
}
