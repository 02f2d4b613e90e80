/*
 * Shows a direction row in a table. Once MvvmCross sets the data context, the bindings push the
 * item's Title into Direction and pass the whole item through a converter into the label.
 * Direction maps four diagonal compass names to bundled arrow images, and any other value clears
 * the image and logs a trace. Cells come from the shared nib, either through table registration
 * under Key or through Create.
 */
using Foundation;
using System;
using MvvmCross.Platforms.Ios.Binding.Views;
using UIKit;
using SytaRio.Core.ViewModels;
using SytaRio.Core.ViewModels.Items;
using CoreGraphics;
using MvvmCross.Binding.BindingContext;
using MvvmCross;
using Microsoft.Extensions.Logging;

namespace SytaRio.iOS
{
	[Register("DirectionsDialogCell")]
	public class DirectionsDialogCell : MvxTableViewCell
	{
		public static readonly UINib Nib = UINib.FromName("DirectionsDialogCell", NSBundle.MainBundle);
		public static readonly NSString Key = new NSString("DirectionsDialogCell");

		public const string StringKey = "DirectionsDialogCell";

		public HomeViewModel Context;
		protected ILogger Logger { get; } = Mvx.IoCProvider.Resolve<ILogger<DirectionsDialogCell>>();
		[Outlet]
		UIImageView Image { get; set; }

		[Outlet]
		UILabel Label { get; set; }

		public DirectionsDialogCell(IntPtr ptr) : base(ptr)
		{
			// DelayBind defers Initialize until the first data context arrives, so the bindings
			// are built once and only after the nib has connected the outlets.
			this.DelayBind(Initialize);
		}

		private void Initialize()
		{
			var set = this.CreateBindingSet<DirectionsDialogCell, DirectionInfoItemViewModel>();
			set.Bind(this).For(t => t.Direction).To(vm => vm.Title);
			set.Bind(Label).To(vm => vm).WithConversion(ConverterHolder.DirectionToTitle).OneWay();

			set.Apply();
		}

		public string Direction
		{
			get => null;
			set
			{
				// Write-only binding target: a null title is ignored, so the previous image stays
				// in place.
				if (value == null)
					return;
				SetImageByDirection(value);
			}
		}

		private void SetImageByDirection(string direction)
		{
			string imageName = null;
			// Upper-casing makes the match ignore case, e.g. "north-west" becomes "NORTH-WEST" and
			// picks direction_nw.png.
			direction = direction.ToUpper();
			switch (direction)
			{
				case "SOUTH-EAST":
					imageName = "direction_se.png";
					break;

				case "SOUTH-WEST":
					imageName = "direction_sw.png";
					break;

				case "NORTH-EAST":
					imageName = "direction_ne.png";
					break;

				case "NORTH-WEST":
					imageName = "direction_nw.png";
					break;
			}

			// Any other direction leaves imageName null and skips this lookup.
			var image = imageName is null ? null : UIImage.FromBundle(imageName);

			if (image is null)
			{
				Logger.LogTrace("Can't find image '" + imageName + "'");
			}

			Image.Image = image;
		}

		public static DirectionsDialogCell Create()
		{
			// Takes the nib's first top-level object; the cast throws if that object is not a
			// DirectionsDialogCell.
			return (DirectionsDialogCell)Nib.Instantiate(null, null)[0];
		}

		void ReleaseDesignerOutlets()
		{
			if (Label != null)
			{
				Label.Dispose();
				Label = null;
			}

			if (Image != null)
			{
				Image.Dispose();
				Image = null;
			}
		}
	}
}
