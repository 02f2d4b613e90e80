using Android.App;
using Android.Widget;
using Xunit;
using static SytaRio.Droid.Tests.Ui;

namespace SytaRio.Droid.Tests;

/// <summary>
/// The fare tab's jobs from the home screen, against the server stand-in's sign-in and fare pages.
/// </summary>
public class FareTests
{
    [Fact]
    public void SignInRefusesAWrongPasswordThenThePagesOpenSignedInUntilLogOut()
    {
        using var server = Start();
        Tap("tab_fare");
        Assert.Contains("webView: Create an account", TapText("Register"));
        Assert.Contains("TicketView", PagePosts("""{"Command":"closeScreen"}"""));

        SignIn("wrong");
        Assert.Equal("Login error", Dialog.Showing.OfType<AlertDialog>().Last().Message);
        Answer("OK");
        Type("password", "ride2work");
        Assert.Contains("web_view: Fares Agency Fare Municipal Transit Agency $2.00", TapText("Sign in"));
        Assert.Contains("Signed in as Alex Rider", Settle());

        Tap("tab_menu");
        var account = TapText("Account");
        Assert.Contains("TextView: Alex Rider", account);
        Assert.Contains("TextView: rider@example.com", account);
        Assert.Contains("webView: Account details Your name, email address and fare cards. Signed in as Alex Rider", TapText("Account details"));
        Assert.StartsWith("AccountView", PagePosts("""{"Command":"closeScreen"}"""));
        TapText("Log out");
        Answer("Log out");
        Assert.Contains("Button: Sign in", Tap("tab_fare"));
    }

    /// <summary>
    /// The virtual card service answers as for an account with no card: the card screen says so,
    /// and its create button's request is refused, which the screen shows as an error.
    /// </summary>
    [Fact]
    public void VirtualCardShowsTheNoCardMessageThenTheCreateRefusalAndHowTicketsWork()
    {
        using var server = Start();
        Tap("tab_fare");
        SignIn("ride2work");
        var card = Menu("myQr");
        Assert.Contains("BarcodeView", card);
        Assert.Contains("TextView: No card message", card);
        Assert.Contains("TextView: Error", TapText("Create transfer card"));
        Assert.Contains("TextView: How ticket works view info", TapText("How it works"));
    }

    /// <summary>Signs in from the fare tab with the user of the server's data.</summary>
    private static string SignIn(string password)
    {
        TapText("Sign in");
        Ui.Views(Front.ContentView).OfType<EditText>().First().Text = "rider@example.com";
        Type("password", password);
        return TapText("Sign in");
    }
}
