using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using SytaRio.AndroidHost;
using SytaRio.Core.Common;
using SytaRio.Core.Tests;
using Xunit;

// One app runs in the process at a time, as on a device.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SytaRio.Droid.Tests;

/// <summary>
/// The app started as the host starts it, against the server stand-in, and what the user does on
/// the screen in front: a view found by its id or its text, tapped; text typed; a list's item or a
/// dialog's answer picked. Each step waits until the app has settled.
/// </summary>
public static class Ui
{
    public static Activity Front => ActivityThread.Activities.Last();

    /// <summary>The server stand-in on loopback, the app pointed at it and started with the host's options.</summary>
    public static ApiServer Start(params string[] args)
    {
        var server = new ApiServer();
        Constants.API.Current = Constants.Init.WebUrl = server.Url;
        Host.Start(args);
        Settle();
        return server;
    }

    /// <summary>The screen in front once the app has settled, the views' animations run to their end.</summary>
    public static string Settle()
    {
        while (true)
        {
            var screen = Host.WaitUntilSettled(_ => { }, 1);
            var running = Views(Front.ContentView).Select(v => v.Animation).Where(a => a is { HasEnded: false }).ToList();
            if (running.Count == 0)
                return screen;
            running.ForEach(a => a.End());
        }
    }

    /// <summary>Waits, ten seconds at most, for work the app does without showing it on the screen.</summary>
    public static void Until(Func<bool> condition)
    {
        for (var i = 0; i < 100 && !condition(); i++)
            Thread.Sleep(100);
        Assert.True(condition());
    }

    /// <summary>The view with the id, the last (the one in front) where there are several.</summary>
    public static View View(string id) => Views(Front.ContentView).Last(v => v.Id != 0 && v.Id == ApkAssets.IdOf("id", id));

    public static string Tap(string id) => Tap(View(id));

    public static string TapText(string text) => Tap(Views(Front.ContentView).Last(v => v is TextView t && t.Text == text));

    /// <summary>Taps the first item of the list whose texts hold these.</summary>
    public static string TapItem(string listId, params string[] texts)
    {
        var list = (ViewGroup)View(listId);
        var index = Enumerable.Range(0, list.ChildCount).First(i => texts.All(Texts(list.GetChildAt(i)).Contains));
        if (list is AdapterView adapterView)
            adapterView.PerformItemClick(list.GetChildAt(index), index, index);
        else
            list.GetChildAt(index).PerformClick();
        return Settle();
    }

    public static string Type(string id, string text)
    {
        ((EditText)View(id)).Text = text;
        return Settle();
    }

    /// <summary>
    /// Swipes the list's item away to the left and taps the button that uncovers (the item laid
    /// out the display's width, 200 pixels high).
    /// </summary>
    public static string SwipeAway(string listId, int position)
    {
        var list = (AndroidX.RecyclerView.Widget.RecyclerView)View(listId);
        list.GetChildAt(position).Right = 1080;
        list.GetChildAt(position).Bottom = 200;
        list.SwipeItem(position, AndroidX.RecyclerView.Widget.ItemTouchHelper.Left);
        list.DispatchTouchEvent(new MotionEvent(MotionEventActions.Down, 1000, 100));
        list.DispatchTouchEvent(new MotionEvent(MotionEventActions.Up, 1000, 100));
        return Settle();
    }

    /// <summary>The dialog in front answered: its item or its button of that text.</summary>
    public static string Answer(string text)
    {
        var dialog = Dialog.Showing.OfType<AlertDialog>().Last();
        var list = dialog.ListView;
        var index = list == null ? -1 : Enumerable.Range(0, list.ChildCount).FirstOrDefault(i => Texts(list.GetChildAt(i)).Contains(text), -1);
        if (index >= 0)
            list.PerformItemClick(list.GetChildAt(index), index, index);
        else
            new[] { DialogButtonType.Positive, DialogButtonType.Negative }.Select(b => dialog.GetButton((int)b)).First(b => b?.Text == text).PerformClick();
        return Settle();
    }

    /// <summary>A back press on the screen in front.</summary>
    public static string Back()
    {
        Front.OnBackPressed();
        return Settle();
    }

    /// <summary>The web page in front posts a message to the app through its bridge, as its script does.</summary>
    public static string PagePosts(string message)
    {
        Views(Front.ContentView).OfType<WebView>().Last().CallJavascriptInterface("AndroidNativeHandler", "nativeMethodCalled", message);
        return Settle();
    }

    /// <summary>Taps the item of the front activity's options menu.</summary>
    public static string Menu(string id)
    {
        Front.PerformOptionsItemSelected(Front.OptionsMenu.FindItem(ApkAssets.IdOf("id", id)));
        return Settle();
    }

    public static IEnumerable<View> Views(View view) => view == null ? Enumerable.Empty<View>()
        : new[] { view }.Concat(Enumerable.Range(0, (view as ViewGroup)?.ChildCount ?? 0).SelectMany(i => Views(((ViewGroup)view).GetChildAt(i))));

    public static List<string> Texts(View view) => Views(view).Where(v => v.Visibility != ViewStates.Gone).OfType<TextView>().Select(t => t.Text).ToList();

    public static string Tap(View view)
    {
        view.PerformClick();
        return Settle();
    }
}
