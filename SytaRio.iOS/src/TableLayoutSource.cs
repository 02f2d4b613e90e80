/*
 * Table source that adds the MenuCell nib to the cell registrations made by its base.
 */
using ALVETRA.Xamarin.iOS;
using Foundation;
using MvvmCross.ViewModels;
using UIKit;

namespace SytaRio.iOS
{
    public class TableLayoutSource : TableLayoutSourceBase
    {
        public TableLayoutSource(UITableView tableView, MvxViewModel viewModel, TableLayout layout) : base(tableView, viewModel, layout)
        {
        }

        protected override void RegisterCellsAndHeaders(UITableView tableView)
        {
            base.RegisterCellsAndHeaders(tableView);

            // Runs after the base registrations; rows dequeued by MenuCell.Key then come from
            // MenuCell's nib.
            tableView.RegisterNibForCellReuse(MenuCell.Nib, MenuCell.Key);
        }
    }
}
