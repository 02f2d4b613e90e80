/*
 * Configures the shared tracking service base class for itinerary tracking. It uses the same flow
 * as bus stop tracking, but its switches come from Itinerary.IsTrackingOn and validation goes
 * through the itinerary methods of ITrackingService. Beacon monitoring follows location tracking.
 * Ranging depends only on the pulse vibration setting. The location filters tighten from 5 and
 * 2000 to 0.2 and 1000 when pulse vibration is enabled. InitializeTrackingService must run before
 * the settings-based properties are read, because they dereference _settingsService with the
 * null-forgiving operator.
 */
using System.Collections.Generic;
using AltBeacon.Beacon;
using Android.App;
using SytaRio.Core;
using SytaRio.Core.Entities;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using SytaRio.Core.Services.Contracts;
using MvvmCross;
using Beacon = SytaRio.Core.Entities.Beacon;

namespace SytaRio.Droid
{
    [Service(Exported = false)]
    public class ItineraryTrackingService : BaseTrackingService
    {
        /// <summary>
        /// Passed to ValidatePulseVibration so that the shared tracking service handles these
        /// updates as itinerary updates.
        /// </summary>
        readonly bool IsItineraryMode = true;

        ITrackingService? _trackingService;
        ISettingsService<AppSettings>? _settingsService;

        bool IsPulseVibrationEnabled => _settingsService!.Settings!.IsPulseVibrationEnabled;

        Beacon? StopBeacon => _trackingService?.Itinerary?.TrackingStop?.Beacon;

        /// <summary>
        /// Here location tracking drives beacon monitoring, the reverse of the bus stop service.
        /// </summary>
        protected override bool IsLocationTrackingOn => _trackingService?.Itinerary?.IsTrackingOn ?? false;
        /// <summary>
        /// With pulse vibration enabled, location updates are requested more finely (0.2 and 1000);
        /// otherwise 5 and 2000 are used.
        /// </summary>
        protected override float LocationDistanceFilter => IsPulseVibrationEnabled ? 0.2f : 5f;
        protected override long LocationTimeFilter => IsPulseVibrationEnabled ? 1000 : 2000;

        protected override bool IsBeaconMonitoringOn => IsLocationTrackingOn;
        /// <summary>
        /// Unlike the bus stop service, this does not also require tracking to be on.
        /// </summary>
        protected override bool IsBeaconRangingOn => IsPulseVibrationEnabled;

        protected override bool IsServiceAllowed => _trackingService?.IsTrackingModeAvailable ?? false;
        /// <summary>
        /// Watches only the beacon of the itinerary's current tracking stop, or none when that stop
        /// has no beacon.
        /// </summary>
        protected override List<Beacon>? BeaconsMeta => StopBeacon is not null ? new List<Beacon> { StopBeacon } : null;
        protected override string? ProximityUuid => _trackingService?.BeaconsSettings?.IBeaconUUID;

        protected override void InitializeTrackingService()
        {
            _settingsService = Mvx.IoCProvider!.Resolve<ISettingsService<AppSettings>>();
            _trackingService = Mvx.IoCProvider!.Resolve<ITrackingService>();
            _trackingService.Initialize();
        }

        protected override void TrackingServiceStopped()
        {
            _trackingService!.CancelItineraryTracking();
        }

        protected override void LocationUpdated(Coordinates? location)
        {
            Log($"LocationUpdated. location: {location}");

            // In pulse vibration mode location fixes feed the pulse check instead of the itinerary
            // location validation.
            if (IsPulseVibrationEnabled)
            {
                var pvMeta = new PulseVibrationMeta
                {
                    UserLocation = location,
                    IsLocationUpdate = true,
                };
                _trackingService!.ValidatePulseVibration(IsItineraryMode, pvMeta);
            }
            else
            {
                _trackingService!.ValidateItineraryByLocation(location);
            }
        }

        protected override void BeaconInRange(string sBeaconId, AltBeacon.Beacon.Beacon? beacon)
        {
            Log($"InRange. sId: {sBeaconId}; iB:{beacon?.Id2}_{beacon?.Id3}; d: {beacon?.Distance}");

            // Ranging results only drive the pulse check, and they need a ranged beacon to read
            // its distance.
            if (IsPulseVibrationEnabled && beacon is not null)
            {
                var pvMeta = new PulseVibrationMeta
                {
                    BeaconAccuracy = beacon.Distance,
                    BeaconId = sBeaconId,
                    IsBeaconInRange = true,
                };
                _trackingService!.ValidatePulseVibration(IsItineraryMode, pvMeta);
            }
        }

        protected override void BeaconFound(string sBeaconId, int regionState)
        {
            Log($"BeaconFound. sId: {sBeaconId}; state: {regionState}");

            // Each region-found event is reported with the "track_itinerary" label.
            Mvx.IoCProvider!.Resolve<IFirebaseService>().TrackBeacon(sBeaconId, "track_itinerary");

            // In pulse vibration mode the stop is confirmed through ranging instead, so a found
            // event does not validate it here.
            if (!IsPulseVibrationEnabled)
            {
                _trackingService!.ValidateItineraryByBeacon(sBeaconId);
            }
        }
    }
}
