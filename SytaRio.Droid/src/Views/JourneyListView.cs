/*
 * List view registered under a fixed Java name so that layout XML can refer to it; the XML
 * constructor always installs a JourneyListAdapter, so each row uses the journey item layout.
 */
using Android.Runtime;
using Android.Content;
using MvvmCross.Platforms.Android.Binding.Views;
using Android.Util;

namespace SytaRio.Droid.Views
{
    [Register("mvvmcross.binding.droid.views.JourneyListView")]
    public class JourneyListView : MvxListView
 {
        public JourneyListView(Context context, IAttributeSet attrs) : base(context, attrs, new JourneyListAdapter(context)) { }
    }
}
