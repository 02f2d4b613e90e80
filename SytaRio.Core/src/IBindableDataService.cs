namespace SytaRio.Core;

using System.ComponentModel;
using System.Runtime.CompilerServices;
using MvvmCross.Base;
using MvvmCross.Commands;
using SytaRio.Core.Entities;
using SytaRio.Core.Services;
using SytaRio.Core.ViewModels.Items;

/// <summary>
/// Interface for binding custom data of the application.
/// </summary>
public interface IBindableDataService : INotifyPropertyChanged
{
    /// <summary>
    /// App-wide bindable state shared across views. Consumers react to its PropertyChanged
    /// notifications.
    /// </summary>
    bool FollowUserOnMap { get; set; }

    bool CanTrackBusStop { get; set; }

    /// <summary>
    /// Gets or sets the index of the currently selected tab.
    /// </summary>
    int SelectedTabIndex { get; set; }

    /// <summary>
    /// This is the radius of the nearby-area circle, in meters.
    /// </summary>
    int CurrentAreaRadiusMeters { get; set; }

    /// <summary>
    /// Gets or sets a value indicating the current bottom sheet height of the app.
    /// </summary>
    float CurrentBottomSheetHeight { get; set; }

    /// <summary>
    /// The last camera position, kept so views can restore the map.
    /// </summary>
    MapCameraPosition MapCameraPosition { get; set; }

    /// <summary>
    /// Gets or sets a value indicating the current plan trip item of the app.
    /// </summary>
    JourneyItemViewModel CurrentJourney { get; set; }

    /// <summary>
    /// Moves the map to new coords.
    /// </summary>
    void MoveMap(Coordinates coordinate, bool followUserOnMap = true, int zoom = Common.Constants.DefaultMapZoom, [CallerMemberName] string reason = null!);
}
