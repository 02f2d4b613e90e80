/*
 * Shows a view model's arrivals in a table. Two table sources are tied to the same Arrivals
 * property, one directly and one through its Table property, and the minutes source is passed into
 * the main source.
 */
using CoreGraphics;
using UIKit;
using MvvmCross.Platforms.Ios.Views;
using Foundation;
using MvvmCross.Commands;
using ALVETRA.Xamarin.iOS;
using System;
using MvvmCross.Binding.BindingContext;
using SytaRio.Core.ViewModels;

namespace SytaRio.iOS.Views
{
    [MvxFromStoryboard]
    [Register("ArrivalsView")]
    public class ArrivalsView : BaseView<ArrivalsViewModel>
    {
        private UpcomingScheduleSource _upcomingScheduleSource;
        /// <summary>
        /// Created with the view so it exists before ViewDidLoad hands it to
        /// UpcomingScheduleSource.
        /// </summary>
        private readonly UpcomingScheduleMinutesSource _upcomingScheduleMinutesSource = new UpcomingScheduleMinutesSource();

        public ArrivalsView(IntPtr handle) : base(handle)
        {
        }

        #region Outlets

        [Outlet]
        private UIView RootView { get; set; }

        [Outlet]
        private UITableView ArrivalsTableView { get; set; }
        #endregion

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            // Built here rather than in the constructor because the table outlet is only connected
            // once the view has loaded.
            _upcomingScheduleSource = new UpcomingScheduleSource(ArrivalsTableView, _upcomingScheduleMinutesSource);
            ArrivalsTableView.Source = _upcomingScheduleSource;

            var set = this.CreateBindingSet<ArrivalsView, ArrivalsViewModel>();

            set.Bind(_upcomingScheduleMinutesSource).For(s => s.Table).To(vm => vm.Arrivals).OneWay();
            // The source is assigned to the table before the bindings are applied.
            set.Bind(_upcomingScheduleSource).To(vm => vm.Arrivals).OneWay();

            set.Apply();
        }

        private void ReleaseDesignerOutlets()
        {
            if (RootView != null)
            {
                RootView.Dispose();
                RootView = null;
            }

            if (ArrivalsTableView != null)
            {
                ArrivalsTableView.Dispose();
                ArrivalsTableView = null;
            }
        }
    }
}
