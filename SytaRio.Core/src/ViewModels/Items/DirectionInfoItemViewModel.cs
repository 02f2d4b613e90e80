/*
 * Holds one direction of a route for display: its title, its vehicles and its arrivals at a stop.
 * Arrivals keeps the full list. UpdateArrivals filters that list against the current UTC time into
 * UpcomingArrivals, whose setter also raises a change notice for UpcomingTop3Arrivals so the
 * first-three view refreshes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SytaRio.Core.Entities;

namespace SytaRio.Core.ViewModels.Items
{
    public class DirectionInfoItemViewModel : BaseItemViewModel
    {
        #region Private fields

        private bool _isItemSelected;
        private string _id;
        private string _routeId;
        private string _title;
        private string _description;
        private List<Arrival> _arrivals;
        private List<Arrival> _upcomingArrivals;

        #endregion

        #region Constructors

        public DirectionInfoItemViewModel()
        {      
        }

        /// <summary>
        /// A direction of a full route with its variants; title and cardinal come from the first
        /// variant.
        /// </summary>
        public DirectionInfoItemViewModel(Direction direction)
        {
            // Null when DirectionVariants is null or empty, which leaves Title and Cardinal null.
            var variation = direction.DirectionVariants?.FirstOrDefault();
            Id = direction.DirectionId;
            Title = variation?.CardinalDirection;
            Cardinal = variation?.CardinalDirection;
            DirectionVariants = direction.DirectionVariants;
        }

        #endregion

        #region Public properties

        public string Id
        {
            get { return _id; }
            set
            {
                SetProperty(ref _id, value);
            }
        }

        public string RouteId
        {
            get { return _routeId; }
            set { SetProperty(ref _routeId, value); }
        }

        public bool IsItemSelected
        {
            get { return _isItemSelected; }
            set
            {
                SetProperty(ref _isItemSelected, value);
            }
        }

        public string Title
        {
            get { return _title; }
            set
            {
                SetProperty(ref _title, value);
                // ShortTitle is computed from _title on each read, so it must be re-announced
                // whenever Title changes.
                RaisePropertyChanged(()=>ShortTitle);
            }
        }

        public string Cardinal { get; set; }

        public string ShortTitle => Converters.DirectionTitleConverter.ShortenDirectionTitle(_title);

        public List<Arrival> Arrivals
        {
            get { return _arrivals; }
            set
            {
                SetProperty(ref _arrivals, value);
            }
        }

        public List<Arrival> UpcomingArrivals
        {
            get { return _upcomingArrivals; }
            set
            {
                SetProperty(ref _upcomingArrivals, value);
                RaisePropertyChanged(() => UpcomingTop3Arrivals);
            }
        }

        public RouteInfoItemViewModel RouteReference { get; set; }

        public List<DirectionVariant> DirectionVariants { get; set; }

        /// <summary>
        /// The vehicles last fetched for this direction.
        /// </summary>
        public VehiclesOnDirection Vehicles { get; set; }

        #endregion

        #region Public methods
        /// <summary>
        /// Read from the full Arrivals list, not the upcoming ones, so it still has a value after
        /// every arrival has passed.
        /// </summary>
        public string DestinationName => _arrivals != null && _arrivals.Count > 0 ? _arrivals[0].DestinationName : null;

        public Arrival FirstArrival
            => _upcomingArrivals != null && _upcomingArrivals.Count > 0 ? _upcomingArrivals[0] : null;

        public List<Arrival> UpcomingTop3Arrivals
        {
            get
            {
                // Returns a new list of the first three when there are more than three; otherwise
                // it returns the same list instance, or null.
                if (_upcomingArrivals != null && _upcomingArrivals.Count > 3)
                {
                    return _upcomingArrivals.Take(3).ToList();
                }
                return _upcomingArrivals;
            }
        }

        public void UpdateArrivals()
        {
            // With no arrivals, UpcomingArrivals is left as it was.
            if (_arrivals != null)
            {
                var nowUtc = DateTime.UtcNow;
                // Keeps only arrivals that have stop timing and whose real-time UTC is not yet
                // past. Going through the property setter raises the change notices. For example,
                // with one arrival two minutes ago and one in three minutes, only the later one is
                // kept.
                UpcomingArrivals = _arrivals.Where(a => a.OnStop != null 
                    && a.OnStop.RealTimeUtc >= nowUtc).ToList();
            }
        }
        #endregion
    }
}
