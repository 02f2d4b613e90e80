/*
 * Runs an address search screen: a search bar created in code sits in the navigation bar, and a
 * table lists the results. The search text, results, item selection, loading spinner and
 * empty-results label are all tied to AddressChooseViewModel through MvvmCross bindings. Tapping
 * the keyboard's Search button closes the keyboard and runs the view model's search command with
 * the current text.
 */
using CoreGraphics;
using _UIKit = UIKit;
using Foundation;
using UIKit;
using MvvmCross.Platforms.Ios.Views;
using SytaRio.Core.ViewModels;
using MvvmCross.Binding.BindingContext;
using System;
using ALVETRA.Xamarin.iOS;

namespace SytaRio.iOS.Views
{
    [MvxFromStoryboard]
    [Register("AddressChooseView")]
    public class AddressChooseView : BaseView<AddressChooseViewModel>
    {
        /// <summary>
        /// Created in ViewDidLoad rather than taken from the storyboard, so it has no outlet.
        /// </summary>
        private _UIKit.UISearchBar _searchBar;

        public AddressChooseView(IntPtr handle) : base(handle)
        {
        }

        [Outlet]
        private UITableView TableView { get; set; }

        [Outlet]
        private UIActivityIndicatorView ActivityIndicator { get; set; }

        [Outlet]
        private UILabel lblEmptyResults { get; set; }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            // Configure search bar
            _searchBar = new _UIKit.UISearchBar(); 
            _searchBar.TintColor = UIColor.Black; // Set the color of the cursor and Cancel button inside the search bar
            _searchBar.Placeholder = "Type address to autocomplete"; // Set the hint
            _searchBar.BecomeFirstResponder();

            // Dismiss keyboard upon tapping "Search" on the keyboard
            _searchBar.SearchButtonClicked += (sender, e) =>
            {
                _searchBar.ResignFirstResponder(); // Dismiss the keyboard
                // Passes the bar's text at the moment of the tap as the command parameter.
                TypedViewModel.SearchCommand.Execute(_searchBar.Text); // Execute the search
            };

            // The search bar goes inside a container view; the container, sized to the screen
            // width and 44 points high, becomes the navigation bar title view.
            SearchBarContainerView customView = new SearchBarContainerView(_searchBar);

            // Set the frame for your container view
            customView.Frame = new CGRect(0, 0, View.Frame.Width, 44); // Adjust the height as needed

            NavigationItem.TitleView = customView;

            // Configure address list table
            SearchTableSource searchSource = new SearchTableSource(TableView);
            TableView.Source = searchSource;
            TableView.TranslatesAutoresizingMaskIntoConstraints = false;
            TableView.RowHeight = UITableView.AutomaticDimension;
            TableView.SeparatorStyle = UITableViewCellSeparatorStyle.None;
            TableView.EstimatedRowHeight = 45;
            TableView.DisableButtonTapLag();


            // Bindings
            var set = this.CreateBindingSet<AddressChooseView, AddressChooseViewModel>();

            // Results go to the source one way, so the list follows the view model but nothing
            // flows back.
            set.Bind(searchSource).To(vm => vm.Results).OneWay();
            set.Bind(searchSource).For(d => d.SelectionChangedCommand).To(vm => vm.SelectItemCommand).OneWay();

            // No OneWay here, unlike the other bindings, so the binding's default mode applies to
            // the search text.
            set.Bind(_searchBar).For(x => x.Text).To(vm => vm.SearchQuery);

            // The inverted converter turns loading into visible: IsSearchLoading true makes Hidden
            // false and shows the spinner. The label below works the same way and appears only
            // when SearchIsEmpty is true.
            set.Bind(ActivityIndicator).For(x => x.Hidden).To(vm => vm.IsSearchLoading).WithConversion(ConverterHolder.InvertBooleanConverter).OneWay();
            set.Bind(lblEmptyResults).For(x => x.Hidden).To(vm => vm.SearchIsEmpty).WithConversion(ConverterHolder.InvertBooleanConverter).OneWay();

            // None of the bindings above take effect until Apply runs.
            set.Apply();
        }

        private void ReleaseDesignerOutlets()
        {
            if (TableView != null)
            {
                TableView.Dispose();
                TableView = null;
            }

            if (ActivityIndicator != null)
            {
                ActivityIndicator.Dispose();
                ActivityIndicator = null;
            }

            if (lblEmptyResults != null)
            {
                lblEmptyResults.Dispose();
                lblEmptyResults = null;
            }
        }
    }
}
