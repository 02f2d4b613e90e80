/*
 * Holds the map and tab state that several screens bind to: whether the map follows the user,
 * bus-stop tracking, area radius, selected tab, bottom sheet height, camera position and current
 * journey. Each setter stores its value through the base class's SetProperty. MoveMap is the one
 * method with side effects: it turns off live following, builds a new camera position, and hands
 * that same object to both the bindable property and the settings' last map view.
 */
using ALVETRA.Xamarin.Core.Entities;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using Microsoft.Extensions.Logging;
using MvvmCross;
using System.Runtime.CompilerServices;
using SytaRio.Core.ViewModels.Items;

namespace SytaRio.Core
{
    /// <summary>
    /// Shared, bindable UI state for map and tabs.
    /// </summary>
    public class BindableDataService : BaseObject, IBindableDataService
    {
        private bool _followUserOnMap;
        /// <summary>
        /// Bus-stop tracking starts enabled, while following the user starts off.
        /// </summary>
        private bool _canTrackBusStop = true;
        /// <summary>
        /// The default area radius is 500 meters.
        /// </summary>
        private int _currentAreaRadiusMeters = 500;
        private int _selectedTabIndex;
        private float _currentBottomSheetHeight;
        private MapCameraPosition _mapCameraPosition;
        private JourneyItemViewModel? _currentJourney;


        /// <summary>
        /// Both the logger and settings are resolved from the Mvx container when the instance is
        /// built, so the container must be ready before this service is created.
        /// </summary>
        private ILogger Logger { get; } = Mvx.IoCProvider.Resolve<ILoggerFactory>().CreateLogger(typeof(BindableDataService));
        private ISettingsService<AppSettings> SettingsService { get; } = Mvx.IoCProvider.Resolve<ISettingsService<AppSettings>>();

        public bool FollowUserOnMap
        {
            get => _followUserOnMap;
            set
            {
                // Logs only real changes.
                if (_followUserOnMap != value)
                {
                    SetProperty(ref _followUserOnMap, value);
                    // The trace line records the new value once per actual change, because the
                    // check above filters repeated values.
                    Logger.LogTrace($"{nameof(FollowUserOnMap)} {value}");
                }
            }
        }

        public bool CanTrackBusStop
        {
            get => _canTrackBusStop;
            set
            {
                SetProperty(ref _canTrackBusStop, value);
            }
        }

        public int SelectedTabIndex
        {
            get => _selectedTabIndex;
            set
            {
                SetProperty(ref _selectedTabIndex, value);
            }
        }

        public int CurrentAreaRadiusMeters
        {
            get => _currentAreaRadiusMeters;
            set
            {
                SetProperty(ref _currentAreaRadiusMeters, value);
            }
        }

        public float CurrentBottomSheetHeight
        {
            get => _currentBottomSheetHeight;
            set
            {
                SetProperty(ref _currentBottomSheetHeight, value);
            }
        }

        public MapCameraPosition MapCameraPosition
        {
            get
            {
                return _mapCameraPosition;
            }
            set
            {
                SetProperty(ref _mapCameraPosition, value);
            }
        }

        public JourneyItemViewModel? CurrentJourney
        {
            get => _currentJourney;
            set
            {
                SetProperty(ref _currentJourney, value);
            }
        }

        /// <summary>
        /// Moves the map and saves the view as the last one used. Live follow mode is turned off;
        /// the follow flag is only stored in the camera position.
        /// </summary>
        public void MoveMap(Coordinates coordinate, bool followUserOnMap = true, int zoom = Common.Constants.DefaultMapZoom,
            [CallerMemberName] string reason = null)
        {
            // Going through the setter means a trace entry is written only if following was on
            // before.
            FollowUserOnMap = false;
            // The chained assignment sets the bindable property first, then saves the same object
            // as LastMapView. For example, MoveMap(c) called from a method named Refresh stores c,
            // the default zoom, a follow flag of true and the reason "Refresh".
            SettingsService.Settings.LastMapView = MapCameraPosition = 
                new MapCameraPosition(coordinate, zoom, followUserOnMap, reason);
        }
    }
}
