/*
 * A table source that shows route rows using ScheduleRouteCell from its nib and attaches itself to
 * the given table.
 */
using Foundation;
using MvvmCross.Platforms.Ios.Binding.Views;
using UIKit;

namespace SytaRio.iOS.Views
{
    public class ScheduleRoutesSource : MvxSimpleTableViewSource
    {
        public ScheduleRoutesSource(UITableView tableView)
            : base(tableView, typeof(ScheduleRouteCell), ScheduleRouteCell.Key)
        {
            tableView.RegisterNibForCellReuse(ScheduleRouteCell.Nib, ScheduleRouteCell.Key);
            tableView.Source = this;
        }
    }
}
