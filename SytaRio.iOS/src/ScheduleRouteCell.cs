/*
 * Table row for one schedule route. After the first ScheduleRouteViewModel is assigned, its Name
 * is bound one-way into NameLabel, and the other two outlets get no bindings here.
 */
using Foundation;
using System;
using UIKit;
using SytaRio.Core.ViewModels;
using MvvmCross.Platforms.Ios.Binding.Views;
using MvvmCross.Binding.BindingContext;

namespace SytaRio.iOS
{
	[Register("ScheduleRouteCell")]
	public class ScheduleRouteCell : MvxTableViewCell
	{
		public ScheduleRouteCell(IntPtr ptr) : base(ptr)
		{
			// Binding setup waits for the first data context, when the outlets are already
			// connected.
			this.DelayBind(Initialize);
		}

		public static readonly UINib Nib = UINib.FromName("ScheduleRouteCell", NSBundle.MainBundle);
		public static readonly NSString Key = new NSString("ScheduleRouteCell");

		public const string StringKey = "ScheduleRouteCell";

		[Outlet]
		UIView RootView { get; set; }

		[Outlet]
		UILabel NameLabel { get; set; }

		[Outlet]
		UIImageView BusImage { get; set; }

		private void Initialize()
		{
			var set = this.CreateBindingSet<ScheduleRouteCell, ScheduleRouteViewModel>();
			set.Bind(NameLabel).To(vm => vm.Name).OneWay();

			set.Apply();
		}

		void ReleaseDesignerOutlets()
		{
			if (BusImage != null)
			{
				BusImage.Dispose();
				BusImage = null;
			}

			if (NameLabel != null)
			{
				NameLabel.Dispose();
				NameLabel = null;
			}

			if (RootView != null)
			{
				RootView.Dispose();
				RootView = null;
			}
		}
	}
}
