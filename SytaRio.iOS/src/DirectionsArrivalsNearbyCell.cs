/*
 * Shows one Arrival in a collection cell as a time string converted from the whole entity. The
 * text colour depends on whether its OnStop data is realtime, and both bindings are one-way and
 * set once a data context exists.
 */
using System;
using Foundation;
using MvvmCross.Platforms.Ios.Binding.Views;
using SytaRio.Core.Entities;
using UIKit;
using MvvmCross.Binding.BindingContext;
using SytaRio.Core;

namespace SytaRio.iOS
{
	[Register("DirectionsArrivalsNearbyCell")]
	public partial class DirectionsArrivalsNearbyCell : MvxCollectionViewCell
	{
		public static readonly NSString Key = new NSString("DirectionsArrivalsNearbyCell");
		public static readonly UINib Nib = UINib.FromName("DirectionsArrivalsNearbyCell", NSBundle.MainBundle);

		public DirectionsArrivalsNearbyCell(IntPtr handle) : base(handle)
		{
			this.DelayBind(InitializeBindings);
		}

		private void InitializeBindings()
		{
			var set = this.CreateBindingSet<DirectionsArrivalsNearbyCell, Arrival>();
			// Binding to vm itself passes the entire Arrival to the converter.
			set.Bind(Label).To(vm => vm).WithConversion(ConverterHolder.ArrivalToTimeString).OneWay();
			set.Bind(Label).For(l => l.TextColor).To(vm => vm.OnStop.IsRealtime)
				.WithConversion(ConverterHolder.NearbyArrivalsColorConverter).OneWay();
			set.Apply();
		}
	}
}
