using System;
using System.Collections.Generic;

namespace SytaRio.Core
{
    /// <summary>
    /// One hour of a stop schedule: the first time of the hour and every arrival in it.
    /// </summary>
    public class ScheduleRow
    {
        public DateTime Time { get; set; }
        public List<ScheduleArrival> Times { get; set; }

        /// <summary>
        /// Some arrival in the row is realtime.
        /// </summary>
        public bool Current { get; set; }

        /// <summary>
        /// Every arrival in the row is canceled.
        /// </summary>
        public bool Canceled { get; set; }
    }

    /// <summary>
    /// One arrival in a stop schedule row.
    /// </summary>
    public class ScheduleArrival
    {
        public DateTime Time { get; set; }
        public bool Current { get; set; }
        public bool Canceled { get; set; }
    }
}
