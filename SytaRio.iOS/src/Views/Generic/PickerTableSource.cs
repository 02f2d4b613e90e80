/*
 * Table source for a picker list. It registers PickerCell, makes itself the table's source, and
 * turns a row tap into the view model's SelectCommand for that row's item. Rows past the end of
 * the items yield no item, and the section header can be collapsed.
 */
using Foundation;
using MvvmCross.Platforms.Ios.Binding.Views;
using MvvmCross.Binding.Extensions;
using Cirrious.FluentLayouts.Touch;

using SytaRio.Core.ViewModels.Generic;
using UIKit;
using MvvmCross.Commands;

namespace SytaRio.iOS.Views.Generic
{
    public class PickerTableSource : MvxSimpleTableViewSource
    {
        PickerViewModel _viewModel;

        public bool IsHeaderVisible { get; set; }

        public PickerTableSource(UITableView tableView, PickerViewModel viewModel)
             : base(tableView, typeof(PickerCell), PickerCell.Key)
        {

            this._viewModel = viewModel;
            // Registering the nib under PickerCell.Key lets the base class dequeue cells with that
            // same key.
            tableView.RegisterNibForCellReuse(PickerCell.Nib, PickerCell.Key);
            tableView.Source = this;
        }

        public override void RowSelected(UITableView tableView, NSIndexPath indexPath)
        {
            base.RowSelected(tableView, indexPath);
            // The row is deselected right away, so the highlight is only a brief flash.
            tableView.DeselectRow(indexPath, animated: true);

            var item = GetItemAt(indexPath) as PickerItem;
            // The item is null for a row beyond the items, and CanExecute decides whether the
            // command still runs.
            if (_viewModel.SelectCommand.CanExecute(item))
            {
                _viewModel.SelectCommand.Execute(item);
            }
        }

        protected override object GetItemAt(NSIndexPath indexPath)
        {
            // With 3 items, row 3 or later returns null instead of reading past the end.
            if (this.ItemsSource.Count() <= indexPath.Row)
            {
                return null;
            }
            else
            {
                return base.GetItemAt(indexPath);
            }
        }

        public override nfloat GetHeightForHeader(UITableView tableView, nint section)
        {
            if (!IsHeaderVisible)
            {
                // A tiny non-zero height keeps the header effectively hidden. IsHeaderVisible
                // defaults to false.
                return .1f;
            }
            else
            {
                return UITableView.AutomaticDimension;
            }
        }
    }
}
