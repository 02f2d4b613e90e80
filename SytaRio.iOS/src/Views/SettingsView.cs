/*
 * Settings screen built on a static table. Bindings link the clear-stops button, two vibration
 * switches and the trip-minimize label to SettingsViewModel. Sections 1 and 2 hide according to
 * the view model's availability flags. A hidden section reports no rows, empty header and footer
 * text, and near-zero header and footer heights, so it takes up no space. Tapping a row in section
 * 0 runs the trip-order command.
 */
using System;
using Foundation;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using MvvmCross.Platforms.Ios.Views;
using MvvmCross.Presenters.Attributes;
using SytaRio.Core.ViewModels;
using UIKit;

namespace SytaRio.iOS.Views
{
    [MvxFromStoryboard]
    [Register ("SettingsView")]
    public class SettingsView : BaseTableView<SettingsViewModel>
    {
        #region Outlets

        [Outlet]
        UILabel lblTripMinimize { get; set; }

        [Outlet]
        UIButton btnClearStops { get; set; }

        [Outlet]
        UISwitch swPulseVibration { get; set; }

        [Outlet]
        UISwitch swOfflineVibrartion { get; set; }

        #endregion

        public SettingsView(IntPtr handle) : base(handle)
        {
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            var bindingSet = this.CreateBindingSet<SettingsView, SettingsViewModel>();

            bindingSet.Bind(btnClearStops).To(vm => vm.ClearRecentStopsCommand).OneWay();
            // No mode or target property is given, so each switch binds through its default
            // property and the default mode.
            bindingSet.Bind(swPulseVibration).To(vm => vm.IsPulseVibrationEnabled);
            bindingSet.Bind(swOfflineVibrartion).To(vm => vm.IsOfflineVibrationEnabled);
            bindingSet.Bind(lblTripMinimize).To(vm => vm.TripMinimizeTitle);

            bindingSet.Apply();
        }

        public override nint RowsInSection(UITableView tableView, nint section)
        {
            // Hidden sections return 0 rows; visible ones keep the counts of the static table.
            if (ShouldHideSection(section))
            {
                return 0;
            }

            return base.RowsInSection(tableView, section);
        }

        public override string TitleForFooter(UITableView tableView, nint section)
        {
            if (!ShouldHideSection(section))
            {
                switch (section)
                {
                    // When visible, section 2 shows the offline vibration description as its
                    // footer text instead of the static footer.
                    case 2:
                        return TypedViewModel.OfflineVibrationDescription;
                }

                return base.TitleForFooter(tableView, section);
            }

            return string.Empty;
        }

        public override string TitleForHeader(UITableView tableView, nint section)
        {
            if (!ShouldHideSection(section))
            {
                return base.TitleForHeader(tableView, section);
            }

            return string.Empty;
        }

        public override nfloat GetHeightForHeader(UITableView tableView, nint section)
        {
            if (!ShouldHideSection(section))
            {
                return base.GetHeightForHeader(tableView, section);
            }

            // Uses a tiny positive height rather than 0, because UIKit treats 0 as a request for
            // the default height; this collapses the header.
            return 0.001f;
        }

        public override nfloat GetHeightForFooter(UITableView tableView, nint section)
        {
            if (!ShouldHideSection(section))
            {
                return base.GetHeightForFooter(tableView, section);
            }

            return 0.001f;
        }

        public override void RowSelected(UITableView tableView, NSIndexPath indexPath)
        {
            // Deselects first, so every tap clears the highlight whatever the section.
            tableView.DeselectRow(indexPath, true);

            // Only section 0 acts on a tap; other sections do nothing more.
            if (indexPath.Section == 0)
            {
                if (TypedViewModel.UpdateTripOrderCommand.CanExecute())
                {
                    TypedViewModel.UpdateTripOrderCommand.Execute();
                }
                return;
            }
        }

        /// <summary>
        /// Example: if IsTrackingModeAvailable is false, section 1 is hidden. Sections other than 1
        /// and 2 are never hidden.
        /// </summary>
        private bool ShouldHideSection(nint section)
        {
            switch (section)
            {
                case 1:
                    return !TypedViewModel.IsTrackingModeAvailable;
                case 2:
                    return !TypedViewModel.IsPlatformForRecentStopTrackingSupported;
            }

            return false;
        }

        void ReleaseDesignerOutlets()
        {
            if (btnClearStops != null)
            {
                btnClearStops.Dispose();
                btnClearStops = null;
            }

            if (lblTripMinimize != null)
            {
                lblTripMinimize.Dispose();
                lblTripMinimize = null;
            }

            if (swOfflineVibrartion != null)
            {
                swOfflineVibrartion.Dispose();
                swOfflineVibrartion = null;
            }

            if (swPulseVibration != null)
            {
                swPulseVibration.Dispose();
                swPulseVibration = null;
            }
        }
    }
}
