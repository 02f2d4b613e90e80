/*
 * Declares what a time picker controller supplies: theme and accent colour, AM/PM availability,
 * 24-hour mode, range checks, rounding and vibration.
 */
using Android.Content;

namespace Com.Calrario.Materialdatetimepicker.Time
{
    public partial interface ITimePickerController
    {
        bool IsThemeDark { get; }

        int AccentColor { get; }

        void TryVibrate();

        bool IsAmDisabled { get; }

        bool IsPmDisabled { get; }

        bool Is24HourMode();

        bool IsOutOfRange(Timepoint point, int index);

        Timepoint RoundToNearest(Timepoint time, Timepoint.TYPE type);
    }
}
