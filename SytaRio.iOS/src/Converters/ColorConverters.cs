using System;
using System.Globalization;
using MvvmCross.Converters;
using SytaRio.Core.ViewModels.Items;
using SytaRio.iOS.Views;
using UIKit;

namespace SytaRio.iOS
{
    /// <summary>
    /// One colour for true, another for false: a selection, a real-time time, the current minute.
    /// </summary>
    public class BoolToColorConverter : MvxValueConverter<bool, UIColor>
    {
        private readonly UIColor _whenTrue;
        private readonly UIColor _whenFalse;

        public BoolToColorConverter(UIColor whenTrue, UIColor whenFalse)
        {
            _whenTrue = whenTrue;
            _whenFalse = whenFalse;
        }

        protected override UIColor Convert(bool value, Type targetType, object parameter, CultureInfo culture) => value ? _whenTrue : _whenFalse;
    }

    /// <summary>
    /// The background of a nearby route's button: red for the Circulator's routes, white for the
    /// others; darker once selected.
    /// </summary>
    public class RouteSelectedToBackgroundConverter : MvxValueConverter<RouteInfoItemViewModel, UIColor>
    {
        protected override UIColor Convert(RouteInfoItemViewModel value, Type targetType, object parameter, CultureInfo culture)
        {
            var isCirculator = value?.OrganizationId == SytaRio.Core.Common.Constants.Organizations.CirculatorId;
            if (value?.IsItemSelected == true)
                return isCirculator ? Theme.ArrivalCirculatorButtonSelected : Theme.ArrivalNormalButtonSelected;
            return isCirculator ? Theme.ArrivalCirculatorButtonRed : Theme.ArrivalNormalButtonWhite;
        }
    }
}
