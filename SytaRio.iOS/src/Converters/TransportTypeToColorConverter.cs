/*
 * Picks the UIColor a trip leg is drawn in. The binding path turns a missing leg into a clear
 * colour and hands any other leg to GetLegColor, which is public and static, so code outside a
 * binding can call it too.
 */
using System;
using System.Globalization;
using MvvmCross.Converters;
using SytaRio.Core;
using SytaRio.Core.ViewModels.Items;
using SytaRio.iOS.Views;
using UIKit;

namespace SytaRio.iOS
{
    /// <summary>
    /// The colour of a trip leg, by its transport: a metro line in its own colour, the others in
    /// the theme's colour of their kind.
    /// </summary>
    public class TransportTypeToColorConverter : MvxValueConverter<LegItemViewModel, UIColor>
    {
        /// <summary>
        /// The null check must stay in front, because GetLegColor reads leg.Type at once and would
        /// throw on a null leg.
        /// </summary>
        protected override UIColor Convert(LegItemViewModel value, Type targetType, object parameter, CultureInfo culture)
            => value == null ? UIColor.Clear : GetLegColor(value);

        public static UIColor GetLegColor(LegItemViewModel leg)
        {
            switch (leg.Type)
            {
                case TransportType.Walk:
                    return Theme.WalkColor;
                case TransportType.Bicycle:
                    return Theme.BicycleColor;
                case TransportType.Car:
                    return Theme.CarColor;
                case TransportType.Metro:
                    // The route name is lowercased before matching, so "Red" or "RED" gives
                    // RedMetroColor; a null name or one not listed, such as "purple", falls back
                    // to Theme.MetroColor.
                    return leg.RouteName?.ToLower() switch
                    {
                        "red" => Theme.RedMetroColor,
                        "green" => Theme.GreenMetroColor,
                        "blue" => Theme.BlueMetroColor,
                        "yellow" => Theme.YellowMetroColor,
                        "orange" => Theme.OrangeMetroColor,
                        "silver" => Theme.SilverMetroColor,
                        _ => Theme.MetroColor,
                    };
                // Buses and every transport type not named above take the bus colour.
                default:
                    return Theme.BusColor;
            }
        }
    }
}
