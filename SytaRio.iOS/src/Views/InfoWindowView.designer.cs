using Foundation;

namespace SytaRio.iOS.Views
{
    partial class InfoWindowView
    {
        [Outlet]
        UIKit.UILabel NavigateButton { get; set; }

        [Outlet]
        UIKit.UILabel SnippetLabel { get; set; }

        [Outlet]
        UIKit.UILabel TitleLabel { get; set; }

        void ReleaseDesignerOutlets()
        {
            if (TitleLabel != null)
            {
                TitleLabel.Dispose();
                TitleLabel = null;
            }

            if (SnippetLabel != null)
            {
                SnippetLabel.Dispose();
                SnippetLabel = null;
            }

            if (NavigateButton != null)
            {
                NavigateButton.Dispose();
                NavigateButton = null;
            }
        }
    }
}
