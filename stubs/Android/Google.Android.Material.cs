// Stand-in for Google Material components for Android (Google.Android.Material) and Flexbox
// (Google.Android.Flexbox), which no registry here serves: the views the app names, keeping their
// state like the platform views of this stand-in. Nothing is drawn. A bottom sheet's behaviour keeps
// its settings and state; a change of state (set by the app, or by the host as a drag would) tells
// its callbacks.
using Android.Content;
using Android.Views;

namespace Google.Android.Material.FloatingActionButton
{
    public class FloatingActionButton : global::Android.Widget.ImageButton
    {
        public FloatingActionButton(Context context) : base(context)
        {
        }
    }
}

namespace Google.Android.Material.Button
{
    public class MaterialButton : global::Android.Widget.Button
    {
        public MaterialButton(Context context) : base(context)
        {
        }
    }
}

namespace Google.Android.Material.TextField
{
    public class TextInputEditText : global::Android.Widget.EditText
    {
        public TextInputEditText(Context context) : base(context)
        {
        }
    }
}

namespace Google.Android.Material.BottomSheet
{
    using System.Runtime.CompilerServices;

    /// <summary>The bottom sheet behaviour of a view: one per view, made when first asked for.</summary>
    public class BottomSheetBehavior : Java.Lang.Object
    {
        public const int StateDragging = 1;
        public const int StateSettling = 2;
        public const int StateExpanded = 3;
        public const int StateCollapsed = 4;
        public const int StateHidden = 5;
        public const int StateHalfExpanded = 6;

        private static readonly ConditionalWeakTable<View, BottomSheetBehavior> Behaviors = new();
        private readonly View _view;
        private readonly List<BottomSheetCallback> _callbacks = new();
        private int _state = StateCollapsed;

        private BottomSheetBehavior(View view)
        {
            _view = view;
        }

        public static BottomSheetBehavior From(View view) => Behaviors.GetValue(view, v => new BottomSheetBehavior(v));

        /// <summary>A new state tells the callbacks.</summary>
        public int State
        {
            get => _state;
            set
            {
                if (_state == value)
                    return;
                _state = value;
                foreach (var callback in _callbacks.ToList())
                    callback.OnStateChanged(_view, value);
            }
        }

        public bool FitToContents { get; set; } = true;

        public int PeekHeight { get; set; }

        public int ExpandedOffset { get; set; }

        public bool SkipCollapsed { get; set; }

        public bool Hideable { get; set; }

        public float HalfExpandedRatio { get; set; } = 0.5f;

        public void AddBottomSheetCallback(BottomSheetCallback callback) => _callbacks.Add(callback);

        public abstract class BottomSheetCallback : Java.Lang.Object
        {
            public abstract void OnSlide(View bottomSheet, float slideOffset);

            public abstract void OnStateChanged(View bottomSheet, int newState);
        }
    }
}

namespace Google.Android.Material.Navigation
{
    public class NavigationView : global::Android.Widget.FrameLayout
    {
        public NavigationView(Context context) : base(context)
        {
        }
    }
}

namespace Google.Android.Flexbox
{
    /// <summary>Lays its children out in wrapping rows; here it keeps them in order.</summary>
    public class FlexboxLayout : ViewGroup
    {
        public FlexboxLayout(Context context) : base(context)
        {
        }
    }
}
