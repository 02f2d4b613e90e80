/*
 * Configures the shared tracking service base class for bus stop tracking, with settings read from
 * ITrackingService and the app settings. Beacon monitoring, and therefore location tracking,
 * follows BusStop.IsTrackingOn. Ranging also needs pulse vibration enabled. When pulse vibration
 * is enabled, location and ranging updates both go to ValidatePulseVibration in non-itinerary
 * mode. Otherwise location updates and region-found events validate the stop directly.
 * InitializeTrackingService must run before the settings-based properties are read, because they
 * dereference _settingsService with the null-forgiving operator.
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
    public class BusStopTrackingService : BaseTrackingService
    {
        /// <summary>
        /// Passed to ValidatePulseVibration so that the shared tracking service treats these
        /// updates as bus stop updates rather than itinerary updates.
        /// </summary>
        readonly bool IsItineraryMode = false;

        ITrackingService? _trackingService;
        ISettingsService<AppSettings>? _settingsService;

        bool IsPulseVibrationEnabled => _settingsService!.Settings!.IsPulseVibrationEnabled;

        Beacon? StopBeacon => _trackingService?.BusStop?.TrackingStop?.Beacon;

        /// <summary>
        /// Location tracking is tied to beacon monitoring, so both switch on and off together.
        /// </summary>
        protected override bool IsLocationTrackingOn => IsBeaconMonitoringOn;
        /// <summary>
        /// Fixed fine-grained filters for bus stop tracking, whatever the pulse vibration setting.
        /// </summary>
        protected override float LocationDistanceFilter => 0.2f;
        protected override long LocationTimeFilter => 1000;

        protected override bool IsBeaconMonitoringOn => _trackingService?.BusStop?.IsTrackingOn ?? false;
        protected override bool IsBeaconRangingOn => IsBeaconMonitoringOn && IsPulseVibrationEnabled;

        protected override bool IsServiceAllowed => _trackingService?.IsTrackingModeAvailable ?? false;
        /// <summary>
        /// At most one beacon is watched, the current tracking stop's beacon. When there is no stop
        /// beacon, null is returned rather than an empty list.
        /// </summary>
        protected override List<Beacon>? BeaconsMeta => StopBeacon is not null ? new List<Beacon> { StopBeacon } : null;
        protected override string? ProximityUuid => _trackingService?.BeaconsSettings?.IBeaconUUID;

        protected override void InitializeTrackingService()
        {
            _settingsService = Mvx.IoCProvider!.Resolve<ISettingsService<AppSettings>>();
            _trackingService = Mvx.IoCProvider!.Resolve<ITrackingService>();
            // Initialize is called here, after the tracking service has been resolved.
            _trackingService.Initialize();
        }

        protected override void TrackingServiceStopped()
        {
            _trackingService!.CancelBusStopTracking();
        }

        protected override void LocationUpdated(Coordinates? location)
        {
            Log($"LocationUpdated. location: {location}");

            // In pulse vibration mode a location fix feeds the pulse check, and the plain
            // location-based stop validation is skipped.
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
                _trackingService!.ValidateBusStopByLocation(location);
            }
        }

        protected override void BeaconInRange(string sBeaconId, AltBeacon.Beacon.Beacon? beacon)
        {
            Log($"InRange. sId: {sBeaconId}; iB:{beacon?.Id2}_{beacon?.Id3}; d: {beacon?.Distance}");

            // Ranging results are used only for pulse vibration. Without it, or without a ranged
            // beacon, they are only logged.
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

            // Each region-found event is reported with the "track_stop" label, whatever the mode.
            Mvx.IoCProvider!.Resolve<IFirebaseService>().TrackBeacon(sBeaconId, "track_stop");

            // In pulse vibration mode the stop is validated through ranging instead, so the found
            // event does not validate it here.
            if (!IsPulseVibrationEnabled)
            {
                _trackingService!.ValidateBusStopByBeacon(sBeaconId);
            }
        }
    }
}
