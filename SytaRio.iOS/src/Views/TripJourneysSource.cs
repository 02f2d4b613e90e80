/*
 * Table source for trip journeys, using ItineraryCell rows in a single section. Every cell gets
 * the same legs collection source together with its row index, so one collection source serves the
 * embedded collection in all rows.
 */
using System;
using Foundation;
using MvvmCross.Platforms.Ios.Binding.Views;
using UIKit;

namespace SytaRio.iOS.Views
{
    public class TripJourneysSource : MvxSimpleTableViewSource
    {
        TripJourneyLegsCollectionSource _collectionSource;

        /// <summary>
        /// Used when the native runtime creates the source from a handle.
        /// </summary>
        public TripJourneysSource(IntPtr handle)
            : base(handle)
        {
        }

        public TripJourneysSource(UITableView tableView, TripJourneyLegsCollectionSource legsSource)
             : base(tableView, typeof(ItineraryCell), ItineraryCell.Key)
        {
            this._collectionSource = legsSource;
            // Registering the nib under ItineraryCell.Key lets the base class dequeue cells with
            // that same key.
            tableView.RegisterNibForCellReuse(ItineraryCell.Nib, ItineraryCell.Key);
        }

        public override UITableViewCell GetCell(UITableView tableView, NSIndexPath indexPath)
        {
            var cell = (ItineraryCell)base.GetCell(tableView, indexPath);
            // Cells are reused, so the source and the row index are set on every request, not once
            // per cell.
            cell.SetCollectionViewSource(this._collectionSource, indexPath.Row);
            return cell;
        }

        public override void RowSelected(UITableView tableView, NSIndexPath indexPath)
        {
            base.RowSelected(tableView, indexPath);
            // Deselecting right after selection makes the row only flash.
            tableView.DeselectRow(indexPath, animated: true);
        }

        public override nint NumberOfSections(UITableView tableView)
        {
            return 1;
        }
    }
}
