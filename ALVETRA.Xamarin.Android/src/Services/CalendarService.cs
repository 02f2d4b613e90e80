/*
 * Hands a new event to the device's calendar app through an edit intent, rather than writing to
 * the calendar provider directly. The intent is prefilled with the title, the times and any
 * optional details.
 */
using Android.Content;
using ALVETRA.Xamarin.Core.Helpers;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using System;

namespace ALVETRA.Xamarin.Android.Services
{
    public class CalendarService : ICalendarService
    {
        public void AddEvent(DateTime start, string title, string description = null, string location = null)
        {
            var calendarIntent = new Intent(Intent.ActionEdit);
            calendarIntent.SetType("vnd.android.cursor.item/event");
            calendarIntent.PutExtra("allDay", false);
            calendarIntent.PutExtra("dtstart", start.ToUnixTime());
            // The end time is always 30 minutes after the start, so a 10:00 start ends at 10:30.
            calendarIntent.PutExtra("dtend", start.AddMinutes(30).ToUnixTime());
            calendarIntent.PutExtra("title", title);

            // A location or description that is null or only whitespace is left out of the intent
            // instead of being sent as an empty extra.
            if (!string.IsNullOrWhiteSpace(location))
            {
                calendarIntent.PutExtra("eventLocation", location);
            }

            if (!string.IsNullOrWhiteSpace(description))
            {
                calendarIntent.PutExtra("description", description);
            }

            // The calendar app's edit screen decides whether the event is actually saved.
            ActivityContext.Current.StartActivity(calendarIntent);
        }
    }
}
