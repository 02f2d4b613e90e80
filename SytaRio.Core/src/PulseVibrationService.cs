/*
 * Plain data carriers. One holds a notification's title, message and optional schedule reference.
 * Another holds that schedule's stop, route and cardinal identifiers. A third holds a pulse
 * vibration snapshot.
 */
using ALVETRA.Xamarin.Core.Services.Interfaces;
using Microsoft.Extensions.Logging;
using MvvmCross.Plugin.Messenger;
using SytaRio.Core.Entities;
using MvvmCross;
using SytaRio.Core.Helpers;
using System.Runtime.CompilerServices;
using SytaRio.Core.Services;

namespace SytaRio.Core
{
    public class Notification
    {
        public string? Title { get; set; }
        public string? Message { get; set; }
        public StopScheduleMeta? StopSchedule { get; set; }
    }

    public class StopScheduleMeta
    {
        public string? StopId { get; set; }
        public string? RouteId { get; set; }
        public string? Cardinal { get; set; }
    }

    /// <summary>
    /// Combines beacon range, id and accuracy with a location-update flag and an optional user
    /// position.
    /// </summary>
    public class PulseVibrationMeta
    {
        public bool IsBeaconInRange { get; set; }
        public string? BeaconId { get; set; }
        public double? BeaconAccuracy { get; set; }
        public bool IsLocationUpdate { get; set; }
        public Coordinates? UserLocation { get; set; }
    }
}
