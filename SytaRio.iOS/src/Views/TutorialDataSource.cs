/*
 * Page source for the tutorial. Each page is an ImageView that holds its index and the asset at
 * that index from the parent view's TutorialAssets. A swipe builds a new ImageView for the
 * neighbouring index, and paging stops at both ends of the array.
 */
using UIKit;

namespace SytaRio.iOS.Views
{
    public class TutorialDataSource : UIPageViewControllerDataSource
    {
        readonly TutorialView _parentController;

        public TutorialDataSource(TutorialView parentController)
        {
            _parentController = parentController;
        }

        public override UIViewController GetPreviousViewController (UIPageViewController pageViewController, UIViewController referenceViewController)
        {
			var imageView = referenceViewController as ImageView;
			// The first page has no previous page.
			if (imageView.ImageIndex <= 0)
				return null;

			var prevIndex = imageView.ImageIndex - 1;
			return new ImageView (prevIndex, _parentController.TutorialAssets [prevIndex]);
        }

        public override UIViewController GetNextViewController (UIPageViewController pageViewController, UIViewController referenceViewController)
        {
			var imageView = referenceViewController as ImageView;
			// With 3 assets, index 2 is the last page and has no next page.
			if (imageView.ImageIndex >= _parentController.TutorialAssets.Length-1)
				return null;

			var nextIndex = imageView.ImageIndex + 1;
			return new ImageView (nextIndex, _parentController.TutorialAssets [nextIndex]);
        }

		/// <summary>
		/// Reports the first page as current to the page control.
		/// </summary>
		public override nint GetPresentationIndex (UIPageViewController pageViewController)
		{
			return 0;
		}

		public override nint GetPresentationCount (UIPageViewController pageViewController)
		{
			// The asset count sets the number of page dots.
			return _parentController.TutorialAssets.Length;
		}
    }
}
