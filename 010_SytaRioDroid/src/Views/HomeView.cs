using Android.App;
using SytaRio.Core.ViewModels;

namespace SytaRio.Droid.Views
{
    /// <summary>
    /// The home screen: the activity of the tabs, which hosts the tab fragments, and so the current
    /// activity of the services they call. A tap on a tracking notification opens it.
    /// </summary>
    [Activity(Name = "sytario.droid.views.HomeView")]
    public class HomeView : BaseActivity<TabsViewModel>
    {
    }
}
