/*
 * Shows the next departures for one route direction: route name, destination, route icon, a
 * realtime-or-scheduled marker and an embedded arrivals collection view. Bindings are built from
 * DirectionInfoItemViewModel once its data context arrives. The icon converter yields a bundle
 * image name, which ImageIconPath loads into RouteIcon. The owner attaches the arrivals source
 * through SetCollectionViewSource, which registers DirectionsArrivalsNearbyCell first.
 */
using Foundation;
using System;
using UIKit;
using MvvmCross.Platforms.Ios.Binding.Views;
using SytaRio.Core.ViewModels;
using SytaRio.Core.ViewModels.Items;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using Microsoft.Extensions.Logging;

namespace SytaRio.iOS
{
	[Register("NextTransportCell")]
	public class NextTransportCell : MvxTableViewCell
	{
		public NextTransportCell(IntPtr ptr) : base(ptr)
		{
			this.DelayBind(Initialize);
		}

		public static readonly UINib Nib = UINib.FromName("NextTransportCell", NSBundle.MainBundle);
		public static readonly NSString Key = new NSString("NextTransportCell");

		public const string StringKey = "NextTransportCell";

		public static NextTransportCell Create()
		{
			return (NextTransportCell)Nib.Instantiate(null, null)[0];
		}

		[Outlet]
		UILabel StopName { get; set; }

		[Outlet]
		UILabel RouteName { get; set; }

		[Outlet]
		UICollectionView ArrivalsView { get; set; }

		[Outlet]
		UIImageView RouteIcon { get; set; }

		[Outlet]
		UILabel txtRealtime { get; set; }

		[Outlet]
		UILabel txtScheduled { get; set; }

		private void Initialize()
		{
			var set = this.CreateBindingSet<NextTransportCell, DirectionInfoItemViewModel>();
			set.Bind(RouteName).To(vm => vm.RouteReference.Name); 
			set.Bind(StopName).To(vm => vm.DestinationName);

			// The two markers use opposite conditions on FirstArrival.OnStop.IsRealtime. True
			// hides txtScheduled and shows txtRealtime, and false does the reverse, so one marker
			// is visible for a given value.
			set.Bind(txtRealtime).For(x => x.Hidden).To(vm => vm.FirstArrival.OnStop.IsRealtime).WithConversion(ConverterHolder.InvertBooleanConverter).OneWay();
			set.Bind(txtScheduled).For(x => x.Hidden).To(vm => vm.FirstArrival.OnStop.IsRealtime).OneWay();
			set.Bind(this).For(t => t.ImageIconPath).To(vm => vm).WithConversion(ConverterHolder.DirectionToTransportIcon).OneWay();
			set.Apply();
		}

		public void SetCollectionViewSource(UICollectionViewSource source, int tag)
		{
			// Registration comes before attaching the source and reloading, so the arrival cells
			// can be dequeued under DirectionsArrivalsNearbyCell.Key.
			ArrivalsView.RegisterNibForCell(DirectionsArrivalsNearbyCell.Nib, DirectionsArrivalsNearbyCell.Key);
			ArrivalsView.Tag = tag;
			ArrivalsView.Source = source;
			ArrivalsView.ReloadData();
		}

		public string ImageIconPath
		{
			get => null;
			set
			{
				// A null path is ignored and keeps the previous icon.
				if (value == null)
					return;
				SetImageIcon(value);
			}
		}

		private void SetImageIcon(string imageName)
		{
			// A name not found in the bundle yields null. The miss is logged at trace level and
			// the icon is cleared rather than left showing the previous route's.
			var image = UIImage.FromBundle(imageName);

			if (image is null)
			{
				Mvx.IoCProvider.Resolve<ILogger<NextTransportCell>>().LogTrace("Can't find image '" + imageName + "'");
			}

			RouteIcon.Image = image;
		}

		void ReleaseDesignerOutlets()
		{
			if (ArrivalsView != null)
			{
				ArrivalsView.Dispose();
				ArrivalsView = null;
			}

			if (RouteIcon != null)
			{
				RouteIcon.Dispose();
				RouteIcon = null;
			}

			if (StopName != null)
			{
				StopName.Dispose();
				StopName = null;
			}

			if (RouteName != null)
			{
				RouteName.Dispose();
				RouteName = null;
			}

			if (txtRealtime != null)
			{
				txtRealtime.Dispose();
				txtRealtime = null;
			}

			if (txtScheduled != null)
			{
				txtScheduled.Dispose();
				txtScheduled = null;
			}
		}
	}
}
