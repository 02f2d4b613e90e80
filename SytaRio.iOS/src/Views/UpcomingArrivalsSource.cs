/*
 * Collection source for upcoming arrivals that uses UpcomingArrivalsCell, registered from its nib.
 */
using Foundation;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding.Views;
using SytaRio.Core;
using UIKit;

namespace SytaRio.iOS.Views
{
    public class UpcomingArrivalsSource : MvxCollectionViewSource
    {
        public UpcomingArrivalsSource(UICollectionView collectionView)
             : base(collectionView, UpcomingArrivalsCell.Key)
        {
            collectionView.RegisterNibForCell(UpcomingArrivalsCell.Nib, UpcomingArrivalsCell.Key);
        }

        public override UICollectionReusableView GetViewForSupplementaryElement(UICollectionView collectionView, NSString elementKind, NSIndexPath indexPath)
        {
            // Every supplementary element kind is dequeued with the UpcomingLegendView reuse
            // identifier, so a view with that identifier must be registered for each kind the
            // layout asks for.
            return collectionView.DequeueReusableSupplementaryView(elementKind, "UpcomingLegendView", indexPath);
        }
    }
}
