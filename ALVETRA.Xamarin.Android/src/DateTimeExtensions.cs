using System;

namespace ALVETRA.Xamarin.Android
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Milliseconds since 1970-01-01 UTC, the unit of the calendar's event times; a local or
        /// unspecified time is taken as local.
        /// </summary>
        public static long ToUnixTime(this DateTime dateTime)
        {
            return new DateTimeOffset(dateTime).ToUnixTimeMilliseconds();
        }
    }
}
