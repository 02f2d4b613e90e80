/*
 * Wraps each transit API endpoint in one method. Each method passes a path format from
 * Constants.API and its arguments to Path, which turns every argument into URL text and puts
 * API.Current in front. Get then sends the GET through the inherited GetJsonAsync and reads the
 * answer as the method's return type. The two posting methods build their paths the same way and
 * send their body through PostJsonAsync<bool>. The class keeps no state of its own, so its methods
 * can be called in any order.
 */
namespace SytaRio.Core.Services
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Threading.Tasks;
	using ALVETRA.Xamarin.Core;
	using ALVETRA.Xamarin.Core.Services.Interfaces;
	using Core.Entities;
	using API = Common.Constants.API;
	using GglResponseModel = Core.ServiceLayer.Entities.GglResponseModel;

	/// <summary>
	/// Transit API client: fills the paths of Constants.API and reads the answers as the Entities
	/// types through HttpService, which throws HttpServiceException on an error status.
	/// </summary>
	public class SytaRioApiService : HttpService, ISytaRioApiService
	{
		/// <summary>
		/// Both dependencies go straight to HttpService; nothing is stored here.
		/// </summary>
		public SytaRioApiService(IHttpClientHandlerFactory httpClientHandlerProvider, IAnalyticsService analyticsService)
			: base(httpClientHandlerProvider, analyticsService)
		{
		}

		/// <summary>
		/// The placeholders in format are filled by position ({0} is the first argument), so
		/// callers must pass arguments in the order the Constants.API format expects.
		/// </summary>
		private static string Path(string format, params object[] args)
		{
			// The cases are tried top to bottom, so a string is escaped before the IFormattable
			// case can catch it. A null, including an empty DateTime?, becomes an empty value. A
			// bool becomes lowercase "true" or "false". A DateTime uses the round-trip "o" format
			// with its colons escaped. Other numbers use the invariant culture and are not
			// escaped, so 38.9 stays "38.9" even on a device whose locale writes "38,9".
			var values = Array.ConvertAll(args, a => a switch
			{
				null => string.Empty,
				string s => Uri.EscapeDataString(s),
				bool b => b ? "true" : "false",
				DateTime d => Uri.EscapeDataString(d.ToString("o", CultureInfo.InvariantCulture)),
				IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
				_ => Uri.EscapeDataString(a.ToString())
			});
			// Example: Path("{0}/{1}", 38.9, "a b") gives API.Current followed by "38.9/a%20b".
			return API.Current + string.Format(CultureInfo.InvariantCulture, format, values);
		}

		/// <summary>
		/// Every read-only endpoint below goes through this single helper.
		/// </summary>
		private Task<T> Get<T>(string format, params object[] args) => GetJsonAsync<T>(Path(format, args));

		public Task<List<RouteArrival>> Arrivals(double latitude, double longitude) => Get<List<RouteArrival>>(API.Arrivals, latitude, longitude);

		public Task<FullRouteInfo> FullRouteInfo(string routeId) => Get<FullRouteInfo>(API.FullRouteInfo, routeId);

		public Task<VehiclesOnDirection> CurrentVehiclesOnDirection(string directionId, bool shouldAskForScheduled = true)
			=> Get<VehiclesOnDirection>(API.CurrentVehiclesOnDirection, directionId, shouldAskForScheduled);

		public Task<string> GetAddress(double latitude, double longitude) => Get<string>(API.GetAddress, latitude, longitude);

		/// <summary>
		/// The region is passed before the query, so in this format {0} is the region and {1} is
		/// the query.
		/// </summary>
		public Task<GglResponseModel> FindAddress(string query, string region = "dc") => Get<GglResponseModel>(API.FindAddress, region, query);

		public Task<JourneyModel> GetItinerary(string itineraryId) => Get<JourneyModel>(API.GetItinerary, itineraryId);

		/// <summary>
		/// A null startTime or endTime goes into the path as an empty value, and the two flags go
		/// in as "true" or "false".
		/// </summary>
		public Task<List<JourneyModel>> BuildTripStartingAt(double latitude1, double longitude1, double latitude2, double longitude2,
			DateTime? startTime, DateTime? endTime, bool useMetro = true, bool useBuses = true)
			=> Get<List<JourneyModel>>(API.BuildTripStartingAt, latitude1, longitude1, latitude2, longitude2, startTime, endTime, useMetro, useBuses);

		public Task<List<Agency>> GetAgencies(double latitude, double longitude) => Get<List<Agency>>(API.GetAgencies, latitude, longitude);

		public Task<List<Route>> GetAllRoutes(string orgId) => Get<List<Route>>(API.GetAllRoutes, orgId);

		public Task<List<Route>> GetActiveRoutes(string orgId) => Get<List<Route>>(API.GetActiveRoutes, orgId);

		public Task<List<Arrival>> GetStopSchedule(string stopId, string routeId, string cardinalDirection, DateTime serviceDate, bool realtimeOnly = false)
			=> Get<List<Arrival>>(API.GetStopSchedule, stopId, routeId, cardinalDirection, serviceDate, realtimeOnly);

		public Task<List<Stop>> GetStopsInArea(double latitude, double longitude, double radiusMiles = 1.0)
			=> Get<List<Stop>>(API.GetStopsInArea, latitude, longitude, radiusMiles);

		public Task<SearchResult> GetSearch(double latitude, double longitude, string query) => Get<SearchResult>(API.GetSearch, latitude, longitude, query);

		public Task<List<IncidentSimple>> GetRouteIncidents(string routeId) => Get<List<IncidentSimple>>(API.GetRouteIncidents, routeId);

		public Task<List<RentalCarItem>> GetZipCars() => Get<List<RentalCarItem>>(API.GetZipCars);

		public Task<List<RentalCarItem>> GetHertzCars() => Get<List<RentalCarItem>>(API.GetHertz);

		public Task<List<Car2GoItem>> GetCars2Go() => Get<List<Car2GoItem>>(API.GetCars2Go);

		public Task<List<CapitalBikeItem>> GetCapitalBikes() => Get<List<CapitalBikeItem>>(API.GetCapitalBikes);

		public Task<AutocompleteAddressResult> GetAutocompleteAddress(string query, double latitude, double longitude)
			=> Get<AutocompleteAddressResult>(API.GetAutocompleteAddress, query, latitude, longitude);

		public Task<List<Route>> GetRoutes(string orgId) => Get<List<Route>>(API.GetRoutes, orgId);

		public Task<List<Agency>> GetAgenciesByBranding() => Get<List<Agency>>(API.GetAgenciesByBranding);

		public Task<StopArrivals> GetStopArrivals(string stopId) => Get<StopArrivals>(API.GetStopArrivals, stopId);

		public Task<ScheduleRouteInfo> GetScheduleRouteInfo(string routeId) => Get<ScheduleRouteInfo>(API.GetScheduleRouteInfo, routeId);

		/// <summary>
		/// The platform is sent as its enum member name, then escaped like any other string.
		/// </summary>
		public Task<VersionInfo> GetVersionInfo(string appId, string version, VersionPlatform platform, string osVersion)
			=> Get<VersionInfo>(API.GetVersionInfo, appId, version, platform.ToString(), osVersion);

		/// <summary>
		/// The path has no placeholders; the installation details travel as a JSON body with these
		/// property names.
		/// </summary>
		public Task<bool> RegisterOnNotificationHub(string installationId, string platform, string pushToken, List<string> tags)
			=> PostJsonAsync<bool>(Path(API.RegisterOnNotificationHub), new { InstallationId = installationId, Platform = platform, PushToken = pushToken, Tags = tags });

		/// <summary>
		/// Only orgId is put in the path; the readings list is the request body.
		/// </summary>
		public Task<bool> SubmitBeaconHealthInfo(string orgId, List<BeaconHealth> readings)
			=> PostJsonAsync<bool>(Path(API.SubmitBeaconHealthInfo, orgId), readings);
	}
}
