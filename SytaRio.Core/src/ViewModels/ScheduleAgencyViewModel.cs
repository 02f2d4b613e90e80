/*
 * Bindable agency entry with an id, a name and a selection flag, each raising a change
 * notification through SetProperty.
 */
using MvvmCross.ViewModels;
using SytaRio.Core.Entities;

namespace SytaRio.Core.ViewModels;

public class ScheduleAgencyViewModel : MvxNotifyPropertyChanged
{
    private bool _isSelected;
    private string? _id;
    private string? _name;
    public bool IsSelected { get => _isSelected; set => SetProperty(ref _isSelected, value); }
    public string? Id { get => _id; set => SetProperty(ref _id, value); }
    public string? Name { get => _name; set => SetProperty(ref _name, value); }
}
