/*
 * Bindable arrival entry holding an id, a name and a time, plus selection and first/last flags.
 * Each setter raises a change notification through SetProperty, which MvvmCross skips when the
 * value is unchanged.
 */
using MvvmCross.ViewModels;
using System;
using SytaRio.Core.Entities;

namespace SytaRio.Core.ViewModels;

public class ScheduleArrivalViewModel : MvxNotifyPropertyChanged
{
    private bool _isSelected;
    private bool _isFirst;
    private bool _isLast;
    private string? _id;
    private string? _name;
    private DateTime _time;
    public bool IsSelected { get => _isSelected; set => SetProperty(ref _isSelected, value); }
    public bool IsFirst { get => _isFirst; set => SetProperty(ref _isFirst, value); }
    public bool IsLast { get => _isLast; set => SetProperty(ref _isLast, value); }
    public string? Id { get => _id; set => SetProperty(ref _id, value); }
    public string? Name { get => _name; set => SetProperty(ref _name, value); }
    public DateTime Time { get => _time; set => SetProperty(ref _time, value); }
}
