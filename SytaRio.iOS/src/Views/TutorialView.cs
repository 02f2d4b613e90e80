/*
 * Tutorial screen that fills its view with a horizontally scrolling page controller, fed by
 * TutorialDataSource and starting at the first asset from Branding. The Finish button in the
 * navigation bar is bound to the view model's FinishTutorial command.
 */
using System;
using Cirrious.FluentLayouts.Touch;
using ALVETRA.Xamarin.iOS;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Views;
using SytaRio.Core;
using SytaRio.Core.ViewModels;
using UIKit;

namespace SytaRio.iOS.Views
{
    [MvxFromStoryboard]
    [Foundation.Register("TutorialView")]
    public partial class TutorialView : BaseView<TutorialViewModel>
    {
        UIPageViewController _pageController;

        public string[] TutorialAssets
        {
            // Read from Branding on each access, and the data source indexes pages into this
            // array.
            get { return Branding.TutorialAssets; }
        }

		public TutorialView(IntPtr handle) : base (handle)
		{
		}

		public override void ViewDidLoad()
		{
			base.ViewDidLoad();
			this.NavigationItem.RightBarButtonItem = new UIBarButtonItem {
				Title = "Finish",
				Style = UIBarButtonItemStyle.Plain
			};
			_pageController = new UIPageViewController(UIPageViewControllerTransitionStyle.Scroll, UIPageViewControllerNavigationOrientation.Horizontal);
			_pageController.DataSource = new TutorialDataSource (this);
			var pageControl = _pageController.GetPageControl();
			// Inactive dots use the accent color at half opacity, and the current dot uses the
			// full color.
			pageControl.PageIndicatorTintColor = Theme.AccentColor.ColorWithAlpha(.5f);
			pageControl.CurrentPageIndicatorTintColor = Theme.AccentColor;

			// Page 0 is created up front, so at least one tutorial asset must exist.
			var firstController = new ImageView (0, TutorialAssets [0]);
			// Shows the first page without animation, with an empty completion handler.
			_pageController.SetViewControllers (new[]{ firstController }, UIPageViewControllerNavigationDirection.Forward, false, s=>{});
			this.View.AddSubview (_pageController.View);
			this.View.AddConstraints (
				_pageController.View.WithSameLeft (this.View),
				_pageController.View.WithSameTop (this.View),
				_pageController.View.WithSameRight (this.View),
				_pageController.View.WithSameBottom (this.View)
			);
			// Subviews are taken off autoresizing-mask constraints, so the edge constraints above
			// size the page view.
			this.View.SubviewsDoNotTranslateAutoresizingMaskIntoConstraints ();

			var bindingSet = this.CreateBindingSet<TutorialView, TutorialViewModel> ();
			bindingSet.Bind (this.NavigationItem.RightBarButtonItem)
				.To (vm => vm.FinishTutorial);
			bindingSet.Apply ();
		}
    }
}
