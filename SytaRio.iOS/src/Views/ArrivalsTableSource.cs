/*
 * Shows arrivals in a table of ArrivalCell rows loaded from a nib. A tap clears the row highlight
 * before the base class handles the selection.
 */
using System;
using Foundation;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding.Views;
using UIKit;

namespace SytaRio.iOS.Views
{
    public class ArrivalsTableSource : MvxSimpleTableViewSource
    {
        public ArrivalsTableSource(IntPtr handle)
            : base (handle)
        {
        }

        public ArrivalsTableSource(UITableView tableView)
            : base(tableView, typeof(ArrivalCell), ArrivalCell.Key)
        {
            // Registers the nib under the key passed to the base, so dequeued cells are built from
            // it.
            tableView.RegisterNibForCellReuse(ArrivalCell.Nib, ArrivalCell.Key);
        }

        public override void RowSelected(UITableView tableView, NSIndexPath indexPath)
        {
            tableView.DeselectRow(indexPath, true);
            base.RowSelected(tableView, indexPath);
        }
    }
}
