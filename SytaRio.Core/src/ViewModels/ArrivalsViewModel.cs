/*
 * Loads the real-time arrivals for the stop and route saved in settings and groups them into one
 * row per clock hour for display.
 */
using System.Collections.Generic;
using SytaRio.Core.Entities;
using SytaRio.Core.Helpers;
using SytaRio.Core.Localization;

namespace SytaRio.Core.ViewModels
{
    public class ArrivalsViewModel : ScheduleBaseViewModel
    {
        #region Binding

        public string Title => AppStrings.ArrivalsViewTitle;

        private List<ScheduleRow> _arrivals;
        public List<ScheduleRow> Arrivals
        {
            get => _arrivals;
            set => SetProperty(ref _arrivals, value);
        }

        #endregion

        /// <summary>
        /// Base initialization runs first; LoadArrivals is then handed to LoadData rather than
        /// called directly.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();

            await LoadData(LoadArrivals);
        }

        private async Task LoadArrivals()
        {
            var meta = SettingsService.Settings.StopScheduleMeta;
            if (meta == null)
            {
                // Without saved stop metadata, the list is set to empty rather than left null, and
                // no request is made.
                Arrivals = [];
                return;
            }
            var arrivals = await ApiHelpers.ProcessApiRequest(() => _apiService.GetStopSchedule(meta.StopId, meta.RouteId, meta.Cardinal, DateTime.UtcNow));

            var onStopItems = arrivals
                .Select(a => a.OnStop);

            // Arrivals without an OnStop entry are dropped, and the rest are sorted by local
            // real-time time and grouped by its Hour. Example: 08:05 canceled and 08:40 live give
            // one row with Time 08:05, Current true (at least one is live) and Canceled false (not
            // all are canceled).
            Arrivals = onStopItems
                .Where(i => i != null)
                .OrderBy(i => i.LocalRealtimeTime)
                .GroupBy(i => i.LocalRealtimeTime.Hour)
                .Select(i =>
                {
                    var times = i
                        .Select(a => new ScheduleArrival
                        {
                            Time = a.LocalRealtimeTime,
                            Current = a.IsRealtimeNotCanceled,
                            Canceled = a.IsCanceled
                        })
                        .ToList();

                    return new ScheduleRow
                    {
                        Time = i.First().LocalRealtimeTime,
                        Times = times,
                        Current = times.Any(t => t.Current),
                        Canceled = times.All(t => t.Canceled)
                    };
                })
                .ToList();
        }
    }
}
