/*
 * Declares the asynchronous calls a client can make for arrivals, routes, stops, schedules, trip
 * building, address lookup, rental vehicles, version checks, push registration and beacon
 * readings. Each member returns a Task, so implementations can complete asynchronously and callers
 * await the result.
 */
namespace SytaRio.Core.Services
{
	using System;
	using System.Collections.Generic;
	using System.Threading.Tasks;

	using Core.Entities;
	using GglResponseModel = Core.ServiceLayer.Entities.GglResponseModel;

	public interface ISytaRioApiService
	{
		Task<List<RouteArrival>> Arrivals(double latitude, double longitude);

		Task<FullRouteInfo> FullRouteInfo(string routeId);

		/// <summary>
		/// Callers that omit shouldAskForScheduled get true; defaults declared here apply whenever
		/// the call goes through this interface, whatever an implementation declares.
		/// </summary>
		Task<VehiclesOnDirection> CurrentVehiclesOnDirection(string directionId, bool shouldAskForScheduled = true);

		Task<string> GetAddress(double latitude, double longitude);

		/// <summary>
		/// Region is "dc" when the caller omits it.
		/// </summary>
		Task<GglResponseModel> FindAddress(string query, string region = "dc");

		Task<JourneyModel> GetItinerary(string itineraryId);

		/// <summary>
		/// Either time bound may be null, and both transit modes are included unless a caller
		/// switches them off.
		/// </summary>
		Task<List<JourneyModel>> BuildTripStartingAt(double latitude1, double longitude1,
		                                             double latitude2, double longitude2,
		                                             DateTime? startTime,
		                                             DateTime? endTime, bool useMetro = true, bool useBuses = true);

		Task<List<Agency>> GetAgencies(double latitude, double longitude);

		Task<List<Route>> GetAllRoutes(string orgId);

		Task<List<Route>> GetActiveRoutes(string orgId);

		/// <summary>
		/// Realtime-only filtering is off unless asked for.
		/// </summary>
		Task<List<Arrival>> GetStopSchedule(string stopId, string routeId, string cardinalDirection, DateTime serviceDate, bool realtimeOnly = false);

		/// <summary>
		/// The radius defaults to one mile.
		/// </summary>
		Task<List<Stop>> GetStopsInArea(double latitude, double longitude, double radiusMiles = 1.0);

		Task<SearchResult> GetSearch(double latitude, double longitude, string query);

		Task<List<IncidentSimple>> GetRouteIncidents(string routeId);

		Task<List<RentalCarItem>> GetZipCars();

		Task<List<RentalCarItem>> GetHertzCars();

		Task<List<Car2GoItem>> GetCars2Go();

		Task<List<CapitalBikeItem>> GetCapitalBikes();

		Task<AutocompleteAddressResult> GetAutocompleteAddress(string query, double latitude, double longitude);

		Task<List<Route>> GetRoutes(string orgId);

		Task<List<Agency>> GetAgenciesByBranding();

		Task<StopArrivals> GetStopArrivals(string stopId);

		Task<ScheduleRouteInfo> GetScheduleRouteInfo(string routeId);

		Task<VersionInfo> GetVersionInfo(string appId, string version, VersionPlatform platform, string osVersion);

		Task<bool> RegisterOnNotificationHub(string installationId, string platform, string pushToken, List<string> tags);

		Task<bool> SubmitBeaconHealthInfo(string orgId, List<BeaconHealth> readings);
	}
}
