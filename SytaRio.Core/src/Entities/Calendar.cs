/*
 * Records on which weekdays a service runs and turns that into display text, with a comparer that
 * orders calendars by their earliest running day. ToString returns a single localized label for
 * the pure Monday–Friday and pure Saturday–Sunday patterns, and otherwise lists each running day's
 * localized name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using SytaRio.Core.Localization;

namespace SytaRio.Core.Entities
{
    public class Calendar
    {

        public bool Monday { get; set; }
        public bool Tuesday { get; set; }
        public bool Wednesday { get; set; }
        public bool Thursday { get; set; }
        public bool Friday { get; set; }
        public bool Saturday { get; set; }
        public bool Sunday { get; set; }

        public override string ToString()
        {
            // All five weekdays with neither weekend day collapse to one label; any extra or
            // missing day falls through to the day list.
            if (this.Monday
                && this.Tuesday
                && this.Wednesday
                && this.Thursday
                && this.Friday
                && !this.Saturday
                && !this.Sunday)
                return $"{AppStrings.CalendarWeekday}";

            if (!this.Monday
                && !this.Tuesday
                && !this.Wednesday
                && !this.Thursday
                && !this.Friday
                && this.Saturday
                && this.Sunday)
                return $"{AppStrings.CalendarWeekend}";

            var dayNames = new List<string>();
            // Each public property is read through reflection, and properties not holding a bool
            // are skipped, so only the day flags contribute.
            foreach (var prop in this.GetType().GetProperties())
            {
                if (prop.GetValue(this) is not bool value)
                {
                    continue;
                }

                // Days that are not running are left out, so a calendar with no days set yields an
                // empty string.
                if (!value)
                {
                    continue;
                }

                // The resource key is Calendar plus the property name, such as CalendarMonday; a
                // missing resource falls back to the English property name.
                var localizedDayName = AppStrings.ResourceManager.GetString($"Calendar{prop.Name}") ?? prop.Name;
                dayNames.Add(localizedDayName);
            }
            return string.Join(", ", dayNames);
        }
    }

    public class CalendarComparer : IComparer<Calendar>
    {
        /// <summary>
        /// Days are compared from Monday on. The first day set on one calendar but not the other
        /// decides, and the calendar running that day sorts first: Mon–Fri against Tue–Sun returns
        /// -1 at Monday. Identical calendars return 0.
        /// </summary>
        public int Compare(Calendar x, Calendar y)
        {
            if (x.Monday && !y.Monday) return -1; else if (!x.Monday && y.Monday) return 1;
            if (x.Tuesday && !y.Tuesday) return -1; else if (!x.Tuesday && y.Tuesday) return 1;
            if (x.Wednesday && !y.Wednesday) return -1; else if (!x.Wednesday && y.Wednesday) return 1;
            if (x.Thursday && !y.Thursday) return -1; else if (!x.Thursday && y.Thursday) return 1;
            if (x.Friday && !y.Friday) return -1; else if (!x.Friday && y.Friday) return 1;
            if (x.Saturday && !y.Saturday) return -1; else if (!x.Saturday && y.Saturday) return 1;
            if (x.Sunday && !y.Sunday) return -1; else if (!x.Sunday && y.Sunday) return 1;
            return 0;
        }
    }
}
