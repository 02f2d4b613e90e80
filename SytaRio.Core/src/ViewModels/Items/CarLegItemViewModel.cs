/*
 * Supplies the car transport type and screen-reader texts for a trip leg, filling them from the
 * inherited duration values.
 */
using SytaRio.Core.Localization;
using System;

namespace SytaRio.Core.ViewModels.Items
{
    public class CarLegItemViewModel : LegItemViewModel
    {
        public override string AccessibleText => string.Format(AppStrings.LegItemCarTypeAccessibilityFormat, Duration);
        public override TransportType Type => TransportType.Car;

        /// <summary>
        /// The short form formats DurationLabel, not the raw Duration used by AccessibleText.
        /// </summary>
        public override string AccessibleShortText => string.Format(AppStrings.LegItemCarTypeAccessibilityShortFormat, DurationLabel);
    }
}
