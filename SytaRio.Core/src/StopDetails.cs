/*
 * Extends Stop with a map location and the route and direction a stop is shown for. The copying
 * constructor takes over the Stop fields it names and builds Location from the copied coordinates,
 * while the route fields stay null until set. ShortRouteDirection is derived and left out of JSON.
 */
using Newtonsoft.Json;
using SytaRio.Core.Converters;
using SytaRio.Core.ServiceLayer.Entities;

namespace SytaRio.Core
{
    public class StopDetails : Stop
    {
        public StopDetails()
            : base()
        {

        }

        public StopDetails(Stop stop)
            : this()
        {
            Lat = stop.Lat;
            Lon = stop.Lon;
            OrgAbbr = stop.OrgAbbr;
            OrgId = stop.OrgId;
            StopCode = stop.StopCode;
            StopId = stop.StopId;
            StopName = stop.StopName;

            Location = new GeoPoint(Lat, Lon);
        }

        public GeoPoint Location { get; set; }
        public string RouteName { get; set; }
        public string RouteId { get; set; }
        public string RouteDirection { get; set; }

        public string RouteDirectionId { get; set; }

        [JsonIgnore]
        public string ShortRouteDirection
        {
            get { return DirectionTitleConverter.ShortenDirectionTitle(RouteDirection); }
        }
    }
}
