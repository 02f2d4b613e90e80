using Foundation;
using UIKit;

namespace SytaRio.iOS
{
	partial class AgenciesCollectionCell
	{
		[Outlet]
		UILabel NameLabel { get; set; }

		[Outlet]
		UIView RootView { get; set; }

		void ReleaseDesignerOutlets()
		{
			if (RootView != null)
			{
				RootView.Dispose();
				RootView = null;
			}

			if (NameLabel != null)
			{
				NameLabel.Dispose();
				NameLabel = null;
			}
		}
	}
}
