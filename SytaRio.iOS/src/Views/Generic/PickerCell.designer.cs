using Foundation;

namespace SytaRio.iOS.Views.Generic
{
    partial class PickerCell
    {
        [Outlet]
        UIKit.UIImageView CheckMarkImage { get; set; }

        [Outlet]
        UIKit.UILabel InfoField { get; set; }

        [Outlet]
        UIKit.UILabel LabelField { get; set; }

        void ReleaseDesignerOutlets()
        {
            if (CheckMarkImage != null)
            {
                CheckMarkImage.Dispose();
                CheckMarkImage = null;
            }

            if (LabelField != null)
            {
                LabelField.Dispose();
                LabelField = null;
            }

            if (InfoField != null)
            {
                InfoField.Dispose();
                InfoField = null;
            }
        }
    }
}
