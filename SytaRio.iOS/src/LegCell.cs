/*
 * Collection-view cell for one leg of an itinerary, hosted in ItineraryCell's steps view, which
 * registers this Nib under Key. The bindings are created once the first LegItemViewModel arrives.
 */
using Foundation;
using System;
using UIKit;
using MvvmCross.Platforms.Ios.Binding.Views;
using MvvmCross.Binding.BindingContext;
using SytaRio.Core.ViewModels.Items;

namespace SytaRio.iOS
{
	[Register("LegCell")]
	public class LegCell : MvxCollectionViewCell
	{
		public LegCell(IntPtr handle) : base(handle)
		{
			this.DelayBind(InitializeBindings);
		}

		public static readonly NSString Key = new NSString("LegCell");
		public static readonly UINib Nib = UINib.FromName("LegCell", NSBundle.MainBundle);

		[Outlet]
		UILabel TimeLabel { get; set; }

		[Outlet]
		UIImageView TransportIcon { get; set; }

		[Outlet]
		UIView SeparatorView { get; set; }

		private void InitializeBindings()
		{
			var set = this.CreateBindingSet<LegCell, LegItemViewModel>();
			set.Bind(TimeLabel).To(vm => vm.Duration).WithConversion(ConverterHolder.TimeSpanToTextConverter).OneWay();
			// The separator is hidden exactly when IsLast is true, so no divider follows the final
			// leg.
			set.Bind(SeparatorView).For(v => v.Hidden).To(vm => vm.IsLast).OneWay();
			set.Bind(TransportIcon).For(v => v.Image).To(vm => vm).WithConversion(ConverterHolder.LegToIconConverter, "gray").OneWay();
			set.Apply();
		}

		void ReleaseDesignerOutlets()
		{
			if (TimeLabel != null)
			{
				TimeLabel.Dispose();
				TimeLabel = null;
			}

			if (TransportIcon != null)
			{
				TransportIcon.Dispose();
				TransportIcon = null;
			}

			if (SeparatorView != null)
			{
				SeparatorView.Dispose();
				SeparatorView = null;
			}
		}
	}
}
