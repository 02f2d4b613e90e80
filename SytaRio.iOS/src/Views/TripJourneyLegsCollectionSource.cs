/*
 * Serves journey legs to several collection views from one shared source, like the arrivals
 * source. It reads each collection view's Tag as an index into Journeys and lists that journey's
 * Legs in a single section of LegCell cells.
 */
using System;
using Foundation;
using MvvmCross.Binding.BindingContext;
using SytaRio.Core;
using SytaRio.Core.ViewModels.Items;
using UIKit;

namespace SytaRio.iOS.Views
{
    public class TripJourneyLegsCollectionSource : PassThroughCollectionViewSource
    {
        public ObservableRangeCollection<JourneyItemViewModel> Journeys { get; set; }

        public override nint GetItemsCount(UICollectionView collectionView, nint section)
        {
            int journeyIndex = (int)collectionView.Tag;
            var journeys = Journeys;

            // Example: with 2 journeys, Tag 0 gives the leg count of Journeys[0], while Tag 2
            // gives 0 items.
            if (journeys.Count > journeyIndex)
                return journeys[journeyIndex].Legs.Count;

            return 0;
        }

        protected override object GetItemAt(UICollectionView collectionView, NSIndexPath indexPath)
        {
            int journeyIndex = (int)collectionView.Tag;
            int legIndex = (int)indexPath.Row;
            var journeys = Journeys;

            // An out-of-range journey gives null as the item; the leg index comes from rows below
            // the count reported for that Tag.
            if (journeys.Count > journeyIndex)
                return journeys[journeyIndex].Legs[legIndex];

            return null;
        }

        protected override UICollectionViewCell GetOrCreateCellFor(UICollectionView collectionView, NSIndexPath indexPath, object item)
        {
            return (UICollectionViewCell)collectionView.DequeueReusableCell(LegCell.Key, indexPath);
        }

        public override nint NumberOfSections(UICollectionView collectionView)
        {
            return 1;
        }
    }
}
