/*
 * Shows the incidents for one route as a bindable list. Prepare supplies the route id as a string,
 * and Initialize fetches that route's incidents inside a "RouteAlerts" job, which IsBusy reports
 * on. It then refills the collection and sets NoData when the result is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.ViewModels;
using MvvmCross.Commands;
using ALVETRA.Xamarin.Core.Helpers;
using ALVETRA.Xamarin.Core.Services;
using SytaRio.Core.Services;
using SytaRio.Core.Entities;
using SytaRio.Core.Localization;

namespace SytaRio.Core.ViewModels
{
    /// <summary>
    /// Route alerts view model
    /// </summary>
    public class RouteAlertsViewModel : BaseViewModel
    {
        #region  Data members

        private readonly ISytaRioApiService _apiService;
        private string _currentRouteId;

        private bool _noData;

        private ObservableRangeCollection<IncidentSimple> _incidents;
			
		#endregion

        #region  Constructors

        public RouteAlertsViewModel(ISytaRioApiService apiService)
        {
            _apiService = apiService;

			_incidents = new ObservableRangeCollection<IncidentSimple>();
        }

        #endregion

        #region  Properties

        public string Title => AppStrings.MenuViewServiceAlerts;

		public bool NoData
		{
			get { return _noData; }
			set
            {
                SetProperty(ref _noData, value);
			}
		}

        public bool IsBusy
        {
            // IsBusy has no backing field and raises no change notice of its own; it reads the
            // JobsScope state under the same key used in Initialize.
            get { return JobsScope.IsJobActive("RouteAlerts"); }
        }


        public ObservableRangeCollection<IncidentSimple> Incidents
        {
            get { return _incidents; }
        }

        #endregion

        #region  Methods
			
        public void Init(string routeId)
        {
            _currentRouteId = routeId;
        }

        public override void Prepare(object parameter)
        {
            base.Prepare(parameter);
            // A parameter that is not a string leaves the route id null.
            Init(parameter as string);
        }

        /// <summary>
        /// Runs after Prepare has given the route; base.Initialize runs only after the load
        /// completes.
        /// </summary>
        public override async Task Initialize()
        {
            // The using block disposes the job handle when the load ends or throws.
            using (JobsScope.BeginJob("RouteAlerts"))
            {
                List<IncidentSimple> items = await _apiService.GetRouteIncidents(_currentRouteId);
                // A null result leaves the earlier incidents and NoData unchanged. An empty list
                // clears the collection and sets NoData to true.
                if (items != null)
                {
                    Incidents.Clear();
                    Incidents.AddRange(items);
                    NoData = !Incidents.Any();
                }
            }
            await base.Initialize();
        }
			

        #endregion

    }
}
