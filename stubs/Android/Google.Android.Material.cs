// Stand-in for Google Material components for Android (Google.Android.Material) and Flexbox
// (Google.Android.Flexbox), which no registry here serves: the views the app names, keeping their
// state like the platform views of this stand-in. Nothing is drawn.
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
