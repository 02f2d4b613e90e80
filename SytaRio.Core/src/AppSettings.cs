/*
 * Holds the rider's settings as plain settable properties with no logic of their own. Default
 * gives a fresh install's starting values, which are each property's type default.
 */
using System.Collections.Generic;
using ALVETRA.Xamarin.Core.Helpers;
using SytaRio.Core.Entities;

namespace SytaRio.Core
{
    /// <summary>
    /// The rider's persisted settings and remembered choices.
    /// </summary>
    public class AppSettings : BaseAppSettings
    {
        public string InstallationId { get; set; }

        public bool IsPulseVibrationEnabled { get; set; }
        public bool IsOfflineVibrationEnabled { get; set; }

        public bool IsZipCarsEnabled { get; set; }
        public bool IsHertzCarsEnabled { get; set; }
        public bool IsCars2GoEnabled { get; set; }
        public bool IsCapitalBikesEnabled { get; set; }

        public bool TripIsMetroDisabled { get; set; }
        public bool TripIsBusDisabled { get; set; }
        /// <summary>
        /// A fresh install leaves this at the enum's zero value.
        /// </summary>
        public TripMinimizeType TripMinimize { get; set; }

        public MapViewSettings LastMapView { get; set; }
        public Coordinates UserLocation { get; set; }

        /// <summary>
        /// Collections start null, not empty, so code that reads them must check for null first.
        /// </summary>
        public List<StopDetails> Recent20Stops { get; set; }
        public Dictionary<string, RecentRoute> RecentViewedRoutes { get; set; }
        public List<Route> RecentSchedules { get; set; }
        public StopScheduleMeta StopScheduleMeta { get; set; }

        public List<TipType> ShownTips { get; set; }
        public bool TutorialWasShown { get; set; }

        public bool ShouldRestoreInitTokens { get; set; }
        public string UserFullName { get; set; }
        public string UserEmail { get; set; }

        public NotificationHubRegistration SuccessfulRegistration { get; set; }
        public NotificationHubRegistration FailedRegistration { get; set; }

        /// <summary>
        /// The three Requested flags start false on a fresh install.
        /// </summary>
        public bool LocationPermissionRequested { get; set; }
        public bool NotificationPermissionRequested { get; set; }
        public bool BluetoothPermissionRequested { get; set; }

        /// <summary>
        /// Settings of a fresh install.
        /// </summary>
        public static AppSettings Default()
        {
            // No property is set here: flags are false, strings and collections are null, and
            // InstallationId stays null until something assigns it.
            return new AppSettings();
        }
    }
}
