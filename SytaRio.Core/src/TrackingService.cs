/*
 * Keeps three kinds of stop tracking: a multi-stop itinerary, a single bus stop, and up to three
 * recent stops that have beacons. It turns location fixes and beacon sightings into stop
 * notifications and distance-based pulse vibration. Start and cancel calls replace a mode's
 * settings object, persist all three modes through SaveState under one settings key and call
 * abstract platform hooks that start or stop the native services. Platform code reports back
 * through the Validate methods and ShowRecentBusStopNotification, which check the tracked stop,
 * fetch upcoming arrivals and show a dialog when the app is active or a system notification
 * otherwise. Vibration tiers live in each settings object's VibrationMode, guarded by one lock
 * while RunPulseVibrate repeats.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.Networking;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using static SytaRio.Core.Common.Constants;
using SytaRio.Core.Entities;
using SytaRio.Core.Helpers;
using SytaRio.Core.Localization;
using SytaRio.Core.Services;
using SytaRio.Core.ViewModels;

namespace SytaRio.Core;

/// <summary>
/// Abstract base class. Subclasses supply the platform parts: vibration, the native tracking
/// services, system notifications, notification setup and the permission flags.
/// </summary>
public abstract class TrackingService : ITrackingService
{
	/// <summary>
	/// SaveState writes, and Initialize reads, the NotificationsState for all three modes under
	/// this key. Changing it means earlier saved state is no longer read back.
	/// </summary>
	private const string NotificationsStateKey = "notificationss_state.v1.0.json";
	/// <summary>
	/// Radius in meters that IsStopInRange uses when isWalking is true. Callers pass true for an
	/// itinerary start stop and for every single bus stop.
	/// </summary>
	private const double DistanceToStopForWalking = 5d;
	/// <summary>
	/// Radius in meters for itinerary stops that are not the start stop, where isWalking is false.
	/// </summary>
	private const double DistanceToStopForPublicTransit = 25d;

	/// <summary>
	/// Beacon scanning settings, exposed read-only through BeaconsSettings. This class never
	/// reassigns the field.
	/// </summary>
	private BeaconsSettings _beaconsSettings = new()
	{
		IBeaconUUID = "f33d12a0-67cd-4cca-9ad8-3ce5f389b492"
	};

	public BeaconsSettings BeaconsSettings => _beaconsSettings;

	/// <summary>
	/// These are resolved from the MvvmCross container as field initializers, before the
	/// constructor body runs. The services must therefore be registered before any subclass is
	/// constructed.
	/// </summary>
	private readonly IDialogService _dialogService = Mvx.IoCProvider.Resolve<IDialogService>();
	private readonly ISettingsService<AppSettings> _settingsService = Mvx.IoCProvider.Resolve<ISettingsService<AppSettings>>();
	private readonly ISytaRioApiService _apiService = Mvx.IoCProvider.Resolve<ISytaRioApiService>();

	/// <summary>
	/// Serializes reads and writes of VibrationMode. ValidatePulseVibration,
	/// UpdateCurrentItineraryStop and the repeating RunPulseVibrate loop all touch it from separate
	/// async continuations.
	/// </summary>
	private readonly object _lock = new();
	/// <summary>
	/// One slot, so connectivity events are handled one at a time. Without it, two quick offline
	/// events could both see _isConnectionMessageShown as false and show two dialogs.
	/// </summary>
	private readonly SemaphoreSlim _connectionSemaphore = new(1, 1);

	/// <summary>
	/// Set by Initialize after saved state is loaded. Until then SaveState does nothing, so
	/// defaults cannot overwrite the saved state before it is read.
	/// </summary>
	private bool _initialized = false;
	/// <summary>
	/// Makes the connection-lost dialog appear once per offline period. It is reset when internet
	/// access returns.
	/// </summary>
	private bool _isConnectionMessageShown = false;
	/// <summary>
	/// Created on first use by the BeaconHealth property.
	/// </summary>
	private BeaconHealthCommonService _beaconHealth;
	public abstract bool IsPlatformForRecentStopTrackingSupported { get; }
	public abstract bool IsBackgroundLocationGranted { get; }
	/// <summary>
	/// A platform whose beacon scanning needs a grant of its own says whether it has it.
	/// </summary>
	public virtual bool IsBluetoothScanGranted => true;
	/// <summary>
	/// Defaults to the background-location grant; a platform may override it.
	/// </summary>
	public virtual bool IsMonitoringGranted => IsBackgroundLocationGranted;
	/// <summary>
	/// Beacons are scanned for their health in the Houston build only, as the Android service does.
	/// </summary>
	public bool IsBeaconHealthScanAllowed => AppBrand.IsHouston && IsBluetoothScanGranted;
	/// <summary>
	/// Set by SetAppActive. It decides whether a notification becomes a dialog or a system
	/// notification, and it suppresses recent-stop notifications while true.
	/// </summary>
	public bool IsAppActive { get; private set; }
	/// <summary>
	/// When false, the constructor skips Initialize and Initialize returns early. All three modes
	/// then keep their empty defaults and nothing is ever persisted.
	/// </summary>
	public bool IsTrackingModeAvailable => AppBrand.IsFenbedex;
	/// <summary>
	/// Each mode's state is replaced wholesale on start and cancel. Only TrackingStop and
	/// VibrationMode are mutated in place.
	/// </summary>
	public ItinerarySettings Itinerary { get; private set; } = new();
	public BusStopSettings BusStop { get; private set; } = new();
	public RecentStopsSettings RecentStops { get; private set; } = new();
	protected ILogger Logger { get; }
	/// <summary>
	/// A single delegate rather than an event, so assigning it replaces any earlier handler. It is
	/// invoked after itinerary and bus-stop changes, but not after recent-stop changes.
	/// </summary>
	public Action OnTrackingChanged { get; set; }

	public bool IsRecentStopsMonitoringAvailable
	{
		// All four conditions must hold: tracking mode, the user's offline-vibration setting,
		// platform support and background location.
		get { return IsTrackingModeAvailable && _settingsService.Settings.IsOfflineVibrationEnabled && IsPlatformForRecentStopTrackingSupported && IsBackgroundLocationGranted; }
	}

	/// <summary>
	/// Loading saved state here means a new instance resumes whatever tracking was on before.
	/// Logger is assigned first because Initialize logs through it, and GetType() names the logger
	/// after the concrete subclass.
	/// </summary>
	protected TrackingService()
	{
		Logger = Mvx.IoCProvider.Resolve<ILoggerFactory>().CreateLogger(GetType());

		if (IsTrackingModeAvailable)
		{
			Initialize();
		}
	}

	/// <summary>
	/// The first stop becomes the tracked stop, and UpdateCurrentItineraryStop later advances
	/// through the rest in list order. State is saved before the native service starts, and
	/// listeners are told last.
	/// </summary>
	public void StartItineraryTracking(string details, List<ItineraryStop> stops)
	{
		SetupNotificationSettings();

		// First() throws on an empty list, so callers must pass at least one stop.
		var trackingStop = stops.First();
		Itinerary = new ItinerarySettings
		{
			IsTrackingOn = true,
			ItineraryDetails = details,
			Stops = stops,
			TrackingStop = trackingStop,
			Created = DateTime.UtcNow
		};

		Log($"[StartItineraryTracking] Details: {details}; StopId: {trackingStop?.StopId}; SBeaconId: {trackingStop?.Beacon?.SBeaconId ?? "NULL"}");
		Log($"[StartItineraryTracking] StopLocation: {trackingStop?.StopLocation?.Latitude},{trackingStop?.StopLocation?.Longitude}");
		Log($"[StartItineraryTracking] Name: {trackingStop?.StopDetails?.DisplayNameWithStopCode}; RouteName: {trackingStop?.StopDetails?.RouteName}; RouteId: {trackingStop?.StopDetails?.RouteId}; RouteDirectionId: {trackingStop?.StopDetails?.RouteDirectionId}");
		Log($"[StartItineraryTracking] IsPulseVibrationEnabled: {_settingsService.Settings.IsPulseVibrationEnabled}");

		SaveState();
		StartItineraryTrackingService();
		Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new ItineraryTrackingUpdatedMessage(this));
		OnTrackingChanged?.Invoke();
	}

	/// <summary>
	/// Repeated calls do nothing once tracking is off. The replacement settings carry no stops and
	/// no tracking stop, so GetCurrentItineraryStop then returns null.
	/// </summary>
	public void CancelItineraryTracking()
	{
		Log("[CancelItineraryTracking]. Init");

		if (Itinerary.IsTrackingOn == false)
		{
			Log("[CancelItineraryTracking]. Return; !IsTrackingOn");
			return;
		}

		Itinerary = new ItinerarySettings { IsTrackingOn = false };
		SaveState();
		StopItineraryTrackingService();

		Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new ItineraryTrackingUpdatedMessage(this));
		OnTrackingChanged?.Invoke();

		Log("[CancelItineraryTracking]. Finish");
	}

	/// <summary>
	/// Unlike the itinerary, the new settings hold only this one stop. ShowBusStopNotification ends
	/// tracking after the first match.
	/// </summary>
	public void StartBusStopTracking(BusStop busStop)
	{
		SetupNotificationSettings();

		BusStop = new BusStopSettings
		{
			IsTrackingOn = true,
			Created = DateTime.UtcNow,
			TrackingStop = busStop
		};

		Log($"[StartBusStopTracking]. Name: {busStop?.StopDetails?.DisplayNameWithStopCode}; RouteName: {busStop?.StopDetails?.RouteName}; RouteId: {busStop?.StopDetails?.RouteId}; RouteDirection: {busStop?.StopDetails?.RouteDirection}");
		Log($"[StartBusStopTracking]. StopId: {busStop?.StopId}; StopLocation: {busStop?.StopLocation?.Latitude},{busStop?.StopLocation?.Longitude}; SBeaconId: {busStop?.Beacon?.SBeaconId ?? "No Beacon!"}");

		SaveState();
		StartBusStopTrackingService();

		Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new BusStopTrackingUpdatedMessage(this));
		OnTrackingChanged?.Invoke();
	}

	/// <summary>
	/// Clears and saves only the bus-stop state. Stopping the native service and notifying
	/// listeners are left to SwitchOffBusStopTrackingService, so ShowBusStopNotification can do the
	/// two halves at different times.
	/// </summary>
	private void SwitchOffBusStopTracking()
	{
		Log("[SwitchOffBusStopTracking]");

		BusStop = new BusStopSettings { IsTrackingOn = false };
		SaveState();

		Log("[SwitchOffBusStopTracking]. Finish");
	}

	private void SwitchOffBusStopTrackingService()
	{
		Log("[SwitchOffBusStopTrackingService]");

		StopBusStopTrackingService();
		Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new BusStopTrackingUpdatedMessage(this));
		OnTrackingChanged?.Invoke();

		Log("[SwitchOffBusStopTrackingService]. Finish");
	}

	/// <summary>
	/// Cancelling does both halves at once: the saved state first, then the native service and
	/// listeners.
	/// </summary>
	public void CancelBusStopTracking()
	{
		Log("[CancelBusStopTracking]. Init");

		if (BusStop.IsTrackingOn == false)
		{
			Log("[CancelBusStopTracking]. Return; !IsTrackingOn");
			return;
		}

		SwitchOffBusStopTracking();
		SwitchOffBusStopTrackingService();

		Log("[CancelBusStopTracking]. Finish");
	}

	/// <summary>
	/// Restarts with force false, unlike UpdateRecentStopsTracking, which passes true. What force
	/// changes is up to the platform override, and nothing happens when monitoring is unavailable.
	/// </summary>
	public void RestartRecentStopsService()
	{
		Log("[RestartRecentStopsService]. Init");

		if (IsRecentStopsMonitoringAvailable)
		{
			Log("[RestartRecentStopsService]. Restart. IsRecentStopsMonitoringAvailable");
			RestartRecentStopsMonitoringService(false);
		}

		Log("[RestartRecentStopsService]. Finish");
	}

	/// <summary>
	/// Cancels when monitoring is unavailable or no recent stop has a beacon. Returns without
	/// touching state when the set of stop ids is unchanged. Otherwise it replaces the settings,
	/// saves them and restarts the service with force true.
	/// </summary>
	public void UpdateRecentStopsTracking()
	{
		Log("[UpdateRecentStopsTracking]. Init");

		if (!IsRecentStopsMonitoringAvailable)
		{
			CancelRecentStopsTracking();
			Log("[UpdateRecentStopsTracking]. Return; !IsRecentStopsMonitoringAvailable");
			return;
		}

		var stopsForTracking = PrepareRecentStopsForTracking();
		if (stopsForTracking == null || stopsForTracking.Count == 0)
		{
			CancelRecentStopsTracking();
			Log("[UpdateRecentStopsTracking]. Return; stopsForTracking == null || Count == 0 || !IsRecentStopsMonitoringAvailable");
			return;
		}

		if (IsSameRecentStopsForTracking())
		{
			Log($"[UpdateRecentStopsTracking]. Return; IsSameRecentStopsForTracking");
			return;
		}

		SetupNotificationSettings();
		RecentStops = new RecentStopsSettings
		{
			IsTrackingOn = true,
			Created = DateTime.UtcNow,
			Stops = stopsForTracking,
		};

		SaveState();
		RestartRecentStopsMonitoringService(true);

		Log("[UpdateRecentStopsTracking]. Finish");
	}

	private void CancelRecentStopsTracking()
	{
		Log("[CancelRecentStopsTracking]. Init");

		if (RecentStops.IsTrackingOn == false)
		{
			Log("[CancelRecentStopsTracking]. Return; !RecentStops.IsTrackingOn");
			return;
		}

		RecentStops = new RecentStopsSettings { IsTrackingOn = false };
		SaveState();
		StopRecentStopsTrackingService();

		Log("[CancelRecentStopsTracking]. Finish");
	}

	/// <summary>
	/// Both id lists are sorted, so order does not matter. For example, recent ids B, A, B, C, D
	/// become distinct B, A, C, then sorted A, B, C, and this matches tracked stops C, A, B. A null
	/// list on either side returns false, which makes the caller rebuild.
	/// </summary>
	private bool IsSameRecentStopsForTracking()
	{
		//Get the 3 stops with unique Id's
		var top3RecentStopsIds = _settingsService.Settings.Recent20Stops?
			.Select(r => r.StopId).Distinct().Take(3).OrderBy(c => c).ToList();

		//Get the list of stopsId's for current monitoring
		var currentRecentStopsIds = RecentStops?.Stops?
			.Select(r => r.StopId).Distinct().OrderBy(c => c).ToList();

		return top3RecentStopsIds != null && currentRecentStopsIds != null && currentRecentStopsIds.SequenceEqual(top3RecentStopsIds);
	}

	/// <summary>
	/// GroupBy keeps keys in order of first appearance, so this takes the first entry of the three
	/// most recent distinct stops. It returns null when there is no recent list or it is empty, and
	/// an empty list when none of the three has a beacon. The caller cancels in both cases.
	/// </summary>
	private List<BusStop> PrepareRecentStopsForTracking()
	{
		Log("[PrepareRecentStopsForTracking]. Init");

		// Get the 3 stops with unique Id's
		List<StopDetails> uniqueRecentThreeStops = _settingsService.Settings.Recent20Stops?
			.GroupBy(p => p.StopId)
			.Select(g => g.First())
			.Take(3).ToList();

		if (uniqueRecentThreeStops == null || uniqueRecentThreeStops.Count == 0)
		{
			Log("[PrepareRecentStopsForTracking]. Return; top3RecentStops == null");
			return null;
		}

		var stopsForTracking = new List<BusStop>();
		foreach (StopDetails bus in uniqueRecentThreeStops)
		{
			// The null-conditional tolerates null entries. A stop without a beacon is dropped and
			// not replaced by a fourth recent stop, because Take(3) already ran, so fewer than
			// three stops may be tracked.
			var beacon = bus?.Beacon;
			if (beacon == null)
			{
				continue;
			}

			var recentStop = new BusStop
			{
				StopId = bus.StopId,
				Beacon = beacon,
				StopDetails = bus
			};

			stopsForTracking.Add(recentStop);
		}

		Log("[PrepareRecentStopsForTracking]. Finish");
		return stopsForTracking;
	}

	/// <summary>
	/// As an event handler this is async void. The semaphore is released in finally even when the
	/// dialog throws.
	/// </summary>
	private async void OnConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
	{
		try
		{
			await _connectionSemaphore.WaitAsync();

			// Only full internet access counts as online; constrained, local-only or unknown
			// access is treated as offline.
			var isOnline = e.NetworkAccess == NetworkAccess.Internet;
			if (isOnline == false)
			{
				if (_isConnectionMessageShown == false)
				{
					// This is very rare case. The application lost the internet connection. 
					await _dialogService.Show(
						message: "Check your internet connection and try again.",
						title: "Connection Problems",
						okText: "OK"
					);
					// Set only after the dialog is dismissed. The semaphore keeps the next event
					// waiting until then, so that event sees true.
					_isConnectionMessageShown = true;
				}
			}
			else
			{
				_isConnectionMessageShown = false;
			}

			Log($"[ConnectivityChanged]. IsConnected={isOnline}");
		}
		finally
		{
			_connectionSemaphore.Release();
		}
	}

	/// <summary>
	/// Connectivity is watched only while the app is active. C# events do not deduplicate handlers,
	/// so two true calls in a row subscribe twice; callers are expected to alternate true and
	/// false.
	/// </summary>
	public void SetAppActive(bool isActive)
	{
		IsAppActive = isActive;
		Log($"[SetAppActive]. isActive:{isActive}");

		if (isActive)
		{
			Connectivity.ConnectivityChanged += OnConnectivityChanged;
		}
		else
		{
			Connectivity.ConnectivityChanged -= OnConnectivityChanged;
		}
	}

	/// <summary>
	/// Runs once because of _initialized. Any part missing from the saved state falls back to fresh
	/// settings. If nothing was saved, the property defaults stay. _initialized is set only after
	/// loading, which is what lets SaveState start writing.
	/// </summary>
	public void Initialize()
	{
		Log("[Initialize]. TrackingService");

		if (IsTrackingModeAvailable == false)
		{
			Log("[Initialize]. Return. !IsTrackingModeAvailable");
			return;
		}

		if (_initialized)
		{
			Log("[Initialize]. Return. Initialized");
			return;
		}
		Log("[Initialize]. Start");

		var notificationsState = _settingsService.GetSetting<NotificationsState>(NotificationsStateKey);
		if (notificationsState != null)
		{
			Itinerary = notificationsState.Itinerary ?? new ItinerarySettings();
			BusStop = notificationsState.BusStop ?? new BusStopSettings();
			RecentStops = notificationsState.RecentStops ?? new RecentStopsSettings();
		}

		_initialized = true;
		Log("[Initialize]. Finish");
	}

	/// <summary>
	/// The readings are kept and submitted as the Android beacon health service keeps them.
	/// </summary>
	private BeaconHealthCommonService BeaconHealth => _beaconHealth ??= new BeaconHealthCommonService(Logger);

	/// <summary>
	/// Storing and submitting go through the same lazily created instance.
	/// </summary>
	public void StoreBeaconHealth(string sBeaconId, float battery) => BeaconHealth.StoreBeaconHealth(sBeaconId, battery);

	public void SubmitBeaconHealth() => BeaconHealth.SubmitBeaconHealth();

	/// <summary>
	/// Starts the platform's beacon health service, as the tabs screen does.
	/// </summary>
	protected virtual void StartBeaconHealthTracking() => Mvx.IoCProvider.Resolve<IBeaconHealthService>().Start();

	/// <summary>
	/// All three values are required; if any is null or empty, the tap is ignored. When
	/// isAppLaunching is true, the selection is stored in settings without navigating.
	/// </summary>
	public void ReviewArrivalsFromSystemNotification(string stopId, string routeId, string cardinal, bool isAppLaunching)
	{
		Log($"[ReviewArrivalsFromSystemNotification]. stopId: {stopId}; routeId: {routeId}; cardinal: {cardinal}; isAppLaunching: {isAppLaunching}");

		if (string.IsNullOrEmpty(stopId) || string.IsNullOrEmpty(routeId) || string.IsNullOrEmpty(cardinal))
		{
			Log("[ReviewArrivalsFromSystemNotification]. Return;");
			return;
		}

		var stopScheduleMeta = new StopScheduleMeta()
		{
			StopId = stopId,
			RouteId = routeId,
			Cardinal = cardinal
		};

		ReviewArrivals(stopScheduleMeta, isAppLaunching);

		Log("[ReviewArrivalsFromSystemNotification]. Finish");
	}

	/// <summary>
	/// Stores the chosen stop, route and cardinal in app settings, then opens ArrivalsViewModel
	/// unless the app is launching.
	/// </summary>
	private void ReviewArrivals(StopScheduleMeta stopScheduleMeta, bool isAppLaunching = false)
	{
		Log($"[ReviewArrivals]. StopId: {stopScheduleMeta.StopId}; RouteId: {stopScheduleMeta.RouteId}; Cardinal: {stopScheduleMeta.Cardinal}");

		if (stopScheduleMeta != null)
		{
			_settingsService.Settings.StopScheduleMeta = stopScheduleMeta;

			if (isAppLaunching == false)
			{
				Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<ArrivalsViewModel>();
			}
		}

		Log("[ReviewArrivals]. Finish");
	}

	#region Itinerary

	/// <summary>
	/// ValidateItineraryTracking runs first and may cancel tracking when the tracked stop id is
	/// empty. The notification task is discarded, so this method returns before arrivals are
	/// fetched.
	/// </summary>
	public void ValidateItineraryByLocation(Coordinates location)
	{
		Log($"[ValidateItineraryByLocation]. userLocation: {location?.Latitude},{location?.Longitude}");

		var isValidItineraryTracking = ValidateItineraryTracking();
		var currentItineraryStop = GetCurrentItineraryStop();
		var isItineraryStopValid = currentItineraryStop != null;
		Log("[ValidateItineraryByLocation]. currentItineraryStop: " + (currentItineraryStop?.StopDetails?.DisplayNameWithStopCode ?? "NULL"));

		Log($"[ValidateItineraryByLocation]. isValidItineraryTracking: {isValidItineraryTracking}; isItineraryStopValid: {isItineraryStopValid}");

		if (isValidItineraryTracking == false || isItineraryStopValid == false)
		{
			Log("[ValidateItineraryByLocation]. Return; !isValid");
			return;
		}

		Log($"[ValidateItineraryByLocation]. currentItineraryStopType: {currentItineraryStop.Type}");

		var isStartStop = currentItineraryStop.Type == ItineraryStopType.StartStop;
		// A start stop uses the 5 m radius and any other stop uses 25 m. For example, a transfer
		// stop 18 m away counts as reached, but a start stop 18 m away does not.
		bool isStopInRange = currentItineraryStop?.StopLocation != null && location != null &&
			IsStopInRange(currentItineraryStop.StopLocation, location, isStartStop, Itinerary?.Created);

		Log($"[ValidateItineraryByLocation]. isStopInRange:{isStopInRange}");

		if (isStopInRange == false)
		{
			Log("[ValidateItineraryByLocation]. Return; !isStopInRange");
			return;
		}

		_ = ShowItineraryNotification(currentItineraryStop);
		Log("[ValidateItineraryByLocation]. Finish");
	}

	/// <summary>
	/// Beacon ids are compared without regard to case. isBeaconIdValid is needed because a stop
	/// with no beacon and a null sBeaconId would otherwise compare equal.
	/// </summary>
	public void ValidateItineraryByBeacon(string sBeaconId)
	{
		Log($"[ValidateItineraryByBeacon]. sBeaconId: {sBeaconId}");

		var isValidItineraryTracking = ValidateItineraryTracking();
		Log($"[ValidateItineraryByBeacon]. isValidItineraryTracking: {isValidItineraryTracking}");

		var currentItineraryStop = GetCurrentItineraryStop();
		var isItineraryStopValid = currentItineraryStop != null;
		Log($"[ValidateItineraryByBeacon]. currentItineraryStop: {currentItineraryStop?.StopDetails?.DisplayNameWithStopCode ?? "NULL"}; isItineraryStopValid: {isItineraryStopValid}");

		var isBeaconIdValid = string.IsNullOrEmpty(sBeaconId) == false;
		var isSameBeaconOnStop = currentItineraryStop?.Beacon?.SBeaconId?.ToLowerInvariant() == sBeaconId?.ToLowerInvariant();
		Log($"[ValidateItineraryByBeacon]. isBeaconIdValid: {isBeaconIdValid}; isSameBeaconOnStop: {isSameBeaconOnStop}");

		if (isValidItineraryTracking == false || isItineraryStopValid == false || isBeaconIdValid == false || isSameBeaconOnStop == false)
		{
			Log("[ValidateItineraryByBeacon]. Return; !isValid");
			return;
		}

		_ = ShowItineraryNotification(currentItineraryStop);
		Log("[ValidateItineraryByBeacon]. Finish");
	}

	/// <summary>
	/// Advances to the next stop before the awaited arrival request. Location or beacon events that
	/// arrive meanwhile are then checked against the next stop instead of firing again for this
	/// one. The notification is still built from the stop passed in, and on the last stop the
	/// advance cancels tracking.
	/// </summary>
	private async Task ShowItineraryNotification(ItineraryStop itineraryStop)
	{
		Log($"[ShowItineraryNotification]. StopId: {itineraryStop.StopId}, DisplayNameWithStopCode: {itineraryStop.StopDetails.DisplayNameWithStopCode}");

		UpdateCurrentItineraryStop();

		var extraData = await GetBusStopArrivalInfo(itineraryStop);
		var notification = GetItineraryNotification(itineraryStop, extraData);
		Log($"[ShowItineraryNotification]. M: {notification?.Message}; T: {notification?.Title}");
		Log($"[ShowItineraryNotification]. StopId: {notification?.StopSchedule?.StopId}; RouteId: {notification?.StopSchedule?.RouteId}; Cardinal: {notification?.StopSchedule?.Cardinal}");

		await ShowNotification(notification);

		Log("[ShowItineraryNotification]. Finish");
	}

	/// <summary>
	/// Shared by all three modes through the BaseTrackingStop fields. It returns null when the
	/// request yields nothing or no arrival at this stop is still due, and the message then has no
	/// extra line.
	/// </summary>
	private async Task<string> GetBusStopArrivalInfo(BaseTrackingStop itineraryStop)
	{
		var nowUtc = DateTime.UtcNow;
		var arrivals = await ApiHelpers.ProcessApiRequest(() => _apiService.GetStopSchedule(itineraryStop.StopId, itineraryStop.StopDetails.RouteId, itineraryStop.StopDetails.Cardinal, nowUtc));
		Log($"[GetBusStopArrivalInfo]. GetStopSchedule(stopId: {itineraryStop.StopId}, routeId: {itineraryStop.StopDetails.RouteId}, cardinalDirection: {itineraryStop.StopDetails.Cardinal}, serviceDate: {nowUtc})");

		//Get not passed OnStop 
		var onStops = arrivals?.Where(a => (a.OnStop.Stop.StopId == itineraryStop.StopId) && (a.OnStop.RealTimeUtc >= nowUtc))
			.Select(a => a.OnStop).ToList();
		if (onStops == null || onStops.Count == 0)
		{
			Log("[GetBusStopArrivalInfo]. Did not find suitable onStops.");
			return null;
		}

		// Only the 3 closest arrivals are shown, the same 3 that the arrivals section displays.
		var closestOnStops = onStops.Take(3);
		// Realtime entries are prefixed RT and scheduled ones SC. For example, two realtime
		// arrivals and one scheduled arrival join as "RT hh:mm, RT hh:mm, SC hh:mm" before being
		// put into the localized format.
		var closestOnStopsString = string.Join(", ", closestOnStops.Select(s => s.IsRealtime
			? $"RT {s.LocalRealtimeTime:hh:mm}"
			: $"SC {s.LocalScheduledTime:hh:mm}")
		.ToArray());

		// Return the formatted string result
		return string.Format(AppStrings.TrackingBusStopArrivalInfoFormat, closestOnStopsString);
	}

	#endregion

	#region BusStop

	/// <summary>
	/// A single bus stop always uses the 5 m walking radius. For example, a fix 4.2 m away triggers
	/// the notification, but one 6 m away does not.
	/// </summary>
	public void ValidateBusStopByLocation(Coordinates location)
	{
		Log($"[ValidateBusStopByLocation]. location: {location?.Latitude},{location?.Longitude}");

		var isTrackingOn = BusStop?.IsTrackingOn ?? false;
		var busStop = BusStop?.TrackingStop;

		bool isStopInRange = busStop?.StopLocation != null && location != null &&
			IsStopInRange(busStop.StopLocation, location, true, BusStop?.Created);

		Log($"[ValidateBusStopByLocation]. isTrackingOn: {isTrackingOn}; isStopInRange: {isStopInRange}");

		if (isTrackingOn == false || isStopInRange == false)
		{
			Log("[ValidateBusStopByLocation]. Return; !isStopInRange");
			return;
		}

		_ = ShowBusStopNotification(busStop);
		Log("[ValidateBusStopByLocation]. Finish");
	}

	/// <summary>
	/// Same checks as the itinerary beacon path: case-insensitive match, and a null or empty id
	/// rejected.
	/// </summary>
	public void ValidateBusStopByBeacon(string sBeaconId)
	{
		Log($"[ValidateBusStopByBeacon]. sBeaconId: {sBeaconId}");

		var busStop = BusStop?.TrackingStop;
		var isTrackingOn = BusStop?.IsTrackingOn ?? false;
		var isBeaconIdValid = string.IsNullOrEmpty(sBeaconId) == false;
		var isSameBeaconOnStop = busStop?.Beacon?.SBeaconId?.ToLowerInvariant() == sBeaconId?.ToLowerInvariant();
		Log($"[ValidateBusStopByBeacon]. isTrackingOn: {isTrackingOn}; isBeaconIdValid: {isBeaconIdValid}; isSameBeaconOnStop: {isSameBeaconOnStop}");

		if (isTrackingOn == false || isBeaconIdValid == false || isSameBeaconOnStop == false)
		{
			Log("[ValidateBusStopByBeacon]. Return; !isValid");
			return;
		}

		_ = ShowBusStopNotification(busStop);
		Log("[ValidateBusStopByBeacon]. Finish");
	}

	private async Task ShowBusStopNotification(BusStop busStop)
	{
		Log($"[ShowBusStopNotification]. StopId: {busStop.StopId}, DisplayNameWithStopCode: {busStop.StopDetails.DisplayNameWithStopCode}");

		// Tracking is switched off before the awaited arrival request, so later location, beacon
		// or pulse events see IsTrackingOn false and do not notify twice. The native service is
		// stopped only after the notification has been shown.
		SwitchOffBusStopTracking();

		var extraData = await GetBusStopArrivalInfo(busStop);
		var notification = GetBusStopNotification(busStop, extraData);
		Log($"[ShowBusStopNotification]. M: {notification?.Message}; T: {notification?.Title}");
		Log($"[ShowBusStopNotification]. StopId: {notification?.StopSchedule?.StopId}; RouteId: {notification?.StopSchedule?.RouteId}; Cardinal: {notification?.StopSchedule?.Cardinal}");

		await ShowNotification(notification);
		SwitchOffBusStopTrackingService();

		Log("[ShowBusStopNotification]. Finish");
	}

	#endregion

	#region RecentStops

	/// <summary>
	/// Works only in the background; while the app is active it returns, so recent-stop alerts
	/// never become dialogs. A match leaves RecentStops tracking on, so the same beacon can notify
	/// again. sBeaconId must not be null, because ToLowerInvariant is called on it directly.
	/// </summary>
	public async Task ShowRecentBusStopNotification(string sBeaconId)
	{
		Log($"ShowRecentBusStopNotification {sBeaconId}");

		if (IsAppActive)
		{
			Log($"ShowRecentBusStopNotification; Return; IsAppActive");
			return;
		}

		var isBeaconTrackingOn = RecentStops?.IsTrackingOn ?? false;
		Log($"ShowRecentBusStopNotification. isBeaconTrackingOn: {isBeaconTrackingOn}");
		if (isBeaconTrackingOn == false)
		{
			return;
		}

		var busStop = RecentStops?.Stops?.FirstOrDefault(r => r.Beacon?.SBeaconId.ToLowerInvariant() == sBeaconId.ToLowerInvariant());
		if (busStop == null)
		{
			Log($"ShowRecentBusStopNotification. Return: busStop == null");
			return;
		}

		// The title uses the stop code; the message uses the stop name plus arrivals.
		var title = string.Format(AppStrings.TrackingBusStopDetectedFormat, busStop.StopDetails.StopCode);

		var extraData = await GetBusStopArrivalInfo(busStop);
		var message = GetNotificationMessage(busStop, extraData);
		var notification = new Notification
		{
			Title = title,
			Message = message,
			StopSchedule = new StopScheduleMeta()
			{
				StopId = busStop.StopId,
				RouteId = busStop.StopDetails?.RouteId,
				Cardinal = busStop.StopDetails?.Cardinal
			}
		};

		Log($"[ShowRecentBusStopNotification]. M: {notification?.Message}; T: {notification?.Title}");
		Log($"[ShowRecentBusStopNotification]. StopId: {notification?.StopSchedule?.StopId}; RouteId: {notification?.StopSchedule?.RouteId}; Cardinal: {notification?.StopSchedule?.Cardinal}");

		await ShowNotification(notification);
	}

	#endregion

	#region Pulse Vibration 

	/// <summary>
	/// Turns one beacon or location reading into a vibration tier for the tracked stop of the given
	/// mode. Out of range sets the mode to None, and a change of tier starts a new RunPulseVibrate
	/// loop.
	/// </summary>
	public void ValidatePulseVibration(bool isItineraryMode, PulseVibrationMeta pulseVibrationMeta)
	{
		Log($"[ValidatePulseVibration - VPV]. isItineraryMode: {isItineraryMode}");
		Log($"[VPV]. IsBeaconInRange: {pulseVibrationMeta?.IsBeaconInRange}; BeaconId: {pulseVibrationMeta?.BeaconId ?? "N/A"}; BeaconAccuracy: {pulseVibrationMeta?.BeaconAccuracy?.ToString() ?? "N/A"}");
		Log($"[VPV]. IsLocationUpdate: {pulseVibrationMeta?.IsLocationUpdate}; UserLocation: {pulseVibrationMeta?.UserLocation?.Latitude.ToString() ?? "N/A"},{pulseVibrationMeta?.UserLocation?.Longitude.ToString() ?? "N/A"}");
		Log($"[VPV]. IsPulseVibrationEnabled: {_settingsService.Settings.IsPulseVibrationEnabled}");

		if (_settingsService.Settings.IsPulseVibrationEnabled == false)
		{
			Log("[VPV]. Return; !IsPulseVibrationEnabled");
			return;
		}

		// The mode flag picks which settings to check; null settings count as tracking off.
		var isTrackingOn = (isItineraryMode ? Itinerary?.IsTrackingOn : BusStop?.IsTrackingOn).GetValueOrDefault();
		Log($"[VPV]. isTrackingOn: {isTrackingOn}");
		if (isTrackingOn == false)
		{
			Log("[VPV]. Return; !isTrackingOn");
			return;
		}

		var isBeaconMetaValid = (pulseVibrationMeta?.IsBeaconInRange ?? false) && pulseVibrationMeta.BeaconId != null && pulseVibrationMeta.BeaconAccuracy != null;
		var isLocationMetaValid = (pulseVibrationMeta?.IsLocationUpdate ?? false) && pulseVibrationMeta.UserLocation != null;
		Log($"[VPV]. isBeaconMetaValid: {isBeaconMetaValid}, isLocationMetaValid: {isLocationMetaValid}");
		if (isBeaconMetaValid == false && isLocationMetaValid == false)
		{
			Log($"[VPV]. Return; !MetaValid");
			return;
		}

		// Distance till user will arrive on the stop  
		double? distanceInMeters = null;
		var isGpsDistance = false;

		if (isLocationMetaValid)
		{
			Log($"[VPV]. Start LocationMeta check");

			var stop = isItineraryMode ? (BaseTrackingStop)Itinerary?.TrackingStop : BusStop?.TrackingStop;
			if (stop?.StopLocation != null)
			{
				Log($"[VPV]. StopLocation: {stop?.StopLocation?.Latitude},{stop?.StopLocation?.Longitude}; UserLocation: {pulseVibrationMeta?.UserLocation?.Latitude},{pulseVibrationMeta?.UserLocation?.Longitude};");
				distanceInMeters = pulseVibrationMeta.UserLocation.DistanceTo(stop.StopLocation);
				isGpsDistance = true;

				Log($"[VPV]. Stop Distance: {distanceInMeters}; isGpsBasedDistance: {isGpsDistance}");
			}
		}

		if (isBeaconMetaValid)
		{
			Log($"[VPV]. Start BeaconMeta check");

			distanceInMeters = pulseVibrationMeta.BeaconAccuracy;
			isGpsDistance = false;

			Log($"[VPV]. Beacon Distance: {distanceInMeters}; isGpsBasedDistance: {isGpsDistance}");
		}

		// GPS tiers are 24, 10 and 5 m; beacon tiers are 15, 6 and 3 m. For example, 8 m by GPS is
		// within 24 but not within 5, yet within 10, giving FasterPulse. The same 8 m from a
		// beacon is within 15 but not within 3 or 6, giving SlowPulse.
		var slowPulseDistanceInMeters = isGpsDistance ? 24 : 15; // 24 is 80 feet
		var fasterPulseDistanceInMeters = isGpsDistance ? 10 : 6;
		var finalPulseDistanceInMeters = isGpsDistance ? 5 : 3;  // 5 is 16 feet
		Log($"[VPV]. slowPulseDistanceInMeters: {slowPulseDistanceInMeters}; fasterPulseDistanceInMeters: {fasterPulseDistanceInMeters}; finalPulseDistanceInMeters: {finalPulseDistanceInMeters}");

		// A null distance fails the lifted comparison, so a reading with no usable distance, or a
		// distance of 0, turns vibration off like one out of range.
		var isStopInPulseRange = distanceInMeters > 0 && distanceInMeters <= slowPulseDistanceInMeters;
		var currentVibrationMode = GetCurrentVibrationMode(isItineraryMode);
		Log($"[VPV]. isStopInPulseRange: {isStopInPulseRange}; isGpsDistance: {isGpsDistance}; distanceInMeters: {distanceInMeters}; currentVibrationMode: {currentVibrationMode}");

		if (isStopInPulseRange == false)
		{
			ApplyVibrationMode(isItineraryMode, VibrationType.None);
			Log($"[VPV]. Return; !isStopInPulseRange; ApplyVibrationMode = VibrationMode.None");
			Log("[VPV]. Stop RunPulseVibrate after delay");
			return;
		}

		VibrationType newVibrationType = VibrationType.SlowPulse;
		if (distanceInMeters <= finalPulseDistanceInMeters)
		{
			newVibrationType = VibrationType.FinalPulse;
		}
		else if (distanceInMeters <= fasterPulseDistanceInMeters)
		{
			newVibrationType = VibrationType.FasterPulse;
		}
		Log($"[VPV]. newVibrationType: {newVibrationType}; currentVibrationMode: {currentVibrationMode}");

		// Start pulse vibration
		if (currentVibrationMode != newVibrationType)
		{
			ApplyVibrationMode(isItineraryMode, newVibrationType);
			_ = RunPulseVibrate(newVibrationType, isItineraryMode);
		}

		// Runs on every reading at final distance, not only on the change. In bus-stop mode the
		// notification switches tracking off, so the next reading stops at the isTrackingOn check.
		// In itinerary mode the tracked stop advances. RunPulseVibrate returns at once for
		// FinalPulse, so the single final vibration comes from the direct Vibrate call.
		if (newVibrationType == VibrationType.FinalPulse)
		{
			Log($"[VPV]. FinalPulse. isItineraryMode: {isItineraryMode}");

			if (isItineraryMode)
			{
				_ = ShowItineraryNotification(Itinerary?.TrackingStop);
			}
			else
			{
				_ = ShowBusStopNotification(BusStop?.TrackingStop);
			}

			Log("[VPV]. FinalPulse. Vibrate");
			_ = Vibrate(VibrationType.FinalPulse);
		}
	}

	/// <summary>
	/// Returns default(VibrationType) when the settings or their mode are null.
	/// </summary>
	private VibrationType GetCurrentVibrationMode(bool isItineraryMode)
	{
		lock (_lock)
		{
			Log($"[GetCurrentVibrationMode]. isItineraryMode: {isItineraryMode}");
			var currentVibration = isItineraryMode ? Itinerary?.VibrationMode : BusStop?.VibrationMode;
			VibrationType value = currentVibration.GetValueOrDefault();

			Log($"[GetCurrentVibrationMode]. VibrationMode: {value}");
			return value;
		}
	}

	/// <summary>
	/// Mutates the current settings object in place and does not save. The change is written only
	/// when a later call persists the state.
	/// </summary>
	private void ApplyVibrationMode(bool isItineraryMode, VibrationType vibrationType)
	{
		lock (_lock)
		{
			Log($"[ApplyVibrationMode]. isItineraryMode: {isItineraryMode}; vibrationType: {vibrationType}");

			if (isItineraryMode)
				Itinerary.VibrationMode = vibrationType;
			else
				BusStop.VibrationMode = vibrationType;
		}
	}

	/// <summary>
	/// Repeats by starting a new call of itself after each delay, for as long as the stored mode
	/// still equals this tier. For example, SlowPulse vibrates, waits 3000 ms, re-reads the mode
	/// and, if it is still SlowPulse, goes again; FasterPulse waits 1500 ms.
	/// </summary>
	private async Task RunPulseVibrate(VibrationType vibrationType, bool isItineraryMode)
	{
		Log($"[PulseVibrate]. VibrationType: {vibrationType}, isItinerary: {isItineraryMode}");
		var isNeedToStopVibration = IsNeedToStopVibration(vibrationType);
		Log($"[PulseVibrate]. isNeedToStopVibration: {isNeedToStopVibration}");
		if (isNeedToStopVibration)
		{
			Log("[PulseVibrate]. Stop vibration");
			return;
		}

		// Run vibration
		await Vibrate(vibrationType);
		Log($"[PulseVibrate]. Vibrate: {vibrationType}");

		// VibrationType -> Delay
		switch (vibrationType)
		{
			case VibrationType.SlowPulse:
				int slowDelay = 3000;
				Log($"[PulseVibrate]. Task.Delay Start: {vibrationType}, SlowPulseDelayInMiliseconds: {slowDelay}");
				await Task.Delay(slowDelay);
				Log($"[PulseVibrate]. Task.Delay End: {vibrationType}, SlowPulseDelayInMiliseconds: {slowDelay}");
				break;

			case VibrationType.FasterPulse:
				int fasterDelay = 1500;
				Log($"[PulseVibrate]. Task.Delay Start: {vibrationType}, FasterPulseDelayInMiliseconds: {fasterDelay}");
				await Task.Delay(fasterDelay);
				Log($"[PulseVibrate]. Task.Delay End: {vibrationType}, FasterPulseDelayInMiliseconds: {fasterDelay}");
				break;
		}

		// The mode is read again after the delay, because ValidatePulseVibration may have changed
		// it meanwhile.
		var currentVibrationMode = GetCurrentVibrationMode(isItineraryMode);
		isNeedToStopVibration = IsNeedToStopVibration(currentVibrationMode);
		Log($"[PulseVibrate]. isNeedToStopVibration: {isNeedToStopVibration}; currentVibrationMode {currentVibrationMode}");
		if (isNeedToStopVibration)
		{
			Log("[PulseVibrate]. Stop vibration");
			return;
		}

		var isSameVibrationType = vibrationType == currentVibrationMode;
		Log($"[PulseVibrate]. isSameVibrationType: {isSameVibrationType}; vibrationType: {vibrationType}; currentVibrationMode: {currentVibrationMode}");
		if (isSameVibrationType)
		{
			Log($"[PulseVibrate]. RunPulseVibrate again. vibrationType: {vibrationType}");
			_ = RunPulseVibrate(vibrationType, isItineraryMode);
		}

		Log($"[PulseVibrate]. Finish. vibrationType: {vibrationType}");
	}

	/// <summary>
	/// FinalPulse and None never repeat; only SlowPulse and FasterPulse do.
	/// </summary>
	private bool IsNeedToStopVibration(VibrationType vibrationType)
	{
		Log($"[IsNeedToStopVibration]. VibrationType: {vibrationType}");
		if (vibrationType == VibrationType.FinalPulse || vibrationType == VibrationType.None)
		{
			Log("[IsNeedToStopVibration]. Stop vibration");
			return true;
		}

		Log("[IsNeedToStopVibration]. Repeat vibration");
		return false;
	}

	#endregion

	protected abstract Task Vibrate(VibrationType vibration);
	
	/// <summary>
	/// UpdateCurrentItineraryStop calls stop and then start to move the native service to the next
	/// stop.
	/// </summary>
	protected abstract void StartItineraryTrackingService();
	protected abstract void StopItineraryTrackingService();
	
	/// <summary>
	/// Ignores a null notification. Any exception from showing is logged and not rethrown, so the
	/// fire-and-forget callers never see failures from this step. An active app gets a dialog,
	/// awaited until dismissed; otherwise the platform shows a system notification.
	/// </summary>
	private async Task ShowNotification(Notification notification)
	{
		Log($"[ShowNotification]");
		try
		{
			if (notification == null)
			{
				return;
			}

			if (IsAppActive)
			{
				await ShowInAppNotification(notification);
			}
			else
			{
				ShowOutOfAppNotification(notification);
			}

			Log($"[ShowNotification]. Finish");
		}
		catch (Exception ex)
		{
			Log($"[ShowNotification]. Failed to show notification. Exception: [{ex}]");
		}
	}

	protected abstract void ShowOutOfAppNotification(Notification data);

	/// <summary>
	/// A single bus stop reuses the start-stop title and always carries schedule data, so the
	/// in-app dialog offers to review arrivals.
	/// </summary>
	private Notification GetBusStopNotification(BusStop busStop, string extraData = null)
	{
		Log($"[GetBusStopNotification]. StopDetails: {busStop?.StopDetails?.DisplayNameWithStopCode}");
		var title = GetNotificationTitle(ItineraryStopType.StartStop);
		var message = GetNotificationMessage(busStop, extraData);

		return new Notification
		{
			Title = title,
			Message = message,
			StopSchedule = new StopScheduleMeta()
			{
				StopId = busStop.StopId,
				RouteId = busStop.StopDetails?.RouteId,
				Cardinal = busStop.StopDetails?.Cardinal
			}
		};
	}

	#region BusStop

	/// <summary>
	/// Platform hooks for the bus-stop and recent-stop native services. SetupNotificationSettings
	/// runs before every start of tracking.
	/// </summary>
	protected abstract void StartBusStopTrackingService();
	protected abstract void StopBusStopTrackingService();
	protected abstract void RestartRecentStopsMonitoringService(bool force);
	protected abstract void StopRecentStopsTrackingService();

	public abstract void SetupNotificationSettings();

	#endregion

	/// <summary>
	/// Finds the tracked stop by id inside Stops instead of returning TrackingStop itself, so the
	/// result is a list element that IndexOf in UpdateCurrentItineraryStop can locate. When ids
	/// repeat, the first match wins.
	/// </summary>
	private ItineraryStop GetCurrentItineraryStop()
	{
		var itineraryStops = Itinerary?.Stops;
		var stopId = Itinerary?.TrackingStop?.StopId;
		Log($"[GetCurrentItineraryStop]. TrackingStopId: {stopId}");

		if (itineraryStops == null || string.IsNullOrEmpty(stopId))
		{
			return null;
		}

		return itineraryStops.FirstOrDefault(r => r?.StopId == stopId);
	}

	/// <summary>
	/// The bound is inclusive, so a distance of exactly 5.0 m counts as in range for walking.
	/// </summary>
	private bool IsStopInRange(Coordinates stopLocation, Coordinates userLocation, bool isWalking, DateTime? createdAt)
	{
		Log($"[IsStopInRange]. StopLocation: {stopLocation?.Latitude},{stopLocation?.Longitude}; UserLocation: {userLocation?.Latitude},{userLocation?.Longitude}");

		var distanceToStop = userLocation.DistanceTo(stopLocation);
		var distanceToStopRange = isWalking ? DistanceToStopForWalking : DistanceToStopForPublicTransit;
		Log($"[IsStopInRange]. DistanceToStopForWalking: {DistanceToStopForWalking}; DistanceToStopForPublicTransit: {DistanceToStopForPublicTransit};");

		Log($"[IsStopInRange]. DistanceToStop: {distanceToStop} m; isWalkingLeg: {isWalking};");
		var isStopInRange = distanceToStop <= distanceToStopRange;

		Log($"[IsStopInRange]. isStopInRange: {isStopInRange}; distanceToStop: {distanceToStop}; distanceToStopRange: {distanceToStopRange}");

		return isStopInRange;
	}

	/// <summary>
	/// For stops S0, S1, S2 with S1 tracked, index 1 is less than 2, so S2 becomes tracked. With S2
	/// tracked, index 2 is not less than 2, so tracking is cancelled. Vibration resets to None so
	/// the next stop's pulse starts from scratch.
	/// </summary>
	private void UpdateCurrentItineraryStop()
	{
		Log($"[UpdateCurrentItineraryStop]");

		var stops = Itinerary.Stops;
		var currentItineraryStop = GetCurrentItineraryStop();
		if (currentItineraryStop == null)
		{
			Log($"[UpdateCurrentItineraryStop]. Return; currentItineraryStop == null");
			return;
		}

		var currentIndex = stops.IndexOf(currentItineraryStop);

		// Update NextItineraryStop 
		ItineraryStop nextItineraryStop = null;
		var isNextStopExist = currentIndex < stops.Count - 1;
		Log($"[UpdateCurrentItineraryStop]. isNextStopExist: {isNextStopExist}");
		if (isNextStopExist)
		{
			StopItineraryTrackingService();
			Log($"[UpdateCurrentItineraryStop]. StopItineraryTrackingService");

			var nextIndex = currentIndex + 1;
			nextItineraryStop = stops[nextIndex];
			Itinerary.TrackingStop = nextItineraryStop;
			ApplyVibrationMode(true, VibrationType.None);
			SaveState();

			Log($"[UpdateCurrentItineraryStop] nextIndex: {nextIndex}; StopId: {nextItineraryStop?.StopId}; SBeaconId: {nextItineraryStop?.Beacon?.SBeaconId ?? "No Beacon!"}");
			Log($"[UpdateCurrentItineraryStop] StopLocation: {nextItineraryStop?.StopLocation?.Latitude},{nextItineraryStop?.StopLocation?.Longitude}");
			Log($"[UpdateCurrentItineraryStop] Name: {nextItineraryStop?.StopDetails?.DisplayNameWithStopCode}; RouteName: {nextItineraryStop?.StopDetails?.RouteName}; RouteId: {nextItineraryStop?.StopDetails?.RouteId}; RouteDirection:{nextItineraryStop?.StopDetails?.RouteDirection}");
			Log($"[UpdateCurrentItineraryStop] VibrationMode: {Itinerary.VibrationMode};");

			StartItineraryTrackingService();
			Log($"[UpdateCurrentItineraryStop]. StartItineraryTrackingService");
		}
		else
		{
			Log($"[UpdateCurrentItineraryStop]. CancelItineraryTracking");
			CancelItineraryTracking();
		}
		Log($"[UpdateCurrentItineraryStop]. Finish");
	}

	/// <summary>
	/// A final stop gets no schedule data, so the in-app notification is a plain dismiss dialog
	/// instead of an offer to review arrivals.
	/// </summary>
	private Notification GetItineraryNotification(ItineraryStop itineraryStop, string extraData = null)
	{
		Log($"[GetItineraryNotification]. StopDetails: {itineraryStop?.StopDetails?.DisplayNameWithStopCode}");
		var title = GetNotificationTitle(itineraryStop.Type);
		var message = GetNotificationMessage(itineraryStop, extraData);

		bool isFinalStop = itineraryStop.Type == ItineraryStopType.FinalStop;
		Notification notification = new Notification
		{
			Title = title,
			Message = message,
			StopSchedule = isFinalStop ? null : new StopScheduleMeta()
			{
				StopId = itineraryStop.StopId,
				RouteId = itineraryStop.StopDetails?.RouteId,
				Cardinal = itineraryStop.StopDetails?.Cardinal
			}
		};

		return notification;
	}

	/// <summary>
	/// Any other stop type gives a null title.
	/// </summary>
	private string GetNotificationTitle(ItineraryStopType itineraryStopType)
	{
		switch (itineraryStopType)
		{
			case ItineraryStopType.StartStop:
				return AppStrings.TrackingItineraryStartStopNotification;

			case ItineraryStopType.TransferStop:
				return AppStrings.TrackingItineraryTransferStopNotification;

			case ItineraryStopType.FinalStop:
				return AppStrings.TrackingItineraryFinalStopNotification;
		}

		return null;
	}

	private string GetNotificationMessage(BaseTrackingStop baseNotificationStop, string extraData = null)
	{
		// Arrival text goes on its own line. For example, extra "X" becomes "\nX", while null or
		// empty becomes an empty string, so the format never shows a stray newline.
		extraData = string.IsNullOrEmpty(extraData) ? string.Empty : "\n" + extraData;
		return string.Format(AppStrings.TrackingNotificationMessageFormat, baseNotificationStop.StopDetails.StopName, extraData);
	}

	/// <summary>
	/// Without schedule data the dialog can only be dismissed. With it, confirming opens the
	/// arrivals screen for that stop, route and cardinal.
	/// </summary>
	private async Task ShowInAppNotification(Notification data)
	{
		Log("Show in-app notification");
		if (data == null)
		{
			return;
		}

		if (data.StopSchedule == null)
		{
			await _dialogService.Show(data.Message, data.Title, AppStrings.Dismiss);
		}
		else
		{
			var confirmation = await _dialogService.Confirm(
				data.Message,
				data.Title,
				AppStrings.TrackingReviewArrivals,
				AppStrings.Dismiss);

			if (confirmation)
			{
				ReviewArrivals(data.StopSchedule, false);
			}
		}
	}

	/// <summary>
	/// An empty tracked stop id always yields false. If tracking was on it is cancelled first, and
	/// the check then reads the replaced settings, which are off.
	/// </summary>
	private bool ValidateItineraryTracking()
	{
		Log("[ValidateItineraryTracking]. Start");

		var isTrackingStopEmpty = string.IsNullOrEmpty(Itinerary?.TrackingStop?.StopId);
		Log($"[ValidateItineraryTracking]. isTrackingStopEmpty: {isTrackingStopEmpty}");
		if (isTrackingStopEmpty)
		{
			Log($"[ValidateItineraryTracking]. CancelItineraryTracking");

			CancelItineraryTracking();
		}

		var isTrackingOn = Itinerary?.IsTrackingOn ?? false;
		Log($"[ValidateItineraryTracking]. isTrackingOn: {isTrackingOn}");

		return isTrackingOn;
	}

	/// <summary>
	/// Writes a snapshot of all three current settings objects under one key, so every mode is
	/// saved whichever one changed.
	/// </summary>
	private void SaveState()
	{
		if (_initialized == false)
		{
			return;
		}

		var notificationsState = new NotificationsState
		{
			Itinerary = Itinerary,
			BusStop = BusStop,
			RecentStops = RecentStops,
		};
		_settingsService.SetSetting(NotificationsStateKey, notificationsState);
	}

	/// <summary>
	/// Messages are logged at Trace level, so they appear only when Trace is enabled for this
	/// logger's category.
	/// </summary>
	protected void Log(string message)
	{
		Logger.LogTrace(message);
	}
}
