/*
 * Represents one route in a list of nearby routes, built from a RouteArrival together with its
 * directions and their arrivals. The route constructor chains to the parameterless one so that
 * SelectRouteCommand exists. It then links each direction back to this item through
 * RouteReference. Running the command publishes a SelectRouteMessage on the MvvmCross messenger
 * for any subscribers.
 */
using System.Collections.Generic;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using MvvmCross.Commands;
using SytaRio.Core.Messenger;
using SytaRio.Core.Entities;

namespace SytaRio.Core.ViewModels.Items
{
    public class RouteInfoItemViewModel : BaseItemViewModel
    {
        #region Private fields

        private string _id;
        private string _name;
        private string _nameLong;
        private List<DirectionInfoItemViewModel> _directions;
        private bool _isItemSelected;
        private bool _hasAlerts;
        private bool _isExpanded;
        private List<Arrival> _arrivals;

        #endregion

        #region Constructors

        /// <summary>
        /// Every constructor passes through here, so the command is set once construction finishes.
        /// </summary>
        public RouteInfoItemViewModel()
        {
            SelectRouteCommand = new MvxCommand(OnSelectRouteCommandExecuted);
        }

        /// <summary>
        /// A nearby route with its arrivals by direction, as the arrivals service lists it.
        /// </summary>
        public RouteInfoItemViewModel(RouteArrival route) : this()
        {
            Route = route;
            Id = route.RouteId;
            Name = route.RouteName;
            NameLong = route.RouteNameLong;
            OrganizationId = route.OrgId;
            HasAlerts = route.HasAlerts;
            RouteColor = route.RouteColor;
            // Its directions with their arrivals, as ApiHelpers builds them, each referring to this route.
            Directions = Helpers.ApiHelpers.ConvertRouteArrival(route).Directions;
            // Directions must be non-null here. The back reference lets each direction read its
            // route's properties.
            Directions.ForEach(direction => direction.RouteReference = this);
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

        public string Name
        {
            get { return _name; }
            set
            {
                SetProperty(ref _name, value);
            }
        }

        public string NameLong
        {
            get { return _nameLong; }
            set
            {
                SetProperty(ref _nameLong, value);
            }
        }

        /// <summary>
        /// SetProperty only notices when a new list is assigned, not when items are added to the
        /// existing one.
        /// </summary>
        public List<DirectionInfoItemViewModel> Directions
        {
            get { return _directions; }
            set
            {
                SetProperty(ref _directions, value);
            }
        }

        public bool IsItemSelected
        {
            get { return _isItemSelected; }
            set
            {
                SetProperty(ref _isItemSelected, value);
                // Self returns this same object, so raising it makes bindings on the whole item
                // re-evaluate when the selection changes.
                RaisePropertyChanged(() => Self);
            }
        }

        public bool HasAlerts
        {
            get { return _hasAlerts; }
            set {SetProperty(ref _hasAlerts, value);}
        }

        public RouteInfoItemViewModel Self => this;

        public string OrganizationId { get; set; }

        /// <summary>
        /// Get-only: it is set only by the RouteArrival constructor and is null for items made with
        /// the parameterless one.
        /// </summary>
        public RouteArrival Route { get; }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set { SetProperty(ref _isExpanded, value); }
        }

        /// <summary>
        /// The route name without leading zeros, as the route entity gives its number.
        /// </summary>
        public string Number => Helpers.ApiHelpers.RouteNameToNumber(Name);

        public string RouteColor { get; set; }

        public List<Arrival> Arrivals
        {
            get { return _arrivals; }
            set { SetProperty(ref _arrivals, value); }
        }

        public bool Favorite { get; set; }

        public MvxCommand SelectRouteCommand { get; set; }

        public string RouteType { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Resolves the messenger from the IoC container on each run and passes this item for both
        /// constructor arguments, the first being the message sender.
        /// </summary>
        private void OnSelectRouteCommandExecuted()
        {
            Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new SelectRouteMessage(this, this));
        }
        #endregion
    }
}
