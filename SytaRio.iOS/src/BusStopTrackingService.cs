/*
 * Specializes BaseTrackingService to track a single bus stop. The stop's beacon comes from
 * ITrackingService.BusStop and the UUID from BeaconsSettings. The pulse vibration setting chooses
 * what each event does. With it on, location fixes and ranging results go to
 * ValidatePulseVibration. With it off, location fixes go to ValidateBusStopByLocation and found
 * beacons go to ValidateBusStopByBeacon.
 */
using CoreLocation;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using System.Collections.Generic;
using SytaRio.Core;
using SytaRio.Core.Entities;
using SytaRio.Core.Services.Contracts;

namespace SytaRio.iOS
{
    public class BusStopTrackingService : BaseTrackingService
    {
        private static BusStopTrackingService? _instance;
        private readonly bool IsItineraryMode;
        private ITrackingService? _trackingService;
        private ISettingsService<AppSettings>? _settingsService;
        /// <summary>
        /// The single shared instance. Its constructor resolves the services and initializes the
        /// tracking service on first access.
        /// </summary>
        public static BusStopTrackingService Instance => _instance ??= new();

        /// <summary>
        /// Read from settings on each access, so a change applies to the next event.
        /// </summary>
        private bool IsPulseVibrationEnabled => _settingsService!.Settings.IsPulseVibrationEnabled;
        private Beacon? StopBeacon => _trackingService?.BusStop?.TrackingStop?.Beacon;

        protected override bool IsLocationTrackingOn => IsBeaconMonitoringOn; // assumption - to get user location when Beacons are being monitored
        protected override float LocationDistanceFilter => 0.2f; // Natively min distance is 1 meter, so we will filter by +-1 after our validation
        protected override bool IsBeaconMonitoringOn => _trackingService?.BusStop?.IsTrackingOn ?? false;
        protected override bool IsBeaconRangingOn => IsBeaconMonitoringOn && IsPulseVibrationEnabled; // Pulsing & RangingBeacons always come together
        protected override bool IsServiceAllowed => _trackingService?.IsTrackingModeAvailable ?? false;
        /// <summary>
        /// Builds a new one-item list on each access. With no stop beacon it returns null, which
        /// makes beacon tracking stop.
        /// </summary>
        protected override List<Beacon>? BeaconsMeta => StopBeacon is Beacon stopBeacon ? new List<Beacon> { stopBeacon } : null;
        protected override string? ProximityUuid => _trackingService?.BeaconsSettings?.IBeaconUUID;

        private BusStopTrackingService()
        {
            _settingsService = Mvx.IoCProvider.Resolve<ISettingsService<AppSettings>>();
            _trackingService = Mvx.IoCProvider.Resolve<ITrackingService>();
            _trackingService.Initialize();
        }

        protected override void LocationUpdated(Coordinates location)
        {
            Log($"LocationUpdated. location: {location}");

            if (IsPulseVibrationEnabled)
            {
                var pulseVibrationMeta = new PulseVibrationMeta
                {
                    UserLocation = location,
                    IsLocationUpdate = true,
                };
                _trackingService!.ValidatePulseVibration(IsItineraryMode, pulseVibrationMeta);
            }
            else
            {
                _trackingService!.ValidateBusStopByLocation(location);
            }
        }

        protected override void BeaconInRange(string sBeaconId, CLBeacon? iBeacon)
        {
            Log($"InRange. sId: {sBeaconId}; iB:{iBeacon?.Major}_{iBeacon?.Minor}; p: {iBeacon?.Proximity}; d: {iBeacon?.Accuracy}");

            // Without pulse vibration, ranged beacons are only logged.
            if (IsPulseVibrationEnabled && iBeacon != null)
            {
                var pulseVibrationMeta = new PulseVibrationMeta
                {
                    BeaconAccuracy = iBeacon.Accuracy,
                    BeaconId = sBeaconId,
                    IsBeaconInRange = true,
                };
                _trackingService!.ValidatePulseVibration(IsItineraryMode, pulseVibrationMeta);
            }
        }
        protected override void BeaconInNearRange(string sBeaconId, CLBeacon? iBeacon)
        {
            Log($"InNearRange. sId: {sBeaconId}; iB:{iBeacon?.Major}_{iBeacon?.Minor} , p: {iBeacon?.Proximity}");
        }

        protected override void BeaconFound(string sBeaconId, CLRegionState regionState)
        {
            Log($"BeaconFound. sId: {sBeaconId}; state: {regionState}");
            // Every found beacon is reported under "track_stop" regardless of the setting.
            Mvx.IoCProvider.Resolve<IFirebaseService>().TrackBeacon(sBeaconId, "track_stop");

            // With pulse vibration on, arrival is handled by the ranging updates in BeaconInRange
            // instead.
            if (!IsPulseVibrationEnabled)
            {
                _trackingService!.ValidateBusStopByBeacon(sBeaconId);
            }
        }
    }
}
