using Foundation;
using UIKit;

namespace SytaRio.iOS
{
	partial class ArrivalCell
	{
		[Outlet]
		UIButton Button { get; set; }

		void ReleaseDesignerOutlets()
		{
			if (Button != null)
			{
				Button.Dispose();
				Button = null;
			}
		}
	}
}
