/*
 * Fills a table with DirectionsDialogCell rows loaded from a nib. Every cell also gets the shared
 * HomeViewModel as its Context, alongside the row item that the base class binds.
 */
using Foundation;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding.Views;
using SytaRio.Core;
using SytaRio.Core.ViewModels;
using UIKit;

namespace SytaRio.iOS.Views
{
    public class DirectionsDialogTableSource : MvxSimpleTableViewSource
    {
        HomeViewModel _viewModel;
        
        public DirectionsDialogTableSource(UITableView tableView, HomeViewModel viewModel) 
            : base(tableView, typeof(DirectionsDialogCell), DirectionsDialogCell.Key)
        {
            _viewModel = viewModel;
            // Registering the nib under the key passed to the base lets base.GetCell dequeue
            // DirectionsDialogCell instances, which the cast in GetCell relies on.
            tableView.RegisterNibForCellReuse(DirectionsDialogCell.Nib, DirectionsDialogCell.Key);
        }

        public override UITableViewCell GetCell(UITableView tableView, NSIndexPath indexPath)
        {
            var item = (DirectionsDialogCell)base.GetCell(tableView, indexPath);

            // Every cell gets the same view model, separate from the per-row data the base binds.
            item.Context = _viewModel;

            return item;
        }

        public override void RowSelected(UITableView tableView, NSIndexPath indexPath)
        {
            // The base handles the selection first, then the row is deselected so it does not stay
            // highlighted.
            base.RowSelected(tableView, indexPath);
            tableView.DeselectRow(indexPath, true);
        }
    }
}
