/*
 * Lists trip legs in TripDetailsLegCell rows loaded from a nib. DeselectAutomatically makes the
 * base class clear a selected row's highlight, so no RowSelected override is needed.
 */
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding.Views;
using UIKit;

namespace SytaRio.iOS.Views
{
    public class TripDetailsSource : MvxSimpleTableViewSource
    {
        public TripDetailsSource(UITableView tableView)
            : base(tableView, typeof(TripDetailsLegCell), TripDetailsLegCell.Key)
        {
            DeselectAutomatically = true;
            tableView.RegisterNibForCellReuse(TripDetailsLegCell.Nib, TripDetailsLegCell.Key);
        }
    }
}
