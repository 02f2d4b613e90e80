/*
 * Records a trip's visit to a stop: scheduled and real-time UTC times, delay, realtime and
 * canceled flags, and local-time views of both times, each computed once and cached.
 */
using System;

namespace SytaRio.Core.Entities
{
    public class OnStop
    {
        private DateTime? _localScheduledTime;
        private DateTime? _localRealtimeTime;

        public int? DelaySeconds { get; set; }
        public double DistanceFromStart { get; set; }
        public bool IsRealtime { get; set; }
        public bool IsCanceled { get; set; }
        /// <summary>
        /// True only for a realtime visit that is not canceled; a canceled visit is false here and
        /// in the next property.
        /// </summary>
        public bool IsRealtimeNotCanceled => this.IsRealtime && !this.IsCanceled;
        public bool IsNotRealtimeNotCanceled => !this.IsRealtime && !this.IsCanceled;
        public int Ordinal { get; set; }
        public DateTime RealTimeUtc { get; set; }
        public DateTime ScheduledTimeUtc { get; set; }
        public Stop Stop { get; set; }

        public DateTime LocalScheduledTime
        {
            get
            {
                // Converted on first read and cached, so a later change to ScheduledTimeUtc or to
                // the device time zone is not reflected.
                this._localScheduledTime ??= this.ScheduledTimeUtc.ToLocalTime();
                return this._localScheduledTime.Value;
            }
        }

        public DateTime LocalRealtimeTime
        {
            get
            {
                // Cached the same way from RealTimeUtc.
                this._localRealtimeTime ??= this.RealTimeUtc.ToLocalTime();
                return this._localRealtimeTime.Value;
            }
        }
    }
}
