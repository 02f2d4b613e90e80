/*
 * Shows a single tip whose type, text, title, image and main action title all come from the
 * navigation parameter. The constructor fixes the list of tip types shown as a sheet, and
 * Initialize sets ShowAsSheet from it. ViewDidDisappear passes a null result to the caller's
 * callback on a background task.
 */
using ALVETRA.Xamarin.Core.Services;
using MvvmCross.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Constants = SytaRio.Core.Common.Constants;
namespace SytaRio.Core.ViewModels;

public class TipViewModel : BaseViewModel
{
    public bool ShowAsSheet { get; private set; }
    public TipType TipType { get; private set; }
    public string? MainActionTitle { get; private set; }
    public string? Tip { get; private set; }
    public string? TipTitle { get; private set; }
    public string? TipImage { get; private set; }

    /// <summary>
    /// Tip types in this list are presented as a sheet; any other type sets ShowAsSheet to false.
    /// </summary>
    private readonly List<TipType> _sheetTipTypes;
    private Func<MvvmCross.ViewModels.MvxViewModel, object, Task>? _onCallback;

    public override async Task Initialize()
    {
        await base.Initialize();
        var tipParameter = GetParameter<TipParameter>();
        TipType = tipParameter.TipType;
        MainActionTitle = tipParameter.MainActionTitle;
        Tip = tipParameter.Tip;
        TipTitle = tipParameter.TipTitle;
        TipImage = tipParameter.TipImage;
        ShowAsSheet = _sheetTipTypes.Contains(TipType);
        _onCallback = tipParameter.OnCallback;
    }

    public void ViewDidDisappear()
    {
        // The callback is not cleared after use, so each call to this method invokes it again.
        if (_onCallback is not null)
        {
            _ = Task.Run(async () => await _onCallback(this, null));
        }
    }

    public TipViewModel()
    {
        _sheetTipTypes = new List<TipType>
        {
            TipType.HomeView,
            TipType.RecentStopsView,
            TipType.TicketView,
            TipType.SearchView
        };
    }
}
