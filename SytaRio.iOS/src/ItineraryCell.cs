/*
 * Renders one journey option. The total-time label and the cell's accessibility label are both
 * produced by converters from the whole JourneyItemViewModel. The legs are shown in an embedded
 * collection view whose source the owner supplies through SetCollectionViewSource.
 */
using CoreGraphics;
using Foundation;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding.Views;
using System;
using SytaRio.Core.ViewModels.Items;
using UIKit;

namespace SytaRio.iOS
{
	[Register("ItineraryCell")]
	public class ItineraryCell : MvxTableViewCell
	{
		public ItineraryCell(IntPtr handle) : base(handle)
		{
			this.DelayBind(InitializeBindings);
		}

		public static readonly UINib Nib = UINib.FromName("ItineraryCell", NSBundle.MainBundle);
		public static readonly NSString Key = new NSString("ItineraryCell");

		public const string StringKey = "ItineraryCell";

		public static ItineraryCell Create()
		{
			return (ItineraryCell)Nib.Instantiate(null, null)[0];
		}

		[Outlet]
		UICollectionView StepsCollectionView { get; set; }

		[Outlet]
		UILabel TotalTimeLabel { get; set; }

		private void InitializeBindings()
		{
			var set = this.CreateBindingSet<ItineraryCell, JourneyItemViewModel>();

			set.Bind(TotalTimeLabel).To(vm => vm).WithConversion(ConverterHolder.JourneyToTextConverter).OneWay();
			set.Bind(this).For(v => v.AccessibilityLabel).To(vm => vm).WithConversion(ConverterHolder.JourneyToAccessibleOverview).OneWay();

			set.Apply();
		}

		public void SetCollectionViewSource(UICollectionViewSource source, int tag)
		{
			// Registering LegCell's nib first lets the source dequeue cells under LegCell.Key once
			// ReloadData asks it for them. The tag is set beforehand, so it is already in place
			// for those calls.
			StepsCollectionView.RegisterNibForCell(LegCell.Nib, LegCell.Key);
			StepsCollectionView.Tag = tag;
			StepsCollectionView.Source = source;
			StepsCollectionView.ReloadData();
		}

		void ReleaseDesignerOutlets()
		{
			if (TotalTimeLabel != null)
			{
				TotalTimeLabel.Dispose();
				TotalTimeLabel = null;
			}

			if (StepsCollectionView != null)
			{
				StepsCollectionView.Dispose();
				StepsCollectionView = null;
			}
		}
	}
}
