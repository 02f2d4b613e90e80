/*
 * Runs background beacon monitoring for the user's recent stops as a lazily created singleton. It
 * turns on when RecentStops tracking is on and takes its beacon list from those stops. Each found
 * beacon is logged to analytics and triggers a recent-stop notification.
 */
using System.Collections.Generic;
using System.Linq;
using MvvmCross;
using SytaRio.Core;
using SytaRio.Core.Entities;
using SytaRio.Core.Services.Contracts;

namespace SytaRio.iOS
{
    public class RecentStopsMonitoringService : BaseBackgroundMonitoringService
    {
        private static RecentStopsMonitoringService _instance;
        public static RecentStopsMonitoringService Instance => _instance ?? (_instance = new RecentStopsMonitoringService());

        private ITrackingService _trackingService;

        protected override bool IsMonitoringOn => _trackingService?.RecentStops?.IsTrackingOn == true;
        /// <summary>
        /// Null when RecentStops or Stops is null; otherwise the list has one entry per stop, in
        /// stop order.
        /// </summary>
        protected override List<Beacon> BeaconsMeta => _trackingService?.RecentStops?.Stops?.Select(r => r.Beacon).ToList();
        protected override string ProximityUuid => _trackingService?.BeaconsSettings?.IBeaconUUID;
        
        protected override bool IsServiceAllowed => _trackingService?.IsTrackingModeAvailable == true;

        private RecentStopsMonitoringService()
        {
            _trackingService = Mvx.IoCProvider.Resolve<ITrackingService>();
            _trackingService.Initialize();
        }

        /// <summary>
        /// Runs for every found beacon, with no filtering, and always ends by showing the recent
        /// bus stop notification.
        /// </summary>
        protected override void BeaconFound(string sBeaconId)
        {
            Log($"BeaconFound. sId: {sBeaconId}");

            var firebaseService = Mvx.IoCProvider.Resolve<IFirebaseService>();
            firebaseService.TrackBeacon(sBeaconId, "track_recent_stop");
            
            _trackingService.ShowRecentBusStopNotification(sBeaconId);
        }
    }
}
