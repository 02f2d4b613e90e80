/*
 * Carries one vehicle arrival at a stop as deserialized data, plus two display values: the
 * localized destination name, cached on first read, and a countdown text derived from the
 * real-time arrival at the stop.
 */
using System;
using SytaRio.Core.Localization;

namespace SytaRio.Core.Entities
{
    public class Arrival
    {
        public string Cardinal { get; set; }
        public string DestinationName { get; set; }
        public string DirectionId { get; set; }
        public string DirectionVariantId { get; set; }
        public int DistanceToUser_Miles { get; set; }
        public string Headsign { get; set; }
        public int Offset { get; set; }
        public OnStop OnStop { get; set; }

        /// <summary>
        /// The stop this arrival is at.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public Stop NextStop => this.OnStop?.Stop;
        public string OrgAbbr { get; set; }
        public string OrgId { get; set; }

        public string RouteId { get; set; }
        public string RouteName { get; set; }
        public string RouteType { get; set; }
        public DateTime ServiceDate { get; set; }
        public Object SubAgencyAbbr { get; set; }
        public string SubAgencyId { get; set; }
        public string TripId { get; set; }

        private string _destinationNameLocalized;
        /// <summary>
        /// Computed from DestinationName on first read and cached, so a later change to
        /// DestinationName is not reflected.
        /// </summary>
        public string DestinationNameLocalized => this._destinationNameLocalized ??= LocalizationHelper.LocalizeDirection(this.DestinationName);

        public string TimeDescription
        {
            get
            {
                if (this.OnStop == null)
                    return "N/A";

                TimeSpan span = this.OnStop.RealTimeUtc - DateTime.UtcNow;

                // Arrivals within 30 seconds before or after now read as now, so a vehicle that
                // has just passed still shows now.
                if (Math.Abs(span.TotalSeconds) <= 30)
                    return AppStrings.Now.ToLower();

                // Spans of an hour or more use the hours component with padded minutes: 1 h 5 min
                // gives "1:05m".
                if (span.Hours != 0)
                    return $"{span.Hours}:{span.Minutes:00}m";

                // Under an hour, total minutes are rounded: 4.6 minutes gives "5m", and an arrival
                // 3 minutes past gives "-3m".
                return $"{span.TotalMinutes:0}m";
            }
        } 
    }
}
