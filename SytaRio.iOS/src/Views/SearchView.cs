/*
 * Search screen with a search bar built in code and placed in the navigation bar, above a
 * self-sizing results table. Pressing search hides the keyboard and runs SearchCommand with the
 * bar's text. Bindings keep the query, results, selection command, loading spinner and
 * empty-results label in step with SearchViewModel.
 */
using System;
using CoreGraphics;
using ALVETRA.Xamarin.iOS;
using Foundation;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using MvvmCross.Platforms.Ios.Views;
using MvvmCross.Presenters.Attributes;
using SytaRio.Core;
using SytaRio.Core.Helpers;
using SytaRio.Core.ViewModels;
using UIKit;

namespace SytaRio.iOS.Views
{
    [MvxFromStoryboard]
    [Register ("SearchView")]
    public class SearchView : BaseView<SearchViewModel>
    {
        UISearchBar _searchBar;

        [Outlet]
        UITableView TableView { get; set; }

        [Outlet]
        UIActivityIndicatorView ActivityIndicator { get; set; }

        [Outlet]
        UILabel EmptyItemsLabel { get; set; }

        public SearchView (IntPtr handle) : base (handle)
        {
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            _searchBar = new UISearchBar();
            _searchBar.TintColor = UIColor.Black;
            _searchBar.Placeholder = "Place, Stop or Route #";
            // Focuses the bar as soon as the view loads, so the keyboard opens with the screen.
            _searchBar.BecomeFirstResponder();

            _searchBar.SearchButtonClicked += (sender, e) => {
                _searchBar.ResignFirstResponder();
                // The bar's text is passed straight to the command.
                TypedViewModel.SearchCommand.Execute(_searchBar.Text);
            };

            var searchBarContainerView = new SearchBarContainerView(_searchBar);
            // The container spans the full view width and is 44 points high; it becomes the
            // navigation title view.
            searchBarContainerView.Frame = new CGRect(0, 0, View.Frame.Width, 44);

            NavigationItem.TitleView = searchBarContainerView;

            var tableViewSource = new SearchTableSource(TableView);
            TableView.Source = tableViewSource;
            TableView.TranslatesAutoresizingMaskIntoConstraints = false;
            // Automatic row height with an estimate of 60 lets each cell size to its content.
            TableView.RowHeight = UITableView.AutomaticDimension;
            TableView.SeparatorStyle = UITableViewCellSeparatorStyle.None;
            TableView.EstimatedRowHeight = 60;
            TableView.DisableButtonTapLag();

            var bindingSet = this.CreateBindingSet<SearchView, SearchViewModel>();

            bindingSet.Bind(tableViewSource).To(vm => vm.Results).OneWay();
            bindingSet.Bind(tableViewSource).For(d => d.SelectionChangedCommand).To(vm => vm.SelectItemCommand).OneWay();
            // No mode is given, so the binding's default mode applies.
            bindingSet.Bind(_searchBar).For(x => x.Text).To(vm => vm.SearchQuery);
            // Inverted, so the spinner is visible while IsSearchLoading is true.
            bindingSet.Bind(ActivityIndicator).For(x => x.Hidden).To(vm => vm.IsSearchLoading).WithConversion(ConverterHolder.InvertBooleanConverter).OneWay();
            // Inverted again, so the label shows only while SearchIsEmpty is true.
            bindingSet.Bind(EmptyItemsLabel).For(x => x.Hidden).To(vm => vm.SearchIsEmpty).WithConversion(ConverterHolder.InvertBooleanConverter).OneWay();

            bindingSet.Apply();
        }

        void ReleaseDesignerOutlets()
        {
            // Each outlet is disposed and cleared only when set.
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

            if (EmptyItemsLabel != null)
            {
                EmptyItemsLabel.Dispose();
                EmptyItemsLabel = null;
            }
        }
    }
}
