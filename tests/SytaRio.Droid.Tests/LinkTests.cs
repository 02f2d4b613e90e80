using Xunit;
using static SytaRio.Droid.Tests.Ui;

namespace SytaRio.Droid.Tests;

public class LinkTests
{
    /// <summary>
    /// A link that opens the app (the launch intent's data) plans the trip it asks for, from the
    /// device's location, as the location manager reports it, where the link names no start.
    /// </summary>
    [Fact]
    public void ALinkOpensTheTripItAsksFor()
    {
        using var server = Start("--lat", "38.915", "--lon", "-77.059",
            "--link", "dallefen://trip?destination[latitude]=38.9327&destination[longitude]=-77.0544&destination[address]=Hill%20St%20%26%20Hillcrest%20Rd");
        var trip = Settle();
        Assert.Contains("TripPlannerView (fragment in the activity)", trip);
        Assert.Contains("TextView: Current location\n    TextView: Hill St & Hillcrest Rd", trip);
        Assert.DoesNotContain("JourneyListView: 0 items", trip);
        Assert.Contains(server.Output, l => l.Contains("/BuildTripStartingAt?lat1=38.915&lon1=-77.059&lat2=38.9327&lon2=-77.0544"));
    }
}
