/*
 * Shows a route's alerts in a storyboard table. ViewDidLoad sets up a simple table source that
 * builds rows from the AlertCell nib. One binding set then links the view model's Incidents,
 * NoData and IsBusy to the table, the empty-state label and the activity indicator. Rows size
 * themselves from their content.
 */
using System;
using ALVETRA.Xamarin.iOS;
using Foundation;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding.Views;
using MvvmCross.Platforms.Ios.Views;
using SytaRio.Core.ViewModels;
using UIKit;

namespace SytaRio.iOS
{
    [MvxFromStoryboard]
    [Register("RouteAlertsView")]
    public class RouteAlertsView : BaseView<RouteAlertsViewModel>
    {
        public RouteAlertsView (IntPtr handle) : base (handle)
        {
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            this.Title = "Route Alerts";

            // The source loads each row from the nib whose name matches the AlertCell class name.
            var sourceIncidents = new MvxSimpleTableViewSource(AlertsTableView, nameof(AlertCell));

            AlertsTableView.Source = sourceIncidents;

            // Automatic height needs an estimate; 100 is only the starting guess before each row
            // measures itself.
            AlertsTableView.RowHeight = UITableView.AutomaticDimension;

            AlertsTableView.EstimatedRowHeight = 100;

            AlertsTableView.AlwaysBounceVertical = false;

            AlertsTableView.HideFooter();

            // Bindings
            var set = this.CreateBindingSet<RouteAlertsView, RouteAlertsViewModel>();

            // Binding the source itself, with no For, fills its items from Incidents and refreshes
            // them each time that property changes.
            set.Bind(sourceIncidents)
               .To(vm => vm.Incidents)
               .OneWay();

            set.Bind(EmptyLabel)
               .For(r => r.Hidden)
               .To(vm => vm.NoData)
               .WithConversion(ConverterHolder.InvertBooleanConverter)
               .OneWay();

            // IsBusy sets the indicator's Hidden through InvertBooleanConverter, the same
            // conversion the empty label uses for NoData.
            set.Bind(ActivityIndicator)
               .For(x => x.Hidden)
               .To(vm => vm.IsBusy)
               .WithConversion(ConverterHolder.InvertBooleanConverter)
               .OneWay();

            set.Apply();

        }

        [Outlet]
        private UIActivityIndicatorView ActivityIndicator { get; set; }

        [Outlet]
        private UITableView AlertsTableView { get; set; }

        [Outlet]
        private UILabel EmptyLabel { get; set; }

        /// <summary>
        /// Disposes each outlet that is still set and nulls it, so a second call finds nothing left
        /// to release.
        /// </summary>
        private void ReleaseDesignerOutlets()
        {
            if (AlertsTableView != null)
            {
                AlertsTableView.Dispose();
                AlertsTableView = null;
            }

            if (ActivityIndicator != null)
            {
                ActivityIndicator.Dispose();
                ActivityIndicator = null;
            }

            if (EmptyLabel != null)
            {
                EmptyLabel.Dispose();
                EmptyLabel = null;
            }
        }
    }
}
