/*
 * Lists recent stops in RecentStopCell rows loaded from a nib. Every row offers swipe to delete,
 * and a committed delete is handed to the view model's RemoveStop command.
 */
using Foundation;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding.Views;
using SytaRio.Core;
using SytaRio.Core.ViewModels;
using UIKit;

namespace SytaRio.iOS.Views
{
    public class RecentStopsTableSource : MvxSimpleTableViewSource
    {
        RecentStopsViewModel _viewModel;

        public RecentStopsTableSource(UITableView tableView, RecentStopsViewModel viewModel) 
            : base(tableView, typeof(RecentStopCell), RecentStopCell.Key)
        {
            tableView.RegisterNibForCellReuse(RecentStopCell.Nib, RecentStopCell.Key);
            _viewModel = viewModel;
        }

        public override void RowSelected(UITableView tableView, NSIndexPath indexPath)
        {
            base.RowSelected(tableView, indexPath);
            tableView.DeselectRow(indexPath, true);
        }

        /// <summary>
        /// Delete is offered for every row, whatever its item.
        /// </summary>
        public override UITableViewCellEditingStyle EditingStyleForRow(UITableView tableView, NSIndexPath indexPath)
        {
            return UITableViewCellEditingStyle.Delete;
        }

        public override void CommitEditingStyle(UITableView tableView, UITableViewCellEditingStyle editingStyle, NSIndexPath indexPath)
        {
            if (editingStyle == UITableViewCellEditingStyle.Delete)
            {
                // The cast gives null if the row item is not a RecentStopViewModel; the command
                // then decides through CanExecute.
                var item = GetItemAt(indexPath) as RecentStopViewModel;

                if (_viewModel.RemoveStop.CanExecute(item))
                {
                    _viewModel.RemoveStop.Execute(item);
                }
                else
                {
                    // When the command refuses, editing mode is turned off so the visible delete
                    // button goes away and the row stays.
                    tableView.SetEditing(false, true);
                }
            }
        }
    }
}
