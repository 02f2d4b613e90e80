/*
 * Builds the toggle label from the current state. True fills the format with Off and false with
 * On, so the text names the opposite state.
 */
namespace SytaRio.Core.Converters;

using System.Globalization;
using MvvmCross.Converters;
using SytaRio.Core.Localization;

public class TripPlanningModeAccessibleConverter : MvxValueConverter<bool, string>
{
    protected override string Convert(bool value, Type targetType, object parameter, CultureInfo culture)
    {
        var turn = value ? AppStrings.Off : AppStrings.On;

        return string.Format(AppStrings.TripPlannerViewTurnFormat, turn);
    }
}
