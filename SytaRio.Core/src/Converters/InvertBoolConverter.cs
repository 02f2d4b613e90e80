/*
 * MvvmCross value converter that hands a binding the negation of a bool, so true gives false.
 */
using System;
using System.Globalization;
using MvvmCross.Converters;

namespace SytaRio.Core.Converters
{
	public class InvertBoolConverter : MvxValueConverter<bool, bool>
	{
		protected override bool Convert(bool value, Type targetType, object parameter, CultureInfo culture)
		{
			return !value;
		}
	}
}
