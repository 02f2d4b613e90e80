using MvvmCross;
using MvvmCross.Navigation;
using SytaRio.Core.Extensions;
using SytaRio.Core.ViewModels;

namespace SytaRio.iOS.Views
{
    /// <summary>
    /// The view of the tabs the app starts with. On iOS the map home screen carries the tab bar, so
    /// once the tabs have appeared this view gives its place to the home screen.
    /// </summary>
    public class TabsView : BaseView<TabsViewModel>
    {
        public override void ViewDidAppear(bool animated)
        {
            base.ViewDidAppear(animated);
            Mvx.IoCProvider.Resolve<IMvxNavigationService>().NavigateAndClearStack<HomeViewModel>(animated: false).NoWarning();
        }
    }
}
