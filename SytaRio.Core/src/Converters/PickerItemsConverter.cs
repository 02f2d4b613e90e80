/*
 * Sums up a picker as its selected values joined by commas (A and C give "A, C"). When nothing is
 * selected it gives AllValue, an empty string.
 */
namespace SytaRio.Core.Converters;

using System.Globalization;
using MvvmCross.Converters;
using SytaRio.Core.ViewModels.Generic;

public class PickerItemsConverter : MvxValueConverter<List<PickerItem>>
{
    public const string AllValue = "";

    protected override object Convert(List<PickerItem> value, Type targetType, object parameter, CultureInfo culture)
    {
        if (!value.Any(i => i.Selected))
            return AllValue;

        return string.Join(", ", value.Where(i => i.Selected).Select(i => i.Value));
    }
}
