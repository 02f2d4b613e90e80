using Foundation;
using UIKit;

namespace SytaRio.iOS
{
	partial class DirectionsArrivalsNearbyCell
	{
		[Outlet]
		UILabel Label { get; set; }

		void ReleaseDesignerOutlets()
		{
			if (Label != null)
			{
				Label.Dispose();
				Label = null;
			}
		}
	}
}
