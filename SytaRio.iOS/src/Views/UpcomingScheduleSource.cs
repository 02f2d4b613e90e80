/*
 * Table source for the upcoming schedule, with one UpcomingScheduleCell per row in a single
 * section. Each cell gets the shared minutes source and its row index, and the minutes source
 * picks its row by collection view Tag.
 */
using System;
using Foundation;
using MvvmCross.Platforms.Ios.Binding.Views;
using UIKit;

namespace SytaRio.iOS.Views
{
    public class UpcomingScheduleSource : MvxSimpleTableViewSource
    {
        UpcomingScheduleMinutesSource _minutesSource;

        /// <summary>
        /// Used when the native runtime creates the source from a handle.
        /// </summary>
        public UpcomingScheduleSource(IntPtr handle)
            : base(handle)
        {
        }

        public UpcomingScheduleSource(UITableView tableView, UpcomingScheduleMinutesSource minutesSource)
             : base(tableView, typeof(UpcomingScheduleCell), UpcomingScheduleCell.Key)
        {
            this._minutesSource = minutesSource;
            tableView.RegisterNibForCellReuse(UpcomingScheduleCell.Nib, UpcomingScheduleCell.Key);
        }

        public override UITableViewCell GetCell(UITableView tableView, NSIndexPath indexPath)
        {
            var cell = (UpcomingScheduleCell)base.GetCell(tableView, indexPath);
            // Cells are reused, so the source and the row are set on every request, not once per
            // cell.
            cell.SetCollectionViewSource(this._minutesSource, indexPath.Row);
            return cell;
        }

        public override nint NumberOfSections(UITableView tableView)
        {
            return 1;
        }
    }
}
