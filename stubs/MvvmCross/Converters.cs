// Stand-in for MvvmCross.Converters: value converters as the bindings call them.
using System.Globalization;

namespace MvvmCross.Converters
{
    public interface IMvxValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public static class MvxBindingConstant
    {
        public static readonly object UnsetValue = new();
        public static readonly object DoNothing = new();
    }

    public abstract class MvxValueConverter : IMvxValueConverter
    {
        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture) => MvxBindingConstant.UnsetValue;

        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => MvxBindingConstant.UnsetValue;
    }

    public abstract class MvxValueConverter<TFrom, TTo> : IMvxValueConverter
    {
        /// <summary>
        /// A value of the wrong type gives UnsetValue here, but an exception thrown by the typed
        /// Convert passes to the caller, unlike MvvmCross, which catches it and returns UnsetValue.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value is TFrom from || (value == null && default(TFrom) == null)
                ? Convert((TFrom)value, targetType, parameter, culture)
                : MvxBindingConstant.UnsetValue;

        protected virtual TTo Convert(TFrom value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => value is TTo to || (value == null && default(TTo) == null)
                ? ConvertBack((TTo)value, targetType, parameter, culture)
                : MvxBindingConstant.UnsetValue;

        protected virtual TFrom ConvertBack(TTo value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
    }

    public abstract class MvxValueConverter<TFrom> : MvxValueConverter<TFrom, object>
    {
    }
}
