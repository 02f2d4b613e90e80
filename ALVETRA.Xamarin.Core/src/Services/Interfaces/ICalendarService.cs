/*
 * Contract for adding a calendar event; description and location are optional.
 */
using System;

namespace ALVETRA.Xamarin.Core.Services.Interfaces
{
    public interface ICalendarService
    {
        void AddEvent(DateTime start, string title, string description = null, string location = null);
    }
}
