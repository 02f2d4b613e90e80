using System;

namespace SytaRio.Core.ServiceLayer.Entities
{
    /// <summary>
    /// One stop visit within a trip, with scheduled and realtime times held in UTC.
    /// </summary>
    public class OnStop
    {
        public OnStop()
        {
        }

        /// <summary>
        /// How many seconds behind schedule the stop is
        /// </summary>
        public int? DelaySeconds { get; set; }
        public double DistanceFromStart { get; set; }
        public bool IsRealtime { get; set; }
        public int Ordinal { get; set; }
        public DateTime RealTimeUtc { get; set; }
        public DateTime ScheduledTimeUtc { get; set; }
        public Stop Stop { get; set; }

        private DateTime? _localScheduledTime;
        /// <summary>
        /// Converts the utc time to the local time
        /// Caches the converting for future accesses
        /// </summary>
        public DateTime LocalScheduledTime
        {
            // The converted value is cached on first read, so later changes to ScheduledTimeUtc or
            // the machine time zone are not reflected.
            get
            {
                if (_localScheduledTime == null)
                {
                    // ToLocalTime treats a Kind of Unspecified as UTC, while a Kind of Local is
                    // returned unchanged.
                    _localScheduledTime = ScheduledTimeUtc.ToLocalTime();
                }
                return (DateTime)_localScheduledTime;
            }
        }

        private DateTime? _localRealtimeTime;
        /// <summary>
        /// Converts the utc time to the local time
        /// Caches the converting for future accesses
        /// </summary>
        public DateTime LocalRealtimeTime
        {
            // Cached like LocalScheduledTime, so set RealTimeUtc before the first read.
            get
            {
                if (_localRealtimeTime == null)
                {
                    _localRealtimeTime = RealTimeUtc.ToLocalTime();
                }
                return (DateTime)_localRealtimeTime;
            }
        }
    }
}
