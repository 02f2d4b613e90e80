using SytaRio.Core;
using SytaRio.Core.ViewModels.Items;

namespace SytaRio.Droid.Converters
{
    public partial class LegToIconConverter
    {
        /// <summary>
        /// The icon of a leg: walking and cycling have their own; metro is picked by line colour,
        /// light train and bus by agency, in the scheme the parameter names (default when none).
        /// </summary>
        public static int LegItemViewModelToIcon(LegItemViewModel leg, string schemeName = null)
        {
            switch (leg.Type)
            {
                case TransportType.Walk:
                    return Resource.Drawable.location_transit_walk;
                case TransportType.Bicycle:
                    return Resource.Drawable.location_transit_bicycle;
                case TransportType.Metro:
                case TransportType.LightTrain:
                    return BusToIconConverter.GetIconForTransport(leg.Type.ToString(), (leg as MetroLegItemViewModel)?.AgencyAbbreviation, leg.RouteName?.ToLower(), schemeName);
                default:
                    return BusToIconConverter.GetIconIdForAgency(schemeName, (leg as BusLegItemViewModel)?.AgencyAbbreviation);
            }
        }
    }
}
