using UIKit;
using SytaRio.Core;
using static SytaRio.Core.Common.Constants;

namespace SytaRio.iOS
{
    /// <summary>
    /// The bundle images of the transport icons; they carry the names of the Android app's pictures
    /// of the same things.
    /// </summary>
    public static class IconsHelper
    {
        /// <summary>
        /// The map markers of a stop of the route type: [0] as shown, [1] when selected. "Bus" and
        /// any unknown type share the default pair.
        /// </summary>
        public static UIImage[] GetStationIcons(string routeType)
        {
            var name = routeType switch
            {
                RouteTypeEx.LightTrain => "ic_map_light_train",
                RouteTypeEx.Metro => "ic_map_metro",
                _ => "map_marker",
            };
            return new[] { UIImage.FromBundle(name), UIImage.FromBundle(name + "_selected") };
        }

        /// <summary>
        /// The icon of a route of the type: a metro line by its colour, a light train or bus by its
        /// agency, walking and cycling by their own.
        /// </summary>
        public static string GetTransportIconName(string routeType, string agencyAbbreviation, string color)
        {
            switch (routeType)
            {
                case RouteTypeEx.Metro:
                    return "marker_metro_train_" + (color is "blue" or "red" or "yellow" or "orange" or "green" or "silver" ? color : "blue");
                case RouteTypeEx.LightTrain:
                    return agencyAbbreviation == "DcSc" ? "scs_marker" : "light_train_marker";
                case RouteTypeEx.Bicycle:
                    return "location_transit_bicycle";
                case RouteTypeEx.Walk:
                    return "location_transit_walk";
                default:
                    return GetBusIconName(agencyAbbreviation);
            }
        }

        /// <summary>
        /// The bus icon of the agency, by its abbreviation, or by its organisation id when byId.
        /// </summary>
        public static string GetBusIconName(string agency, bool byId = false) => agency switch
        {
            Organizations.Wmata when !byId => "bus_wmata",
            Organizations.WmataId when byId => "bus_wmata",
            Organizations.Circulator when !byId => "bus_circulator",
            Organizations.CirculatorId when byId => "bus_circulator",
            _ => "bus_default",
        };
    }
}
