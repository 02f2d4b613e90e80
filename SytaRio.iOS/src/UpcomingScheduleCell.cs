/*
 * Table row for one hour of a schedule. Bindings show the row's hour and AM/PM marker and switch
 * between the current and default icons. SetCollectionViewSource gives the row's minutes
 * collection view a source and tag, then reloads it. AwakeFromNib indents the separator 50 points
 * from the left.
 */
using System;
using Foundation;
using MvvmCross.Platforms.Ios.Binding.Views;
using UIKit;
using MvvmCross.Binding.BindingContext;
using SytaRio.Core.ViewModels;
using SytaRio.Core;
using static UIKit.UIEdgeInsets;

namespace SytaRio.iOS
{
    [Register(nameof(UpcomingScheduleCell))]
    public class UpcomingScheduleCell : MvxTableViewCell
	{
		public const string StringKey = nameof(UpcomingScheduleCell);
		public static readonly UINib Nib = UINib.FromName(nameof(UpcomingScheduleCell), NSBundle.MainBundle);
		public static readonly NSString Key = new NSString(nameof(UpcomingScheduleCell));

		public UpcomingScheduleCell(IntPtr handle) : base(handle)
		{
			this.DelayBind(InitializeBindings);
		}

		private void InitializeBindings()
        {
			var set = this.CreateBindingSet<UpcomingScheduleCell, ScheduleRow>();

			// '%h' is the .NET custom format for the unpadded 12-hour hour (14:05 gives 2), the
			// '%' stopping a lone 'h' from being read as a standard format; 'tt' gives the AM/PM
			// designator.
			set.Bind(HourLabel)
			   .To(vm => vm.Time)
			   .WithConversion(ConverterHolder.DateTimeFormatConverter, "%h")
			   .OneWay();

			set.Bind(AmPmLabel)
			   .To(vm => vm.Time)
			   .WithConversion(ConverterHolder.DateTimeFormatConverter, "tt")
			   .OneWay();

			set.Bind(ScheduleIconCurrent)
			   .For(v => v.Hidden)
			   .To(vm => vm.Current)
			   .WithConversion(ConverterHolder.InvertBooleanConverter)
			   .OneWay();

			// The default icon binds Current to Hidden directly, so it is hidden on the current
			// row; the current icon's Hidden passes through InvertBooleanConverter instead.
			set.Bind(ScheduleIconDefault)
			   .For(v => v.Hidden)
			   .To(vm => vm.Current)
			   .OneWay();

			set.Apply();
		}

		public override void AwakeFromNib()
        {
            base.AwakeFromNib();

            this.SeparatorInset = new UIEdgeInsets(0, 50, 0, 0);
        }

        public void SetCollectionViewSource(UICollectionViewSource source, int tag)
        {
			// Registration comes before the reload, since UIKit throws when asked to dequeue an
			// unregistered identifier; the tag is set before the source so it is already in place
			// during ReloadData.
			MinutesCollectionView.RegisterNibForCell(MinuteScheduleCell.Nib, MinuteScheduleCell.Key);
            MinutesCollectionView.Tag = tag;
			MinutesCollectionView.Source = source;
			MinutesCollectionView.ReloadData();
		}

		[Outlet]
		private UILabel AmPmLabel { get; set; }

		[Outlet]
		private UILabel HourLabel { get; set; }

		[Outlet]
		private UICollectionView MinutesCollectionView { get; set; }

		[Outlet]
		private UIImageView ScheduleIconCurrent { get; set; }

		[Outlet]
		private UIImageView ScheduleIconDefault { get; set; }

		private void ReleaseDesignerOutlets()
		{
			if (AmPmLabel != null)
			{
				AmPmLabel.Dispose();
				AmPmLabel = null;
			}

			if (HourLabel != null)
			{
				HourLabel.Dispose();
				HourLabel = null;
			}

			if (MinutesCollectionView != null)
			{
				MinutesCollectionView.Dispose();
				MinutesCollectionView = null;
			}

			if (ScheduleIconDefault != null)
			{
				ScheduleIconDefault.Dispose();
				ScheduleIconDefault = null;
			}

			if (ScheduleIconCurrent != null)
			{
				ScheduleIconCurrent.Dispose();
				ScheduleIconCurrent = null;
			}
		}
	}
}
