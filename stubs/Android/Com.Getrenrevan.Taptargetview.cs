// Stand-in for the Java side of the TapTargetView library (com.getrenrevan.taptargetview), which
// binding 004 binds and which can't be had here: a target for a view with its title, and the tip
// view that shows it over an activity, with its listener. Shown, the tip is the last view of the
// activity's content (the host prints it with the screen, as TitleOf gives it); a tap on the target
// (the tip view's click) goes to the listener's onTargetClick, a tap outside it (a touch on the tip
// view) to onTargetCancel; dismissed, the tip leaves the activity and the listener is told. Nothing
// is drawn, so the look the target is given is not kept.
using Android.App;
using Android.Content.Res;
using Android.Runtime;
using Android.Views;
using Java.Interop;

namespace Com.Getrenrevan.Taptargetview
{
    [Register("com/getrenrevan/taptargetview/TapTarget")]
    public sealed class TapTarget(View view, string title)
    {
        internal View View => view;

        internal string Title => title;

        public static TapTarget ForView(View view, Java.Lang.ICharSequence title) => new(view, title?.ToString());

        public TapTarget OuterCircleColor(int color) => this;

        public TapTarget OuterCircleAlpha(float alpha) => this;

        public TapTarget TextTypeface(Android.Graphics.Typeface typeface) => this;

        public TapTarget DimColor(int color) => this;

        public TapTarget TransparentTarget(bool transparent) => this;

        public TapTarget DrawShadow(bool draw) => this;
    }

    [Register("com/getrenrevan/taptargetview/TapTargetView")]
    public sealed class TapTargetView
    {
        private static readonly Dictionary<View, TapTargetView> Shown = new();

        private readonly TapTarget _target;
        private readonly Java.Lang.Object _listener;
        private View _view;

        private TapTargetView(TapTarget target, Java.Lang.Object listener)
        {
            _target = target;
            _listener = listener;
        }

        /// <summary>Shows the tip over the activity's content, its listener told of the taps on it.</summary>
        public static TapTargetView ShowFor(Activity activity, TapTarget target, Java.Lang.Object listener)
        {
            var tip = new TapTargetView(target, listener);
            tip._view = (View)JavaSide.ToManaged(tip, typeof(View));
            tip._view.Click += (_, _) => tip.Tell("onTargetClick");
            tip._view.Touch += (_, _) => tip.Tell("onTargetCancel");
            lock (Shown)
                Shown[tip._view] = tip;
            ((ViewGroup)activity.ContentView).AddView(tip._view);
            return tip;
        }

        /// <summary>The tip's text as the host prints it: its title, over its target view; null for a view that is no tip.</summary>
        public static string TitleOf(View view)
        {
            lock (Shown)
                return Shown.TryGetValue(view, out var tip) ? $"{tip._target.Title} (over {ApkAssets.NameOf(tip._target.View?.Id ?? 0) ?? tip._target.View?.GetType().Name})" : null;
        }

        public void Dismiss(bool tappedTarget)
        {
            lock (Shown)
            {
                if (!Shown.Remove(_view))
                    return;
            }
            (_view.Parent as ViewGroup)?.RemoveView(_view);
            JavaSide.Call(_listener, "onTargetDismissed", this, tappedTarget);
        }

        private void Tell(string listenerMethod)
        {
            if (_listener != null)
                JavaSide.Call(_listener, listenerMethod, this);
        }
    }

    /// <summary>The listener's own answers, which a subclass's overrides call: a tap on the target or a cancel dismisses the tip.</summary>
    [Register("com/getrenrevan/taptargetview/TapTargetView$Listener")]
    public sealed class Listener
    {
        public void OnTargetClick(TapTargetView view) => view.Dismiss(true);

        public void OnTargetCancel(TapTargetView view) => view.Dismiss(false);

        public void OnTargetDismissed(TapTargetView view, bool userInitiated)
        {
        }
    }
}
