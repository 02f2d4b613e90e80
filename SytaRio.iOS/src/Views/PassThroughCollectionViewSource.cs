/*
 * Base class for collection sources whose cells receive their item as an MvvmCross data context.
 * GetCell asks the subclass for the item and a cell, then assigns the item. The context is cleared
 * once a cell leaves the screen.
 */
using Foundation;
using MvvmCross.Base;
using UIKit;

namespace SytaRio.iOS.Views
{
    public abstract class PassThroughCollectionViewSource : UICollectionViewSource
    {
        public override void CellDisplayingEnded(UICollectionView collectionView, UICollectionViewCell cell, NSIndexPath indexPath)
        {
            if (cell is IMvxDataConsumer consumer)
            {
                // Drops the binding so a cell waiting for reuse stops tracking its former item.
                consumer.DataContext = null;
            }
        }

        public override UICollectionViewCell GetCell(UICollectionView collectionView, NSIndexPath indexPath)
        {
            var itemAt = GetItemAt(collectionView, indexPath);
            var cell = GetOrCreateCellFor(collectionView, indexPath, itemAt);

            if (cell is IMvxDataConsumer consumer)
            {
                consumer.DataContext = itemAt;
            }

            return cell;
        }

        /// <summary>
        /// Returns the item for a path; a null result is set as the cell's context as is.
        /// </summary>
        protected abstract object GetItemAt(UICollectionView collectionView, NSIndexPath indexPath);

        protected abstract UICollectionViewCell GetOrCreateCellFor(UICollectionView collectionView, NSIndexPath indexPath, object itemAt);
    }
}
