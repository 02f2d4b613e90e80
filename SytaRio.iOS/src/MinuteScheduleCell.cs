/*
 * Shows the minute of one ScheduleArrival in a schedule grid and highlights the arrival whose
 * Current flag is set. The selected background, the underline colour and the label colour all
 * derive from Current, so they always follow the same flag.
 */
using Foundation;
using System;
using UIKit;
using MvvmCross.Platforms.Ios.Binding.Views;
using MvvmCross.Binding.BindingContext;
using SytaRio.Core;

namespace SytaRio.iOS
{
	[Register("MinuteScheduleCell")]
	public class MinuteScheduleCell : MvxCollectionViewCell
	{
		public MinuteScheduleCell(IntPtr handle) : base(handle)
		{
			this.DelayBind(InitializeBindings);
		}

		public static readonly NSString Key = new NSString("MinuteScheduleCell");
		public static readonly UINib Nib = UINib.FromName("MinuteScheduleCell", NSBundle.MainBundle);

		[Outlet]
		UILabel MinuteLabel { get; set; }

		[Outlet]
		UIView SelectedBackgroundView { get; set; }

		[Outlet]
		UIView UnderlineView { get; set; }

		[Outlet]
		NSLayoutConstraint HeightConstraint { get; set; }

		private void InitializeBindings()
		{
			var set = this.CreateBindingSet<MinuteScheduleCell, ScheduleArrival>();

			set.Bind(MinuteLabel).To(vm => vm.Time).WithConversion(ConverterHolder.DateTimeFormatConverter, "mm").OneWay();
			// Hidden is the inverse of Current, so the background shows only for the current
			// arrival.
			set.Bind(SelectedBackgroundView).For(l => l.Hidden).To(vm => vm.Current).WithConversion(ConverterHolder.InvertBooleanConverter).OneWay();
			set.Bind(UnderlineView).For(l => l.BackgroundColor).To(vm => vm.Current).WithConversion(ConverterHolder.ScheduleMinutesForegroundConverter).OneWay();
			set.Bind(MinuteLabel).For(l => l.TextColor).To(vm => vm.Current).WithConversion(ConverterHolder.ScheduleMinutesForegroundConverter).OneWay();

			set.Apply();
		}

		public override void AwakeFromNib()
		{
			base.AwakeFromNib();
			HeightConstraint.Constant = (nfloat)0.5;
		}

		void ReleaseDesignerOutlets()
		{
			if (MinuteLabel != null)
			{
				MinuteLabel.Dispose();
				MinuteLabel = null;
			}

			if (SelectedBackgroundView != null)
			{
				SelectedBackgroundView.Dispose();
				SelectedBackgroundView = null;
			}

			if (UnderlineView != null)
			{
				UnderlineView.Dispose();
				UnderlineView = null;
			}

			if (HeightConstraint != null)
			{
				HeightConstraint.Dispose();
				HeightConstraint = null;
			}
		}
	}
}
