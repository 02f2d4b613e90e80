/*
 * Chooses the icon for a direction item from the route type of its first arrival. Vehicle types go
 * through the shared transport icon lookup with the gray scheme, bicycle and walk get fixed
 * drawables, and anything else gets the gray default bus icon.
 */
using SytaRio.Core;
using SytaRio.Core.ViewModels.Items;
using SytaRio.Droid.Helpers;

namespace SytaRio.Droid.Converters
{
    public class DirectionToTransportIconConverter : MvvmCross.Converters.MvxValueConverter<DirectionInfoItemViewModel, int>
    {
        protected override int Convert(DirectionInfoItemViewModel value, System.Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Returns 0, which is not a valid drawable resource id.
            if (value == null)
                return 0;

            var arrivalInfo = value.FirstArrival;

            switch (arrivalInfo.RouteType)
            {
                case RouteTypeEx.Bus:
                case RouteTypeEx.LightTrain:
                case RouteTypeEx.Metro:
                    // RouteName is lowercased because the metro tables are keyed by lowercase
                    // color, so "Red" matches "red". A null RouteName stays null and gives the
                    // fallback icon.
                    return BusToIconConverter.GetIconForTransport(
                        routeType: arrivalInfo.RouteType,
                        agencyAbbreviation: arrivalInfo.OrgAbbr,
                        color: arrivalInfo.RouteName?.ToLower(),
                        schemeName: ImageHelper.GrayColorScheme
                    );
                case RouteTypeEx.Bicycle:
                    return Resource.Drawable.location_transit_bicycle;
                case RouteTypeEx.Walk:
                    return Resource.Drawable.location_transit_walk;
            }

            // Route types not listed above end up here.
            return Resource.Drawable.bus_default_gray;
        }
    }
}
