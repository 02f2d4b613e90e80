/*
 * Holds app-wide settings: the database file name, analytics keys, culture, timeouts, the API base
 * address with relative endpoint templates, job names, organization codes, and brand, environment
 * and sign-in switches. Members marked const are fixed at compile time, while static fields and
 * properties can be changed at run time. The brand, environment, API and sign-in web values each
 * read an environment variable once, when their class is first used, and fall back to a built-in
 * default when the variable is absent. Endpoint templates carry numbered composite-format slots
 * meant for string.Format.
 */
using System;
using System.Globalization;

namespace SytaRio.Core.Common
{
    // ReSharper disable once InconsistentNaming
    public static class Constants
    {
        /// <summary>
        /// BaseDataService passes this name to ISQLiteConnectionFactory.Create, so every data
        /// service opens the same database file.
        /// </summary>
        public const string DbFileName = "sytariodb";
        public const string InsightsAnalyticsKey = "INSIGHTS_API_KEY_PLACEHOLDER";
        public const string GoogleAnalyticsKey = "GOOGLE_ANALYTICS_ID_PLACEHOLDER";

        public const string AppName = "SytaRio";

        /// <summary>
        /// TimeSpanToTextConverter and TripExampleTitleConverter format with this culture whatever
        /// the device culture is. It is a plain static field, so reassigning it changes their
        /// output.
        /// </summary>
        public static CultureInfo DefaultCulture = new CultureInfo("en-US");

		public const double APICallDurationWarningLimit = 5; // seconds

		public const string SelreRexUrl = "http://www.selrerextech.com/";
		public const string SytaRioUrl = "http://sytario.com/";

		public const int DefaultMapZoom = 14;
		public const double StopDotsMapZoom = 12;

		/// <summary>
		/// 0.5 minutes equals 30 seconds.
		/// </summary>
		public const double ArrivalsAutoRefreshInMinutes = 0.5;

		public const int RecentStopsCount = 20;

	    /// <summary>
	    /// These timeouts are static fields rather than constants, so they can be changed at run
	    /// time. RefreshRouteTimeout is 800 milliseconds and the others are whole seconds.
	    /// </summary>
	    public static class Settings
	    {
// ReSharper disable once InconsistentNaming
			public static TimeSpan BusUpdateTimeout = TimeSpan.FromSeconds(10);
            public static TimeSpan RefreshRouteTimeout = TimeSpan.FromMilliseconds(800);
            public static TimeSpan StopScheduleRefreshTimeout = TimeSpan.FromSeconds(30);
			public static TimeSpan ApiRequestTimeout = TimeSpan.FromSeconds(10);
			public static TimeSpan BeaconHealthTrackingTimeout = TimeSpan.FromSeconds(30);
	    }

	    public static class API
	    {
			/// <summary>
			/// Default base address, used by Current when SYTARIO_API_URL is not set. It ends with
			/// a slash, and the endpoint paths below start without one.
			/// </summary>
			public const string URL = "https://api.sytario.com/";

			/// <summary>
			/// Active API endpoint: the SYTARIO_API_URL setting when the environment gives one.
			/// </summary>
			public static string Current { get; set; } = Environment.GetEnvironmentVariable("SYTARIO_API_URL") ?? URL;

			/// <summary>
			/// Endpoint paths are relative and carry numbered slots filled in argument order. For
			/// example, string.Format(Arrivals, lat, lon) puts lat into {0} and lon into {1}.
			/// </summary>
			public const string Arrivals = "Service.svc/Arrivals?lat={0}&lon={1}";
			public const string FullRouteInfo = "Service.svc/FullRouteInfo?routeId={0}";
			public const string CurrentVehiclesOnDirection = "Service.svc/CurrentVehiclesOnDirection?directionId={0}&includingScheduled={1}";

			public const string GetAddress = "TechDataService.svc/GetAddress?lat={0}&lon={1}";
			public const string FindAddress = "TechDataService.svc/FindAddress?region={0}&query={1}";

			public const string GetItinerary = "Service.svc/GetItinerary?itineraryId={0}";
			/// <summary>
			/// Takes eight values, {0} to {7}: the start and end coordinates, the start and end
			/// times, then the train and bus flags. Bicycles and trams are fixed to true in the
			/// query.
			/// </summary>
			public const string BuildTripStartingAt = "Service.svc/BuildTripStartingAt?lat1={0}&lon1={1}&lat2={2}&lon2={3}&startTime={4}&endTime={5}&useBicycles=true&useTrains={6}&useBuses={7}&useTrams=true";

			public const string GetAgencies = "Service.svc/Agencies?lat={0}&lon={1}";
			public const string GetAllRoutes = "Service.svc/AllRoutes?orgId={0}";

			/// <summary>
			/// Five slots: stop, route, cardinal direction, service date and the realtime-only
			/// flag.
			/// </summary>
			public const string GetStopSchedule = "Service.svc/StopSchedule?stopId={0}&routeId={1}&cardinalDirection={2}&serviceDate={3}&realtimeOnly={4}";
			public const string GetActiveRoutes = "Service.svc/ActiveRoutes?orgId={0}";
			public const string GetStopsInArea = "Service.svc/StopsInArea?lat={0}&lon={1}&radiusMiles={2}";

			public const string GetSearch = "Service.svc/SearchV2?lat={0}&lon={1}&query={2}";

			public const string GetRouteIncidents = "Service.svc/RouteIncidents?routeId={0}";

			/// <summary>
			/// These four paths take no arguments.
			/// </summary>
			public const string GetZipCars = "Service.svc/ZipCars";
			public const string GetHertz = "Service.svc/RentalCars";
			public const string GetCars2Go = "Service.svc/CarsToGo";
			public const string GetCapitalBikes = "Service.svc/BicycleStations";

			public const string GetAutocompleteAddress = "Service.svc/AutocompleteAddress?address={0}&lat={1}&lon={2}";

			public const string GetRoutes = "Service.svc/Routes?orgId={0}";
			public const string GetStopArrivals = "Service.svc/StopArrivals?stopId={0}";
			public const string GetScheduleRouteInfo = "Service.svc/ScheduleRouteInfo?routeId={0}";
			public const string GetAgenciesByBranding = "Service.svc/AgenciesByBranding";
			/// <summary>
			/// Four slots: app id, version, platform and OS version.
			/// </summary>
			public const string GetVersionInfo = "Service.svc/VersionInfo?appId={0}&version={1}&platform={2}&osVersion={3}";
			public const string RegisterOnNotificationHub = "Service.svc/RegisterOnNotificationHub";
			public const string SubmitBeaconHealthInfo = "Service.svc/SubmitBeaconHealthInfo?orgId={0}";
		}

	    public static class Analytics
	    {
			public const string EventNameAPI = "API";
		}

	    /// <summary>
	    /// Job identifiers and labels. Several *Key values equal a plain name, such as
	    /// UpdateRoutesKey and UpdateRoutes, so the two compare equal. Geocode and
	    /// AutoRefreshArrivals hold readable text instead of identifiers.
	    /// </summary>
	    public static class Jobs
	    {
            public const string UpdateRoutesKey = "UpdateRoutes";
            public const string ShowRouteKey = "ShowRoute";
			public const string UpdateBusInfoKey = "UpdateBusInfo";
			public const string FindTripKey = "FindTrip";
			public const string ShowDirectionKey = "ShowDirection";
			public const string GetItineraryKey = "GetItinerary";
			public const string ScheduleLoadAgencyKey = "ScheduleLoadAgency";
			public const string ScheduleLoadRoutesKey = "ScheduleLoadRoutes";
			public const string ScheduleLoadDirectionsKey = "ScheduleLoadDirections";
			public const string ScheduleLoadKey = "ScheduleLoad";
			public const string ScheduleRouteLoadKey = "ScheduleRouteLoad";
			public const string SearchKey = "Search";
			public const string RouteAlertsKey = "RouteAlerts";

			public const string UpdateRoutes = "UpdateRoutes";
			public const string ShowDirection = "ShowDirection";
			public const string ShowStop = "ShowStop";
			public const string UpdateBusInfo = "UpdateBusInfo";

			public const string Geocode = "Finding the address";

			public const string AutoRefreshArrivals = "Refreshing arrivals";
		}

        /// <summary>
        /// Line colours are stored as lower-case names.
        /// </summary>
        public static class MetroColors
        {
            public const string Red = "red";
            public const string Green = "green";
            public const string Blue = "blue";
            public const string Yellow = "yellow";
            public const string Silver = "silver";
            public const string Orange = "orange";
        }

        /// <summary>
        /// Organization ids are short codes, kept apart from the display names.
        /// </summary>
        public static class Organizations
        {
            public const string CirculatorId = "DcCi";
            public const string WmataId = "Wm338";

            public const string Circulator = "Circulator";
            public const string Wmata = "WMATA";

            public const string DcStreetCar = "DcSc";
            public const string DcStreetCarId = "DcSc";

        }

        /// <summary>
        /// Store links, a URL scheme and an Android package id for another app.
        /// </summary>
        public static class QTicketing
        {
            public const string iOSStoreUrl = @"https://itunes.apple.com/us/app/q-ticketing/id1077571672?ls=1&mt=8";
            public const string AndroidMarketUrl = "market://details?id=org.ridemetro.riderapp";
            public const string AndroidStoreUrl = "https://play.google.com/store/apps/details?id=org.ridemetro.riderapp";

            public const string AppSchemeUrl = "hmetromobile://";
            public const string ApplicationName = "Q-Ticketing";
            public const string AndroidPackageId = "org.ridemetro.riderapp";
        }

        /// <summary>
        /// Which brand this build is.
        /// </summary>
        public static class AppBrand
        {
            public const string Fenbedex = "Fenbedex";
            public const string Houston = "Houston";

            /// <summary>The SYTARIO_BRAND setting when the environment gives one (the Houston build: Houston).</summary>
            public static string Current = Environment.GetEnvironmentVariable("SYTARIO_BRAND") ?? Fenbedex;
            public static bool IsFenbedex => Current == Fenbedex;
            public static bool IsHouston => Current == Houston;

            /// <summary>
            /// Both names are forwarded to Branding on each read.
            /// </summary>
            public static string CompanyName => Branding.BrandCompanyName;
            public static string ApplicationName => Branding.ApplicationName;
            public static string OrganizationId = Organizations.CirculatorId;
            /// <summary>
            /// Built once, at type start-up, by appending "privacy-policy" to SytaRioUrl.
            /// </summary>
            public static string PrivacyPolicyUrl = SytaRioUrl + "privacy-policy";
        }

        /// <summary>
        /// Which server environment the app talks to.
        /// </summary>
        public static class Environments
        {
            public const string Production = "Production";
            public const string QA = "QA";

            /// <summary>The SYTARIO_ENVIRONMENT setting when the environment gives one (QA builds: QA).</summary>
            public static string Current = Environment.GetEnvironmentVariable("SYTARIO_ENVIRONMENT") ?? Production;
            /// <summary>
            /// Exact ordinal match, so any other value, including "qa", leaves IsQA false.
            /// </summary>
            public static bool IsQA => Current == QA;

            /// <summary>
            /// Fare features (sign-in, tickets, localized web pages) are on.
            /// </summary>
            public static bool IsFare = true;
        }

        /// <summary>
        /// Sign-in and the fare web pages; a setting may point WebUrl and TokenUrl elsewhere.
        /// </summary>
        public static class Init
        {
            /// <summary>
            /// Read once at type start-up. The paths below are appended without a separator, so a
            /// value given through SYTARIO_INIT_URL must end with "/"; the token address is this
            /// base followed by "connect/token".
            /// </summary>
            public static string WebUrl = Environment.GetEnvironmentVariable("SYTARIO_INIT_URL") ?? "https://fare.sytario.com/";
            /// <summary>
            /// Expression-bodied, so each read rebuilds the URL from the current WebUrl, and
            /// reassigning WebUrl moves every page below with it.
            /// </summary>
            public static string TokenUrl => WebUrl + "connect/token";
            public static string ClientId = "sytario.mobile";
            public static string ClientSecret = "INIT_CLIENT_SECRET_PLACEHOLDER";

            /// <summary>
            /// Follows API.Current, including any value assigned to it after start-up.
            /// </summary>
            public static string ApiUrl => API.Current;
            public static string ApiClientId = "API_CLIENT_ID_PLACEHOLDER";

            public static string FareUrl => WebUrl + "fare";
            public static string URpassUrl => WebUrl + "urpass";
            public static string RegisterAccountUrl => WebUrl + "account/register";
            public static string ForgotPasswordUrl => WebUrl + "account/forgot-password";
            public static string PaymentsUrl => WebUrl + "payments";
            public static string FeedbackUrl => WebUrl + "feedback";
            public static string AccountUrl => WebUrl + "account";
            public static string ChangePasswordUrl => WebUrl + "account/change-password";
            public static string SecurityQuestionsUrl => WebUrl + "account/security-questions";
            public static string DeleteAccountUrl => WebUrl + "account/delete";
        }

        public static class Localization
        {
            public static readonly CultureInfo EnglishCulture = new CultureInfo("en-US");
            /// <summary>
            /// English (en-US) first, then Spanish (es-US).
            /// </summary>
            public static readonly CultureInfo[] SupportedCultures = { EnglishCulture, new CultureInfo("es-US") };

            /// <summary>
            /// Query string parameter that carries the language to web pages.
            /// </summary>
            public const string WebViewParameter = "lang";
        }

        public static class Strings
        {
            public const string CurrentLocationText = "(current location)";
        }
    }
}
