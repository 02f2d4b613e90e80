/*
 * Lists NextTransportCell rows loaded from a nib and gives each cell the one shared arrivals
 * collection source together with its row index. That lets each row's inner collection show the
 * arrivals of its own direction. Selecting a row runs the base selection handling, then clears the
 * highlight.
 */
using System;
using Foundation;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding.Views;
using SytaRio.Core;
using SytaRio.Core.ViewModels;
using UIKit;

namespace SytaRio.iOS.Views
{
    public class NextTransportTableSource : MvxSimpleTableViewSource
    {
        private NextTransportArrivalsCollectionSource _arrivalsSource;

        public NextTransportTableSource(UITableView tableView, NextTransportArrivalsCollectionSource arrivalsSource)
            : base(tableView, typeof(NextTransportCell), NextTransportCell.Key)
        {
            _arrivalsSource = arrivalsSource;
            tableView.RegisterNibForCellReuse(NextTransportCell.Nib, NextTransportCell.Key);
        }

        public override void RowSelected(UITableView tableView, NSIndexPath indexPath)
        {
            base.RowSelected(tableView, indexPath);
            tableView.DeselectRow(indexPath, true);
        }

        public override UITableViewCell GetCell(UITableView tableView, NSIndexPath indexPath)
        {
            var item = (NextTransportCell)base.GetCell(tableView, indexPath);

            // The arrivals source picks its direction from the collection view's Tag, so that Tag
            // has to equal this row index for each row to show its own direction.
            item.SetCollectionViewSource(_arrivalsSource, (int)indexPath.Row);

            return item;
        }

        public override nint NumberOfSections(UITableView tableView)
        {
            return 1;
        }
    }
}
