using Android.Content;
using Android.Views;
using Android.Widget;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using SytaRio.Core;
using SytaRio.Core.Common;
using Xunit;
using static SytaRio.Droid.Tests.Ui;

namespace SytaRio.Droid.Tests;

/// <summary>The menu tab's entries from the home screen, against the server stand-in.</summary>
public class MenuTests
{
    /// <summary>Each entry opens its screen, or its page (in the app's browser, or in another app through the web navigator).</summary>
    [Fact]
    public void EachEntryOpensItsScreenOrPage()
    {
        using var server = Start();
        Tap("tab_menu");
        // Payments opens an in-app web page; the closeScreen post below shuts it so the loop
        // starts from the menu.
        Assert.Contains("webView: Payments Add value to your fare cards.", TapText("Payments"));
        PagePosts("""{"Command":"closeScreen"}""");
        // Each screen's text must start with the given view, and Back returns to the menu so the
        // next entry can be tapped.
        foreach (var (entry, opens) in new[]
        {
            ("Route schedules", "SchedulesView"), ("Learn how to ride", "WebBrowserView\n  toolbar: Learn how to ride"),
            ("Settings", "SettingsView"), ("About app", "AboutView"), ("Account", "AccountView"),
        })
        {
            Assert.StartsWith(opens, TapText(entry));
            Back();
        }
        // These pages open outside the app, so the last started activity must be a view intent
        // with exactly this URL, query included.
        foreach (var (entry, url) in new[]
        {
            ("Fare faqs", "https://transit-redirect.example/?id=27&lang=en"), ("Service alerts", "https://transit-redirect.example/?id=5&lang=en"),
            ("Feedback", "https://transit-redirect.example/?id=24"), ("Privacy policy", "http://sytario.com/privacy-policy?lang=en"),
        })
        {
            TapText(entry);
            Assert.Equal((Intent.ActionView, url), (Front.StartedActivities[^1].Action, Front.StartedActivities[^1].Data.ToString()));
        }
        Assert.Contains("NextTransportView", TapText("Reset tips"));
    }

    [Fact]
    public void SettingsChangeIsSavedAndAnnounced()
    {
        using var server = Start();
        var announced = 0;
        // Counts every announcement; the token is disposed at the end, which ends the
        // subscription.
        using var token = Mvx.IoCProvider.Resolve<IMvxMessenger>().Subscribe<ChangeServiceItemProvidersMessage>(_ => announced++);
        Tap("tab_menu");
        TapText("Settings");
        // Reads the switch before tapping it, so the test holds whatever the default is: if it was
        // off, the stored value must be true.
        var zipCars = ((Switch)Ui.Views(Front.ContentView).Single(v => v is Switch s && s.Text == "Zip cars")).Checked;
        TapText("Zip cars");
        Back();
        // A new service reads the stored settings, so this checks what was saved, not what one
        // instance holds.
        Assert.Equal(!zipCars, new SettingsSerivce().Settings.IsZipCarsEnabled);
        Assert.Equal(1, announced);
    }

    [Fact]
    public void AboutShowsTheVersionCopiesTheInstallationOnADoubleTapAndMailsFeedback()
    {
        using var server = Start();
        Tap("tab_menu");
        Assert.Contains("txtVersion: 2.1.0.0", TapText("About app"));
        // Down, Up, Down, Up at the same point make a double tap on the version text.
        foreach (var action in new[] { MotionEventActions.Down, MotionEventActions.Up, MotionEventActions.Down, MotionEventActions.Up })
            View("txtVersion").DispatchTouchEvent(new MotionEvent(action, 10, 10));
        var clipboard = (ClipboardManager)Front.GetSystemService(Context.ClipboardService);
        // Waits because the copy may land later; the clip must equal the stored installation id.
        Until(() => clipboard.PrimaryClip?.Text == new SettingsSerivce().Settings.InstallationId);

        TapText("Send feedback");
        var mail = Front.StartedActivities[^1];
        Assert.Equal((Intent.ActionSend, "message/rfc822"), (mail.Action, mail.Type));
        Assert.Contains($"{Microsoft.Maui.Devices.DeviceInfo.Model.ToUpper()}: 2340x1080", mail.GetStringExtra(Intent.ExtraText));
        Assert.Contains("Connection Type: Wi-Fi", mail.GetStringExtra(Intent.ExtraText));
    }

    /// <summary>A QA build writes the day's info-log; the diagnostic screen shows this install's (written every ten seconds) and shares it.</summary>
    [Fact]
    public void DiagnosticsShowTodaysLogAsTheAppWritesIt()
    {
        Constants.Environments.Current = Constants.Environments.QA;
        try
        {
            using var server = Start();
            Tap("tab_menu");
            TapText("Diagnostic");
            var menu = Front.OptionsMenu;
            // Finds a menu item by its title; Single throws if none or more than one has it.
            IMenuItem Item(string title) => Enumerable.Range(0, menu.Size()).Select(menu.GetItem).Single(i => i.TitleFormatted.ToString() == title);
            var reload = Item("Reload");
            var request = $"GET {server.Url}Service.svc/Arrivals";
            // Up to 15 reloads, each followed by Settle, until the arrivals request shows in the
            // log.
            for (var i = 0; i < 15 && !Settle().Contains(request); i++)
                Front.PerformOptionsItemSelected(reload);
            var screen = Settle();
            Assert.Contains(request, screen);
            // This install's log only: no request of another run.
            Assert.All(System.Text.RegularExpressions.Regex.Matches(screen, @"GET http\S*"), m => Assert.StartsWith($"GET {server.Url}", m.Value));

            // Shared: the log file goes in a send intent, through the chooser of the apps that take it.
            Front.PerformOptionsItemSelected(Item("Share"));
            var chooser = Front.StartedActivities[^1];
            // The chooser carries the send intent in its ExtraIntent extra.
            var send = (Intent)chooser.GetParcelableExtra(Intent.ExtraIntent);
            Assert.Equal((Intent.ActionChooser, Intent.ActionSend), (chooser.Action, send.Action));
            // The stream must be today's log file: info-log followed by today's date as yyyyMMdd.
            Assert.EndsWith($"/files/info-log{DateTime.Today:yyyyMMdd}", send.GetParcelableExtra(Intent.ExtraStream).ToString());
        }
        finally
        {
            Constants.Environments.Current = Constants.Environments.Production;
        }
    }
}
