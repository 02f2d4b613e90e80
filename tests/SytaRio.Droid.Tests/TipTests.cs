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
}
