using Foundation;
using UIKit;

namespace SytaRio.iOS
{
	partial class AlertCell
	{
		[Outlet]
		UILabel AlertLabel { get; set; }

		void ReleaseDesignerOutlets()
		{
			if (AlertLabel != null)
			{
				AlertLabel.Dispose();
				AlertLabel = null;
			}
		}
	}
}
