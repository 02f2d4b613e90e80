/*
 * Shows agency cells in a single horizontally scrolling row. The source registers
 * AgenciesCollectionCell and serves one section with one cell per item. It sets each cell's data
 * context when the cell is requested and clears it when the cell leaves the screen. The flow
 * layout computes its content size from the source's item count and a fixed cell size, not from
 * measured cells.
 */
using CoreGraphics;
using Foundation;
using MvvmCross.Base;
using MvvmCross.Binding.Extensions;
using MvvmCross.Platforms.Ios.Binding.Views;
using UIKit;

namespace SytaRio.iOS.Views
{
    public class ScheduleAgenciesFlowLayout : UICollectionViewFlowLayout
    {
        private readonly nfloat _cellWidth = 144;
        private readonly nfloat _cellHeight = 42;

        private ScheduleAgenciesSource _scheduleAgenciesSource;

        public ScheduleAgenciesFlowLayout(ScheduleAgenciesSource scheduleAgenciesSource)
        {
            _scheduleAgenciesSource = scheduleAgenciesSource;
            MinimumLineSpacing = 0;
            EstimatedItemSize = new CGSize(_cellWidth, _cellHeight);
            ScrollDirection = UICollectionViewScrollDirection.Horizontal;
        }

        /// <summary>
        /// Once the base layout reports a non-zero width, the width becomes the item count times
        /// 144 and the height becomes 42, so five items give 720 by 42. Until then the base size is
        /// returned.
        /// </summary>
        public override CGSize CollectionViewContentSize
        {
            get
            {
                var count = _scheduleAgenciesSource.ItemsSource.Count();
                if (base.CollectionViewContentSize.Width != 0)
                {
                    return new CGSize(count * _cellWidth, _cellHeight);
                }
                return base.CollectionViewContentSize;
            }
        }
    }

    public class ScheduleAgenciesSource : MvxCollectionViewSource   
    {
        public ScheduleAgenciesSource(UICollectionView collectionView) :
            base(collectionView, AgenciesCollectionCell.Key)
        {
            collectionView.RegisterNibForCell(AgenciesCollectionCell.Nib, AgenciesCollectionCell.Key);
            collectionView.Source = this;

        }

        public override nint NumberOfSections(UICollectionView collectionView)
        {
            return 1;
        }
        
        protected override UICollectionViewCell GetOrCreateCellFor(UICollectionView collectionView,
            NSIndexPath indexPath, object item)
        {
            return (UICollectionViewCell)collectionView.DequeueReusableCell(
                           AgenciesCollectionCell.Key,
                           indexPath);
        }

        protected object GetItemAt(UICollectionView collectionView, NSIndexPath indexPath)
        {
            // Items are looked up by Row alone, which matches the single section returned by
            // NumberOfSections.
            return ItemsSource.ElementAt(indexPath.Row);
        }

        public override nint GetItemsCount(UICollectionView collectionView, nint section)
        {
            return ItemsSource.Count();
        }

        public override UICollectionViewCell GetCell(UICollectionView collectionView, NSIndexPath indexPath)
        {
            {
                var item = GetItemAt(collectionView, indexPath);

                var cell = GetOrCreateCellFor(collectionView, indexPath, item);
                var dataConsumer = cell as IMvxDataConsumer;
                if (dataConsumer != null)
                    dataConsumer.DataContext = item;
                return cell;
            }
        }

        public override void CellDisplayingEnded(UICollectionView collectionView, UICollectionViewCell cell,
            NSIndexPath indexPath)
        {
            // Clearing the data context means a recycled cell no longer refers to its previous
            // item before it is reused for another.
            var dataConsumer = cell as IMvxDataConsumer;
            if (dataConsumer != null)
                dataConsumer.DataContext = null;
        }
    }
}
