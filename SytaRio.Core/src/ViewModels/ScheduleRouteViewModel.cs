/*
 * Wraps a Route for a selectable list, copying its id, a display name and its direction variants.
 */
using MvvmCross.ViewModels;
using System.Collections.Generic;
using SytaRio.Core.Entities;

namespace SytaRio.Core.ViewModels;

public class ScheduleRouteViewModel : MvxNotifyPropertyChanged
{
    private bool _isSelected;
    private Route _route;
    public string Id { get; }
    public string Name { get; }
    public Route Route => _route;
    public List<DirectionVariantSimple> DirectionVariants { get; }
    public bool IsSelected { get => _isSelected; set => SetProperty(ref _isSelected, value); }
    /// <summary>
    /// A null route leaves every property unset. Name joins the route number and long name, so 12
    /// and Harbor Loop give 12 Harbor Loop.
    /// </summary>
    public ScheduleRouteViewModel(Route route)
    {
        if (route == null)
        {
            return;
        }
        _route = route;
        Id = _route.RouteId;
        Name = $"{_route.RouteNumber} {_route.LongName}";
        DirectionVariants = _route.DirectionVariants;
        RaiseAllPropertiesChanged();
    }
}
