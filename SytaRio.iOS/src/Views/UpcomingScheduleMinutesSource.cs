/*
 * Collection source that serves the minute times of one schedule row, choosing the row by the
 * collection view's Tag. One instance can therefore feed many collection views, each reading its
 * own row of Table.
 */
using System;
using System.Linq;
using SytaRio.Core;
using UIKit;

namespace SytaRio.iOS.Views
{
    public class UpcomingScheduleMinutesSource : PassThroughCollectionViewSource
    {
        public System.Collections.Generic.List<ScheduleRow> Table { get; set; }

        public override nint GetItemsCount(UICollectionView collectionView, nint section)
        {
            // A tag that does not index into Table gives an empty collection. For example, with 2
            // rows in Table, a tag of 5 gives no items.
            nint tag = collectionView.Tag;
            if (this.Table.Count > tag)
            {
                return this.Table[(int)tag].Times.Count();
            }
            return 0;
        }

        protected override object GetItemAt(UICollectionView collectionView, Foundation.NSIndexPath indexPath)
        {
            nint tag = collectionView.Tag;
            int row = indexPath.Row;
            System.Collections.Generic.List<ScheduleRow> table = this.Table;

            if (table.Count > tag)
            {
                // Uses the same tag check as GetItemsCount, and the index path row picks the time
                // within that schedule row.
                return table[(int)tag].Times[(int)row];

            }

            return null;
        }

        protected override UICollectionViewCell GetOrCreateCellFor(UICollectionView collectionView, Foundation.NSIndexPath indexPath, object item)
        {
            // Every item uses a MinuteScheduleCell.
            return (UICollectionViewCell)collectionView.DequeueReusableCell(MinuteScheduleCell.Key, indexPath);
        }

        public override nint NumberOfSections(UICollectionView collectionView)
        {
            return 1;
        }
    }
}
