/*
 * Hosts a search bar inside a plain view and stretches it to the view's full bounds on every
 * layout pass.
 */
using CoreGraphics;
using Foundation;
using UIKit;

namespace SytaRio.iOS.Views
{
    public class SearchBarContainerView : UIView
    {
        private UISearchBar _searchBar;

        public SearchBarContainerView(UISearchBar searchBar)
        {
            _searchBar = searchBar;
            AddSubview(_searchBar);
        }

        public override void LayoutSubviews()
        {
            base.LayoutSubviews();
            _searchBar.Frame = Bounds;
        }
    }
}
