using Android.App;
using MvvmCross.Platforms.Android.Views;
using SytaRio.Core.ViewModels;

namespace SytaRio.Droid.Views
{
    /// <summary>
    /// The home screen: the activity of the tabs, which hosts the tab fragments. A tap on a
    /// tracking notification opens it.
    /// </summary>
    [Activity(Name = "sytario.droid.views.HomeView")]
    public class HomeView : MvxActivity<TabsViewModel>
    {
    }
}
