/*
 * Table row for a recently used stop, bound to RecentStopViewModel once its data context arrives.
 * The visible stop text includes the stop code, while the accessibility label uses the plain stop
 * name, and the route line comes from a converter over StopDetails. BusToIcon, with the
 * "default_by_id" parameter, turns the stop's OrgId into an icon name, which is loaded through
 * RouteTypeIconPath.
 */
using Foundation;
using System;
using UIKit;
using SytaRio.Core.ViewModels;
using MvvmCross;
using MvvmCross.Platforms.Ios.Binding.Views;
using MvvmCross.Binding.BindingContext;
using Microsoft.Extensions.Logging;

namespace SytaRio.iOS
{
	[Register("RecentStopCell")]
	public class RecentStopCell : MvxTableViewCell
	{
		public RecentStopCell(IntPtr ptr) : base(ptr)
		{
			this.DelayBind(Initialize);
		}

		public static readonly UINib Nib = UINib.FromName("RecentStopCell", NSBundle.MainBundle);
		public static readonly NSString Key = new NSString("RecentStopCell");

		public const string StringKey = "RecentStopCell";

		[Outlet]
		UILabel RouteName { get; set; }

		[Outlet]
		UILabel StopName { get; set; }

		[Outlet]
		UIImageView RouteTypeIcon { get; set; }

		private void Initialize()
		{
			var set = this.CreateBindingSet<RecentStopCell, RecentStopViewModel>();
			set.Bind(StopName).To(vm => vm.StopDetails.DisplayNameWithStopCode).OneWay();
			set.Bind(StopName).For(v => v.AccessibilityLabel).To(vm => vm.StopDetails.StopName).OneWay();
			set.Bind(RouteName).To(vm => vm.StopDetails).WithConversion(ConverterHolder.StopDetailsToRouteName).OneWay();
			set.Bind(this).For(v => v.RouteTypeIconPath).To(vm => vm.StopDetails.OrgId).WithConversion(ConverterHolder.BusToIcon, "default_by_id").OneWay();
			set.Apply();
		}

		public static RecentStopCell Create()
		{
			// Builds a standalone cell from the nib's first top-level object; the cast throws if
			// that object is not a RecentStopCell.
			return (RecentStopCell)Nib.Instantiate(null, null)[0];
		}

		public string RouteTypeIconPath
		{
			get => null;
			set
			{
				// Null names are skipped, keeping whichever icon was set before.
				if (value == null)
					return;
				SetRouteTypeIcon(value);
			}
		}

		private void SetRouteTypeIcon(string imageName)
		{
			// When the name is missing from the bundle, the miss is traced and the icon view is
			// cleared.
			var image = UIImage.FromBundle(imageName);

			if (image is null)
			{
				Mvx.IoCProvider.Resolve<ILogger<RecentStopCell>>().LogTrace("Can't find image '" + imageName + "'");
			}

			RouteTypeIcon.Image = image;
		}

		void ReleaseDesignerOutlets()
		{
			if (RouteName != null)
			{
				RouteName.Dispose();
				RouteName = null;
			}

			if (StopName != null)
			{
				StopName.Dispose();
				StopName = null;
			}

			if (RouteTypeIcon != null)
			{
				RouteTypeIcon.Dispose();
				RouteTypeIcon = null;
			}
		}
	}
}
