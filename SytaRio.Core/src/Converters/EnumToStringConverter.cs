/*
 * Binds an enum value to the display text returned by the GetStringValue extension.
 */
namespace SytaRio.Core.Converters;

using System.Globalization;
using MvvmCross.Converters;

public class EnumToStringConverter : MvxValueConverter<Enum, string>
{
    protected override string Convert(Enum value, Type targetType, object parameter, CultureInfo culture) => value.GetStringValue();
}
