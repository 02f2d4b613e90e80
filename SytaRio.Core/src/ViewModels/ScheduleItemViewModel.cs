/*
 * Describes one cell of a schedule grid, either a stop name or an arrival time, with row flags for
 * styling.
 */
using MvvmCross.ViewModels;
using System;
using SytaRio.Core.Entities;

namespace SytaRio.Core.ViewModels;

public class ScheduleItemViewModel : MvxNotifyPropertyChanged
{
    private bool _isSelected;
    public bool IsFirstRow { get; }
    public bool IsLastRow { get; }
    public bool IsOddRow { get; }
    public bool IsTime { get; }
    public bool IsStop { get; }
    public bool IsAfterNoon { get; }
    public int Column { get; }
    public int Row { get; }
    public string Label { get; }
    public Stop? Stop { get; }
    public bool IsSelected { get => _isSelected; set => SetProperty(ref _isSelected, value); }

    /// <summary>
    /// With rowNumber 5, row 0 is first, row 4 is last, and rows 1 and 3 are odd.
    /// </summary>
    private ScheduleItemViewModel(int column, int row, int rowNumber)
    {
        Column = column;
        Row = row;
        IsFirstRow = row == 0;
        IsLastRow = row == rowNumber - 1;
        IsOddRow = row % 2 > 0;
    }
    public ScheduleItemViewModel(int column, int row, int rowNumber, DateTime? arrival, bool displayMeridiemFormat) : this(column, row, rowNumber)
    {
        IsTime = true;
        // The h pattern gives a 12-hour hour, so 13:05 reads 1:05, or 1:05 pm with the meridiem
        // flag under an English culture; a missing arrival shows a dash.
        Label = arrival == null ? "-" : arrival.Value.ToString(displayMeridiemFormat ? "h:mm tt" : "h:mm").ToLower();
        // Separates afternoon times when no designator is shown.
        IsAfterNoon = arrival != null && arrival.GetValueOrDefault().Hour >= 12;
    }
    public ScheduleItemViewModel(int column, int row, int rowNumber, Stop stop) : this(column, row, rowNumber)
    {
        IsStop = true;
        Stop = stop;
        Label = stop.DisplayNameWithStopCode;
    }
}
