/*
 * Lists search results in SearchResultsCell rows loaded from a nib. A tap runs the base selection
 * handling, which SearchView binds to SelectItemCommand, then clears the highlight.
 */
using Foundation;
using MvvmCross.Platforms.Ios.Binding.Views;
using UIKit;

namespace SytaRio.iOS.Views
{
    public class SearchTableSource : MvxSimpleTableViewSource
    {
        public SearchTableSource(UITableView tableView)
            : base(tableView, typeof(SearchResultsCell), SearchResultsCell.Key)
        {
            tableView.RegisterNibForCellReuse(SearchResultsCell.Nib, SearchResultsCell.Key);
        }

        public override void RowSelected(UITableView tableView, NSIndexPath indexPath)
        {
            base.RowSelected(tableView, indexPath);
            tableView.DeselectRow(indexPath, true);
        }
    }
}
