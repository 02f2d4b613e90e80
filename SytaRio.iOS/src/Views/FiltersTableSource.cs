/*
 * Shows filter rows in a table using FiltersCell from its nib, and turns a row tap into the view
 * model's filter picker command for that row's item.
 */
using Foundation;
using MvvmCross.Platforms.Ios.Binding.Views;
using SytaRio.Core.ViewModels;
using UIKit;


namespace SytaRio.iOS.Views
{
    public class FiltersTableSource : MvxSimpleTableViewSource
    {
        private FiltersViewModel _viewModel;

        public FiltersTableSource(UITableView tableView, FiltersViewModel viewModel)
            : base(tableView, typeof(FiltersCell), FiltersCell.Key)
        {
            _viewModel = viewModel;

            tableView.RegisterNibForCellReuse(FiltersCell.Nib, FiltersCell.Key);

            tableView.Source = this;
        }

        public override void RowSelected(UITableView tableView, NSIndexPath indexPath)
        {
            base.RowSelected(tableView, indexPath);
            // The row is deselected right away so it doesn't stay highlighted; the picker command
            // runs only if CanExecute accepts the item.
            tableView.DeselectRow(indexPath, true);

            var item = GetItemAt(indexPath);

            if (_viewModel.ShowFilterPickerCommand.CanExecute(item))
            {
                _viewModel.ShowFilterPickerCommand.Execute(item);
            }
        }
    }
}
