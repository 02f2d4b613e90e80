using SytaRio.Core;
using Xunit;
using static SytaRio.Droid.Tests.Ui;

namespace SytaRio.Droid.Tests;

public class TipTests
{
    /// <summary>The search's tip shows over the tabs when it first opens; once closed, it is kept as seen.</summary>
    [Fact]
    public void AScreensTipShowsOverTheTabsAndNotAgainOnceSeen()
    {
        using var server = Start();
        var search = Tap("search_button");
        Assert.Contains("TipView (fragment in tips_content)\n    TextView: Title\n    TextView: Search for routes, stops, or addresses", search);
        Assert.Contains("SearchView (fragment in the activity)", search);
        Assert.DoesNotContain("TipView", TapText("Close"));
        Back();
        Assert.DoesNotContain("TipView", Tap("search_button"));
        Assert.Contains(TipType.SearchView, new SettingsSerivce().Settings.ShownTips);
    }

    /// <summary>
    /// Tips over views: the trip planner's show one after the other, the next once the one in front
    /// is tapped on its target; a stop's shows over its arrivals the first time a stop is shown.
    /// </summary>
    [Fact]
    public void TipsOverViewsFollowATapAndShowTheFirstTime()
    {
        using var server = Start("--link", "dallefen://trip?start[latitude]=38.915&start[longitude]=-77.059&destination[latitude]=38.9327&destination[longitude]=-77.0544");
        Assert.Contains("TapTargetView: Enter your starting point and destination, then click on Plan My Trip. (over ivEditTime)", Settle());
        Assert.Contains("TapTargetView: Select your preferred trip. (over tripDetails_close_text)", TapTip());
        Assert.DoesNotContain("TapTargetView", TapTip());

        Back();
        Assert.Contains("TapTargetView: View when the next bus or train will arrive. (over barcode_container)", TapItem("transport_list", "10", "Northbound"));
        TapTip();
        Back();
        Assert.DoesNotContain("TapTargetView", TapItem("transport_list", "10", "Southbound"));
    }

    private static string TapTip() => Tap(Ui.Views(Front.ContentView).OfType<GetRenreVan.TapTargetViewLib.TapTargetView>().Single());
}
