/*
 * Represents one trip plan: its times, its total duration and the ordered legs that GetObject
 * builds from a JourneyModel. TransferCount and WalkDistance are derived from Legs on each read,
 * so their values change as legs are added.
 */
using System;
using System.Linq;
using MvvmCross.ViewModels;
using MvvmCross.Commands;
using SytaRio.Core.Entities;

namespace SytaRio.Core.ViewModels.Items
{
    public class JourneyItemViewModel : BaseItemViewModel
    {
        #region Private fields

        private string _itineraryId;
        private DateTime _departureTime;
        private DateTime _arrivalTime;
        private TimeSpan _duration;
        private ObservableRangeCollection<LegItemViewModel> _legs;
        #endregion

        public JourneyItemViewModel()
        {
        }

        #region Public properties

        public string ItineraryId
        {
            get { return _itineraryId; }
            // Stored without a change notice, unlike the other properties.
            set { _itineraryId = value; }
        }

        public DateTime DepartureTime
        {
            get { return _departureTime; }
            set { SetProperty(ref _departureTime, value); }
        }

        public DateTime ArrivalTime
        {
            get { return _arrivalTime; }
            set { SetProperty(ref _arrivalTime, value); }
        }

        public TimeSpan Duration
        {
            get { return _duration; }
            set { SetProperty(ref _duration, value); }
        }

        public ObservableRangeCollection<LegItemViewModel> Legs
        {
            // Created on first read, so Legs is never null.
            get { return _legs ?? (_legs = new ObservableRangeCollection<LegItemViewModel>()); }
        }

        /// <summary>
        /// Changes between vehicles: one fewer than the legs that are not walked.
        /// </summary>
        public int TransferCount => Math.Max(0, Legs.Count(l => l.Type != TransportType.Walk) - 1);

        /// <summary>
        /// Sums Distance over the walk legs; 0 when there are none.
        /// </summary>
        public double WalkDistance => Legs.Where(l => l.Type == TransportType.Walk).Sum(l => l.Distance);

        #endregion

        #region Methods

        public static JourneyItemViewModel GetObject(JourneyModel model)
        {
            // Duration is the span from start to end; for example, 09:00 to 09:45 UTC gives 45
            // minutes.
            var result = new JourneyItemViewModel
            {
                DepartureTime = model.StartTimeUTC,
                ArrivalTime = model.EndTimeUTC,
                Duration = TimeSpan.FromMilliseconds((model.EndTimeUTC - model.StartTimeUTC).TotalMilliseconds),
                ItineraryId = model.ItineraryId
            };
            // model.Legs must not be null. Legs whose transport type LegItemViewModel.GetObject
            // does not recognise come back null and are left out, so Legs can be shorter than
            // model.Legs.
            foreach (var leg in model.Legs)
            {
                var v = LegItemViewModel.GetObject(leg);
                if (v != null)
                {
                    result.Legs.Add(v);
                }
            }
            return result;
        }

        #endregion
    }
}
