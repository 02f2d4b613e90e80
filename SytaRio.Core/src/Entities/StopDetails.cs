/*
 * Extends a stop with the route and direction that serve it and a geographic point. Route number,
 * route color and direction texts are derived from RouteName and RouteDirection, most of them
 * cached on first read. Constructors copy a plain stop's fields and can also bind a route,
 * direction and cardinal.
 */
using Newtonsoft.Json;
using SytaRio.Core.Converters;
using SytaRio.Core.Helpers;

namespace SytaRio.Core.Entities
{
    public class StopDetails : Stop
    {
        private string _routeNumber;
        private string _routeColor;

        public GeoPoint Location { get; set; }

        public string RouteName { get; set; }

        public string RouteId { get; set; }

        public string RouteDirection { get; set; }

        public string RouteDirectionId { get; set; }

        public string Cardinal { get; set; }

        /// <summary>
        /// Number and color come from ApiHelpers on first read and stay cached even if RouteName
        /// changes later; a null result is recomputed on the next read.
        /// </summary>
        public string RouteNumber => this._routeNumber ??= ApiHelpers.RouteNameToNumber(this.RouteName);

        public string RouteColor => this._routeColor ??= ApiHelpers.RouteNameToColor(this.RouteName);

        private string _routeDirectionLocalized;
        [JsonIgnore]
        public string RouteDirectionLocalized => this._routeDirectionLocalized ??= LocalizationHelper.LocalizeDirection(this.RouteDirection);

        [JsonIgnore]
        public string ShortRouteDirection => DirectionTitleConverter.ShortenDirectionTitle(this.RouteDirectionLocalized);

        public StopDetails() { }
        /// <summary>
        /// Copies each Stop field one by one. The cached display name is not carried over, so it is
        /// rebuilt from StopName. Location is built from the copied coordinates.
        /// </summary>
        public StopDetails(Stop stop)
        {
            this.Lat = stop.Lat;
            this.Lon = stop.Lon;
            this.OrgAbbr = stop.OrgAbbr;
            this.OrgId = stop.OrgId;
            this.StopCode = stop.StopCode;
            this.StopId = stop.StopId;
            this.StopName = stop.StopName;
            this.Location = new GeoPoint(this.Lat, this.Lon);
            this.Beacon = stop.Beacon;
        }

        /// <summary>
        /// A stop as served by one route direction.
        /// </summary>
        public StopDetails(Stop stop, string routeId, string routeDirectionId, string cardinal)
            : this(stop)
        {
            // RouteName and RouteDirection stay unset here, so the derived route texts use
            // whatever values are assigned before their first read.
            this.RouteId = routeId;
            this.RouteDirectionId = routeDirectionId;
            this.Cardinal = cardinal;
        }
    }
}
