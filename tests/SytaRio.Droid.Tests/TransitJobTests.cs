using System.Text.Json;
using Android.App;
using Android.Bluetooth;
using Android.Content;
using Android.Graphics;
using Android.Locations;
using Android.Widget;
using Xunit;
using static SytaRio.Droid.Tests.Ui;

namespace SytaRio.Droid.Tests;

/// <summary>
/// The transit jobs as a user runs them from the home screen, through the Android screens, against
/// the server stand-in. Route 10 runs round the clock, so these don't depend on the time of day.
/// </summary>
public class TransitJobTests
{
    /// <summary>
    /// Checks three things: the home list shows no direction twice, the refresh menu item sends
    /// exactly one more Arrivals request, and route 10 Northbound opens a stop whose schedule was
    /// fetched for that route and direction.
    /// </summary>
    [Fact]
    public void DeparturesNearbyRefreshAndTheStopOfOneChosen()
    {
        using var server = Start();
        // Each direction is listed once, however many refreshes meet.
        var departures = Settle().Split('\n').Where(l => l.StartsWith("      - ")).ToList();
        // The distinct count equals the total only when no line repeats; for example, "- 10 |
        // Northbound |" appearing twice among four lines gives 3 distinct against 4.
        Assert.Equal(departures.Distinct().Count(), departures.Count);
        // This is counted before the refresh, so the check below measures only the request caused
        // by the menu tap, whatever the start already sent.
        var arrivals = server.Output.Count(l => l.StartsWith("GET /Service.svc/Arrivals"));
        Menu("refresh");
        Assert.Equal(arrivals + 1, server.Output.Count(l => l.StartsWith("GET /Service.svc/Arrivals")));

        // TapItem opens the first row whose visible texts hold both "10" and "Northbound".
        var stop = TapItem("transport_list", "10", "Northbound");
        Assert.Contains("StopView (fragment in the activity)", stop);
        Assert.Contains(server.Output, l => l.Contains("/StopSchedule?") && l.Contains("routeId=Ho414_10&cardinalDirection=Northbound"));
        Assert.DoesNotContain("schedule: 0 items", stop);
        Assert.Contains("NextTransportView (fragment in content)", stop);
    }

    [Fact]
    public void ArrivalsAtAStopInAnotherDirectionAndTheStopTracked()
    {
        using var server = Start();
        TapItem("transport_list", "10", "Northbound");
        Assert.Contains("DirectionPickerView", TapText("Northbound"));
        // Choosing Southbound in the direction picker makes the stop screen request its schedule
        // for that direction.
        var stop = TapItem("directionList", "10", "Southbound");
        Assert.Contains("TextView: Southbound", stop);
        // Last keeps the newest StopSchedule request, the one for Southbound; its stopId is reused
        // below for the location report.
        var schedule = server.Output.Last(l => l.Contains("/StopSchedule?"));
        Assert.Contains("routeId=Ho414_10&cardinalDirection=Southbound", schedule);

        // The stop (Market Square) has a beacon: in its range, with the app in front, tracking finds the
        // stop by it and shows its arrival in the app; in the background, the arrival is a notification.
        var beacon = new BluetoothBeacon { ProximityUuid = "f33d12a0-67cd-4cca-9ad8-3ce5f389b492", Major = 1005, Minor = 1 };
        // The finally block takes the beacon out of range even when an assertion fails, so it
        // cannot leak into later tests.
        BluetoothBeacon.PutInRange(beacon);
        try
        {
            TapText("Track");
            Assert.Contains("[Tracking review arrivals, Dismiss]", Settle());
            // With the app in front, the arrival shows as the in-app dialog, so no notification
            // with actions may exist yet.
            Assert.DoesNotContain(Posted(), n => n.Actions.Count > 0);
            Answer("Dismiss");
        }
        finally
        {
            BluetoothBeacon.TakeOutOfRange(beacon);
        }
        TapText("Track");
        // Tracking restarts, now with the app in the background, so reaching the stop must post a
        // notification instead.
        ActivityThread.PressHome();
        // Splitting after "stopId=" and cutting at the next '&' yields the stop id from the logged
        // request.
        ReportLocationAt(server, schedule.Split("stopId=")[1].Split('&')[0]);
        var notification = Posted().Single(n => n.Actions.Count > 0);
        // Sending the action's pending intent runs what tapping that notification button runs: it
        // opens ArrivalsView and the notification is cleared.
        notification.Actions.Single(a => a.Title == "Tracking review arrivals").ActionIntent.Send();
        var arrivalsView = Settle();
        Assert.StartsWith("ArrivalsView", arrivalsView);
        Assert.DoesNotContain(": 0 items", arrivalsView);
        Assert.Empty(Posted());
    }

    [Fact]
    public void SearchFindsStopsRoutesAndAddressesAndKeepsTheRecentStops()
    {
        using var server = Start();
        // R1 departs near the start location; this gives meaning to its absence from the home
        // screen at the end of the test.
        Assert.Contains("- R1 |", Settle());
        TapItem("transport_list", "10", "Northbound");
        var recents = Tap("search_button");
        // The single recent item is the stop just viewed.
        Assert.Contains("searchResultList: 1 items", recents);

        var found = Type("searchInput", "Market");
        Assert.Contains("- Market Square (11005)", found);
        Assert.Contains("- Market Square - 1 Market Sq, Riverton, DC 20007", found);
        Assert.Contains("- R1 (MTA)", Type("searchInput", "Red"));
        // Clearing the input brings back the recents screen, compared as the whole screen text.
        Assert.Equal(recents, Type("searchInput", ""));

        Assert.Contains("searchResultList: 0 items", SwipeAway("searchResultList", 0));

        Type("searchInput", "Market");
        TapItem("searchResultList", "Market Square (11005)");
        // "See arrivals" returns home with departures near Market Square: route 10 is listed, R1
        // is not.
        var home = Answer("See arrivals");
        Assert.DoesNotContain("SearchView", home);
        Assert.Contains("- 10 | Northbound |", home);
        Assert.DoesNotContain("- R1 |", home);
    }

    [Fact]
    public void ATripPlannedForATimeIsShownStepByStepAndTracked()
    {
        using var server = Start();
        Tap("search_button");
        Type("searchInput", "Library");
        TapItem("searchResultList", "City Library - 210 Main St, Riverton, DC 20007");
        Answer("Use as 'from' point");
        Tap("search_button");
        Type("searchInput", "Hillcrest");
        TapItem("searchResultList", "Hill St & Hillcrest Rd (11009)");
        Assert.Contains("TextView: Hill St & Hillcrest Rd (11009)", Answer("Use as 'to' point"));

        Tap("tripTimeView");
        Answer("Trip time type leave at");
        // Tomorrow keeps the chosen 08:00 in the future at any hour the test runs.
        var tomorrow = DateTime.Today.AddDays(1);
        // Android date pickers take zero-based months, hence Month - 1.
        Dialog.Showing.OfType<DatePickerDialog>().Single().UpdateDate(tomorrow.Year, tomorrow.Month - 1, tomorrow.Day);
        Answer("OK");
        Dialog.Showing.OfType<TimePickerDialog>().Single().UpdateTime(8, 0);
        Answer("OK");
        // The time is URL-encoded in the request, with "%3A" as the colon, so 08:00 appears as
        // T08%3A00.
        Assert.Contains(server.Output, l => l.Contains("/BuildTripStartingAt?") && l.Contains($"startTime={tomorrow:yyyy-MM-dd}T08%3A00"));

        // The first text in tripOptions that holds " - " names the row to open.
        var trip = TapItem("tripOptions", TripOptions().First());
        Assert.Contains("TripView (fragment in the activity)", trip);
        Assert.Contains("| Market Square | ", trip);

        TapText("Tracking track itinerary");
        Answer("Confirm");
        Assert.Contains(ActivityThread.Services, s => s is ItineraryTrackingService);
        ActivityThread.PressHome();
        // Reporting the device at stop 1005 must post one notification that names Market Square.
        ReportLocationAt(server, "1005");
        var notification = Posted().Single();
        Assert.Contains("Market Square", notification.Text);
        // A restarted app's tracking service loads the stored tracking: the next stop, not Market Square.
        var restored = new AndroidTrackingService().Itinerary;
        // A new AndroidTrackingService reads the stored itinerary; its tracking stop equals
        // Stops[1], meaning tracking has moved past the first stop.
        Assert.Equal(restored.Stops[1].StopId, restored.TrackingStop.StopId);
        notification.Actions.Single(a => a.Title == "Dismiss").ActionIntent.Send();
        Settle();
        Assert.Empty(Posted());
    }

    [Fact]
    public void RouteSchedulesFilteredToAScheduleAndARoutesAlerts()
    {
        using var server = Start();
        Tap("tab_menu");
        Assert.Contains("- 10 Hill St - Wharf to Hillcrest", TapText("Route schedules"));
        TapItem("routesRecyclerView", "R1 Red Line");
        Ui.Views(Front.ContentView).OfType<TextView>().First(t => t.Text == "Southbound (Hillcrest Station - Riverside Station)").PerformClick();
        Settle();
        var weekday = Timetable();
        Back();
        TapText("Southbound (Hillcrest Station - Riverside Station)");
        Assert.NotEqual(weekday, Timetable());
        Back();
        Back();
        TapItem("routesRecyclerView", "P5 Northgate Park & Ride Express");
        TapText("Inbound (Northgate Park & Ride - Main St & 11th St)");
        // At least one drawn text must start with a clock time such as 7:45.
        Assert.Contains(Timetable(), t => System.Text.RegularExpressions.Regex.IsMatch(t, @"^\d{1,2}:\d\d"));
        Back();
        Back();
        TapText("Filter all routes");
        TapItem("pickerRecyclerView", "Local Bus");
        var routes = Menu("action_done");
        Assert.Contains("TextView: Local Bus", routes);
        // Filtering to Local Bus leaves two routes in the list.
        Assert.Contains("routesRecyclerView: 2 items", routes);

        TapItem("routesRecyclerView", "10 Hill St - Wharf to Hillcrest");
        Assert.StartsWith("ScheduleView", TapText("Northbound (Hill St & Wharf Rd - Hill St & Hillcrest Rd)"));
        var timetable = Timetable();
        // The first drawn text is the first stop of the northbound direction.
        Assert.Equal("Hill St & Wharf Rd", timetable[0]);
        Assert.Contains(timetable, t => System.Text.RegularExpressions.Regex.IsMatch(t, @"^\d{1,2}:\d\d"));

        // Three back presses run without settling in between, followed by a single Settle.
        for (var i = 0; i < 3; i++)
            Front.OnBackPressed();
        Settle();
        Tap("tab_home");
        TapItem("transport_list", "32", "Eastbound");
        Assert.Contains("sidewalk work", Tap("alerts_button"));
    }

    [Fact]
    public void RecentStopsListTheStopsViewedOneRemovedAllCleared()
    {
        using var server = Start();
        TapItem("transport_list", "10", "Northbound");
        TapItem("transport_list", "32", "Eastbound");
        var recent = Tap("tab_recent");
        Assert.Contains("stopList: 2 items", recent);

        // Swiping position 1, the second row, away leaves one row.
        Assert.Contains("stopList: 1 items", SwipeAway("stopList", 1));

        // The remaining row opens route 32's Eastbound stop again.
        var stop = TapItem("stopList", "32");
        Assert.Contains("NextTransportView (fragment in content)", stop);
        Assert.Contains("TextView: Eastbound", stop);
        Tap("tab_recent");
        Assert.Contains("stopList: 0 items", Menu("menu_clear_recent"));
    }

    /// <summary>The device's location is at the stop, as the location manager reports it.</summary>
    private static string ReportLocationAt(Core.Tests.ApiServer server, string stopId)
    {
        // The call blocks on .Result; the StopArrivals response's "Stop" object carries the Lat
        // and Lon used below.
        using var stop = JsonDocument.Parse(new HttpClient().GetStringAsync(server.Url + "Service.svc/StopArrivals?stopId=" + stopId).Result);
        var at = stop.RootElement.GetProperty("Stop");
        var locations = (LocationManager)Application.Context.GetSystemService(Context.LocationService);
        // A GPS fix at exactly the stop's coordinates is what the app's tracking reacts to.
        locations.ReportLocation(new Location(LocationManager.GpsProvider) { Latitude = at.GetProperty("Lat").GetDouble(), Longitude = at.GetProperty("Lon").GetDouble() });
        return Settle();
    }

    /// <summary>The texts the schedule screen's timetable draws, once it has drawn any.</summary>
    private static List<string> Timetable()
    {
        // The canvas is reassigned on every attempt, so only the texts of the latest draw are
        // returned.
        Canvas canvas = null;
        Until(() =>
        {
            // Drawing onto a fresh canvas records the texts of that draw only; Until retries for
            // up to ten seconds until some appear.
            View("scheduleCanvas").Draw(canvas = new Canvas());
            return canvas.Texts.Count > 0;
        });
        return canvas.Texts;
    }

    /// <summary>
    /// Values holds the notifications currently posted; dismissed ones no longer appear.
    /// </summary>
    private static IEnumerable<Notification> Posted() => ((NotificationManager)Application.Context.GetSystemService(Context.NotificationService)).Posted.Values;

    private static IEnumerable<string> TripOptions() => Texts(View("tripOptions")).Where(t => t.Contains(" - "));
}
