/*
 * Supplies arrivals to several collection views, one per direction, from a single shared source.
 * It reads each collection view's Tag as an index into Directions and serves that direction's
 * UpcomingTop3Arrivals in one section. Cells are dequeued under DirectionsArrivalsNearbyCell.Key
 * and bound by the base class.
 */
using System;
using System.Collections.ObjectModel;
using Foundation;
using MvvmCross.Binding.BindingContext;
using SytaRio.Core;
using SytaRio.Core.ViewModels.Items;
using UIKit;

namespace SytaRio.iOS.Views
{
    public class NextTransportArrivalsCollectionSource : PassThroughCollectionViewSource
    {
        public ObservableCollection<DirectionInfoItemViewModel> Directions{ get; set; }

        public override nint GetItemsCount(UICollectionView collectionView, nint section)
        {
            int directionIndex = (int)collectionView.Tag;
            var directions = Directions;

            // Example: with 3 directions, Tag 1 gives the arrival count of Directions[1], while
            // Tag 3 is past the end and gives 0 items.
            if (directions.Count > directionIndex)
                return directions[directionIndex].UpcomingTop3Arrivals.Count;

            return 0;
        }

        protected override object GetItemAt(UICollectionView collectionView, NSIndexPath indexPath)
        {
            int directionIndex = (int)collectionView.Tag;
            int arrivalIndex = (int)indexPath.Row;
            var directions = Directions;

            // Same direction check as the count; the rows asked for here stay below the count
            // GetItemsCount reported for the same Tag.
            if (directions.Count > directionIndex)
                return directions[directionIndex].UpcomingTop3Arrivals[arrivalIndex];

            return null;
        }

        protected override UICollectionViewCell GetOrCreateCellFor(UICollectionView collectionView, NSIndexPath indexPath, object item)
        {
            return (UICollectionViewCell)collectionView.DequeueReusableCell(DirectionsArrivalsNearbyCell.Key, indexPath);
        }

        public override nint NumberOfSections(UICollectionView collectionView)
        {
            return 1;
        }
    }
}
