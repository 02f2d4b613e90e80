/*
 * Connects itinerary tracking on iOS to BaseTrackingService by overriding the base class's
 * switches and its location and beacon callbacks. It is a lazily created singleton. Each callback
 * passes its data to the shared ITrackingService, and the pulse-vibration setting decides the
 * route. When the setting is on, location updates and ranged beacons go to ValidatePulseVibration.
 * When it is off, ValidateItineraryByLocation and ValidateItineraryByBeacon are used. The
 * constructor resolves its services from the MvvmCross container, so the container must be set up
 * before Instance is first read.
 */
using System.Collections.Generic;
using CoreLocation;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using MvvmCross;
using SytaRio.Core;
using SytaRio.Core.Entities;
using SytaRio.Core.Services.Contracts;

namespace SytaRio.iOS
{
    public class ItineraryTrackingService : BaseTrackingService
    {
        private static ItineraryTrackingService _instance;
        /// <summary>
        /// Built on the first read, which runs the constructor and its IoC resolves.
        /// </summary>
        public static ItineraryTrackingService Instance => _instance ?? (_instance = new ItineraryTrackingService());

        /// <summary>
        /// Never changes from true; it is passed to ValidatePulseVibration so those calls are
        /// marked as itinerary-mode calls.
        /// </summary>
        private readonly bool IsItineraryMode = true;

        private ITrackingService _trackingService;
        private ISettingsService<AppSettings> _settingsService;

        private bool IsPulseVibrationEnabled => _settingsService.Settings.IsPulseVibrationEnabled;

        private Beacon StopBeacon => _trackingService?.Itinerary?.TrackingStop?.Beacon;

        protected override bool IsLocationTrackingOn => _trackingService?.Itinerary?.IsTrackingOn == true;
        /// <summary>
        /// The value is 0.2 with pulse vibration on and 5 otherwise, so location updates come far
        /// more often in pulse mode.
        /// </summary>
        protected override float LocationDistanceFilter => IsPulseVibrationEnabled ? 0.2f : 5f;

        /// <summary>
        /// Beacon monitoring runs exactly when itinerary location tracking runs, while ranging
        /// depends only on the pulse-vibration setting.
        /// </summary>
        protected override bool IsBeaconMonitoringOn => IsLocationTrackingOn;
        protected override bool IsBeaconRangingOn => IsPulseVibrationEnabled;

        protected override bool IsServiceAllowed => _trackingService?.IsTrackingModeAvailable == true;

        /// <summary>
        /// Null when the current tracking stop has no beacon; otherwise a new one-element list is
        /// built on every read.
        /// </summary>
        protected override List<Beacon> BeaconsMeta => StopBeacon != null ? new List<Beacon>
            {
                StopBeacon
            }
            : null;
        protected override string ProximityUuid => _trackingService?.BeaconsSettings?.IBeaconUUID;

        private ItineraryTrackingService()
        {
            _settingsService = Mvx.IoCProvider.Resolve<ISettingsService<AppSettings>>();
            _trackingService = Mvx.IoCProvider.Resolve<ITrackingService>();
            _trackingService.Initialize();
        }

        protected override void LocationUpdated(Coordinates location)
        {
            Log($"LocationUpdated. location: {location}");
       
            // Pulse mode checks vibration against the new location; otherwise the itinerary itself
            // is validated by location.
            if (IsPulseVibrationEnabled)
            {
                var meta = new PulseVibrationMeta
                {
                    UserLocation = location,
                    IsLocationUpdate = true
                };

                _trackingService.ValidatePulseVibration(IsItineraryMode, meta);
            }
            else
            {
                _trackingService.ValidateItineraryByLocation(location);
            }
        }

        protected override void BeaconInRange(string sBeaconId, CLBeacon iBeacon)
        {
            Log($"InRange. sId: {sBeaconId}; iB:{iBeacon?.Major}_{iBeacon?.Minor}; p: {iBeacon?.Proximity}; d: {iBeacon?.Accuracy}");
            
            // Beacons with no CLBeacon are only logged, because the pulse metadata needs its
            // Accuracy.
            if(IsPulseVibrationEnabled && iBeacon != null)
            {
                var meta = new PulseVibrationMeta
                {
                    BeaconAccuracy = iBeacon.Accuracy,
                    BeaconId = sBeaconId,
                    IsBeaconInRange = true
                };
                
                _trackingService.ValidatePulseVibration(IsItineraryMode, meta);
            }
        }

        protected override void BeaconInNearRange(string sBeaconId, CLBeacon iBeacon)
        {
            Log($"InNearRange. sId: {sBeaconId}; iB:{iBeacon?.Major}_{iBeacon?.Minor} , p: {iBeacon?.Proximity}");
        }

        protected override void BeaconFound(string sBeaconId, CLRegionState regionState)
        {
            Log($"BeaconFound. sId: {sBeaconId}; state: {regionState}");

            // Resolved on each call, and the event is tagged "track_itinerary" before any
            // validation runs.
            var firebaseService = Mvx.IoCProvider.Resolve<IFirebaseService>();
            firebaseService.TrackBeacon(sBeaconId, "track_itinerary");

            // In pulse mode a found beacon is only logged and tracked, because pulse checks come
            // from ranging in BeaconInRange.
            if (!IsPulseVibrationEnabled)
            {
                _trackingService.ValidateItineraryByBeacon(sBeaconId);
            }
        }
    }
}
