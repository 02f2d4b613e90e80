/*
 * Route browser for schedules: an agencies strip picks the agency, and a search bar and a filters
 * panel narrow the routes list. ViewDidLoad wires everything once. It creates the agencies and
 * routes sources, hooks the search button and a tap on the filters panel, then binds collections,
 * commands, text and the spinner to SchedulesViewModel. Agency and route choices reach the view
 * model through each source's SelectionChangedCommand binding.
 */
using System;
using CoreGraphics;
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
    [Register ("SchedulesView")]
    public class SchedulesView : BaseView<SchedulesViewModel>
    {
        [Outlet]
        UIView RootView { get; set; }

        [Outlet]
        UITableView RoutesTableView { get; set; }

        [Outlet]
        UISearchBar SearchBar { get; set; }

        [Outlet]
        UICollectionView AgenciesCollectionView { get; set; }

        [Outlet]
        UIView FiltersView { get; set; }

        [Outlet]
        UILabel FiltersValue { get; set; }

        [Outlet]
        UIActivityIndicatorView LoadingIndicator { get; set; }

        /// <summary>
        /// One-way target for the view model's IsLoading. The setter only drives the spinner; the
        /// getter reads the view model back.
        /// </summary>
        public bool IsLoading
        {
            get => TypedViewModel.IsLoading;
            set
            {
                if (value)
                    LoadingIndicator.StartAnimating();
                else
                    LoadingIndicator.StopAnimating();
            }
        }

        public SchedulesView (IntPtr handle) : base (handle)
        {
        }


        public override void ViewDidLoad()
        {
            // The title is set before the base setup runs.
            Title = "Schedule";
            base.ViewDidLoad();

            var agenciesSource = new ScheduleAgenciesSource(AgenciesCollectionView);
            // The flow layout is built from the agencies source whose items it lays out.
            AgenciesCollectionView.CollectionViewLayout = new ScheduleAgenciesFlowLayout(agenciesSource);

            SearchBar.SearchButtonClicked += OnSearchButtonClicked;

            // A tap anywhere on the filters panel runs ShowFilters, but only when the command
            // allows it.
            _filtersViewTap = new UITapGestureRecognizer(() => {
                if (TypedViewModel.ShowFilters.CanExecute())
					TypedViewModel.ShowFilters.Execute();
			});
            FiltersView.AddGestureRecognizer(_filtersViewTap);

            // Dragging the routes list dismisses the keyboard.
            RoutesTableView.KeyboardDismissMode = UIScrollViewKeyboardDismissMode.OnDragWithAccessory;
            var routesSource = new ScheduleRoutesSource(RoutesTableView);

            var bindingSet = this.CreateBindingSet<SchedulesView, SchedulesViewModel>();
            // The strip is hidden whenever AgenciesVisible is false, through the inverting
            // converter.
            bindingSet.Bind(AgenciesCollectionView)
                      .For(v => v.Hidden)
                      .To(vm => vm.AgenciesVisible)
                      .WithConversion(ConverterHolder.InvertBooleanConverter)
                      .OneWay();
            // With no For target, Agencies binds to the source's default item list.
            bindingSet.Bind(agenciesSource)
                      .To(vm => vm.Agencies)
                      .OneWay();

            bindingSet.Bind(agenciesSource)
                      .For(v => v.SelectionChangedCommand)
                      .To(vm => vm.AgencySelectedCommand)
                      .OneWay();

            // Two-way, so typed text reaches SearchText and changes made by the view model show in
            // the bar.
            bindingSet.Bind(SearchBar)
                      .For(v => v.Text)
                      .To(vm => vm.SearchText)
                      .TwoWay();

            // The label under the filters panel shows the view model's FiltersLabel text.
            bindingSet.Bind(FiltersValue)
                .For(v => v.Text)
                .To(vm => vm.FiltersLabel)
				.OneWay();

            // The list shows the view model's VisibleRoutes rather than a list built here.
            bindingSet.Bind(routesSource).To(vm => vm.VisibleRoutes).OneWay();
            bindingSet.Bind(routesSource).For(v => v.SelectionChangedCommand).To(vm => vm.RouteSelectedCommand).OneWay();

            bindingSet.Bind(this).For(v => v.IsLoading).To(vm => vm.IsLoading).OneWay();

			bindingSet.Apply();
        }

        /// <summary>
        /// Ending editing hides the keyboard; the query itself reaches the view model through the
        /// SearchText binding.
        /// </summary>
        void OnSearchButtonClicked(object sender, EventArgs e) => SearchBar.EndEditing(true);
        
        /// <summary>
        /// Kept in a field so the recognizer added to FiltersView stays referenced by this view.
        /// </summary>
        UITapGestureRecognizer _filtersViewTap;

        void ReleaseDesignerOutlets()
        {
            if (AgenciesCollectionView != null)
            {
                AgenciesCollectionView.Dispose();
                AgenciesCollectionView = null;
            }

            if (FiltersValue != null)
            {
                FiltersValue.Dispose();
                FiltersValue = null;
            }

            if (LoadingIndicator != null)
            {
                LoadingIndicator.Dispose();
                LoadingIndicator = null;
            }

            if (FiltersView != null)
            {
                FiltersView.Dispose();
                FiltersView = null;
            }

            if (RootView != null)
            {
                RootView.Dispose();
                RootView = null;
            }

            if (RoutesTableView != null)
            {
                RoutesTableView.Dispose();
                RoutesTableView = null;
            }

            if (SearchBar != null)
            {
                SearchBar.Dispose();
                SearchBar = null;
            }
        }
    }
}
