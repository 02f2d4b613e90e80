using Foundation;

namespace SytaRio.iOS.Views
{
    partial class TripTimeView
    {
        [Outlet]
        UIKit.UIDatePicker TimePicker { get; set; }

        [Outlet]
        UIKit.UISegmentedControl TimeTypeSwitch { get; set; }

        void ReleaseDesignerOutlets()
        {
            if (TimePicker != null)
            {
                TimePicker.Dispose();
                TimePicker = null;
            }

            if (TimeTypeSwitch != null)
            {
                TimeTypeSwitch.Dispose();
                TimeTypeSwitch = null;
            }
        }
    }
}
