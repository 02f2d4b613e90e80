/*
 * Wraps a .NET string in a Java.Lang.Object for binding targets that need a Java object.
 */
using System;
using System.Globalization;

using Java.Lang;
using MvvmCross.Converters;

namespace SytaRio.Droid.Converters
{
    public class StringToJavaObjectConverter : MvxValueConverter<string>
    {
        protected override object Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            // The cast uses the conversion operator that the Java binding defines from string to
            // Java.Lang.Object.
            return (Java.Lang.Object)value;
        }
    }
}
