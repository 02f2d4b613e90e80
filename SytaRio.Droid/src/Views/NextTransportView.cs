/*
 * A fragment that holds a bottom sheet with a transport list, and keeps the list container's
 * height matched to the visible part of the sheet. ConfigureBottomSheet sets up the sheet and
 * attaches slide and state callbacks plus a global layout listener. On each layout pass,
 * MeasureHeights stores the parent and header heights and sizes the list for the current state.
 * While the sheet is being dragged, OnSheetSlide resizes the list from the sheet's top edge.
 * SetState lets callers move the sheet between three states on the main thread, and the refresh
 * menu is registered only while the fragment is resumed.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using CheeseBind;
using Google.Android.Material.BottomSheet;
using Microsoft.Extensions.Logging;
using MvvmCross.Commands;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using System;
using SytaRio.Core;
using SytaRio.Core.Extensions;
using SytaRio.Core.ViewModels;

namespace SytaRio.Droid.Views;

[MvxFragmentPresentation(FragmentContentId = Resource.Id.content, ActivityHostViewModelType = typeof(TabsViewModel), Tag = nameof(NextTransportViewModel))]
public class NextTransportView : BaseFragment<NextTransportViewModel>
{
    /// <summary>
    /// Peek height in dp. It is converted to pixels with the screen density, so at a density of
    /// 2.625 it becomes 210 px.
    /// </summary>
    private const int _minHeightDp = 80;

    [BindView(Resource.Id.bottom_sheet)]
    LinearLayout _bottomSheet;

    [BindView(Resource.Id.listContainer)]
    FrameLayout _listContainer;

    [BindView(Resource.Id.transport_list)]
    MvxRecyclerView _transportList;

    IMenuItem _menuRefreshAction;

    protected override int LayoutResourceId => Resource.Layout.next_transport_view;

    BottomSheetBehavior BottomSheetBehavior { get; set; }
    
    /// <summary>
    /// Both cached sizes stay at 0 until MeasureHeights sees a laid-out parent, and
    /// UpdateListContainerHeight does nothing until then.
    /// </summary>
    private int _headerHeightPixels = 0;
    private int _parentHeightPixels = 0;

    /// <summary>
    /// The empty override means no status-bar inset is applied here. ExpandedOffset uses the
    /// status-bar height instead.
    /// </summary>
    protected override void ApplyStatusBarInset(int statusBarHeight) { }
    
    /// <summary>
    /// The title is read from and written to the toolbar. While the toolbar is null, reads return
    /// null and writes are ignored.
    /// </summary>
    public override string Title { get => Toolbar?.Title; set { if (Toolbar != null) Toolbar.Title = value; } }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        var view = base.OnCreateView(inflater, container, savedInstanceState);

        ConfigureBottomSheet();

        _transportList.SetLayoutManager(new AndroidX.RecyclerView.Widget.LinearLayoutManager(Context));

        var bindingSet = this.CreateBindingSet<NextTransportView, NextTransportViewModel>();
        bindingSet.Bind(this).For(v => v.Title).To(vm => vm.Title).OneWay();
        bindingSet.Apply();

        return view;
    }


   
    public override void OnResume()
    {
        base.OnResume();
        // The menu provider is added on resume and removed on pause, so the refresh item only
        // appears while this fragment is active.
        CurrentActivity.AddMenuProvider(this);
    }

    public override void OnPause()
    {
        base.OnPause();
        CurrentActivity.RemoveMenuProvider(this);
    }

    public override void OnCreateMenu(IMenu menu, MenuInflater inflater)
    {
        base.OnCreateMenu(menu, inflater);

        inflater.Inflate(Resource.Menu.next_transport_stop_options, menu);
        _menuRefreshAction = menu.FindItem(Resource.Id.refresh);
    }

    public override bool OnMenuItemSelected(IMenuItem item)
    {
        if (base.OnMenuItemSelected(item))
            return true;

        if (item.ItemId == Resource.Id.refresh && ViewModel.RefreshArrivals.CanExecute())
        {
            ViewModel.RefreshArrivals.Execute();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Maps EmbeddedViewState to a sheet state and applies it asynchronously on the main thread.
    /// Failures are only logged at trace level.
    /// </summary>
    public void SetState(EmbeddedViewState state)
    {
        if (BottomSheetBehavior == null)
        {
            Logger.LogTrace("NextTransportView.SetState: BottomSheetBehavior is null");
            return;
        }

        MainThreadDispatcher.ExecuteOnMainThreadAsync(() =>
        {
            // The check is repeated because the dispatched action runs later than the first check
            // did.
            if (BottomSheetBehavior == null)
            {
                Logger.LogTrace("NextTransportView.SetState: BottomSheetBehavior is null");
                return;
            }

            try
            {
                switch (state)
                {
                    case EmbeddedViewState.Expanded:
                        BottomSheetBehavior.State = BottomSheetBehavior.StateExpanded;
                        break;
                    case EmbeddedViewState.Half:
                        BottomSheetBehavior.State = BottomSheetBehavior.StateHalfExpanded;
                        break;
                    case EmbeddedViewState.Minimized:
                        BottomSheetBehavior.State = BottomSheetBehavior.StateCollapsed;
                        break;
                }
            }
            catch (ObjectDisposedException ex)
            {
                Logger.LogTrace($"{nameof(NextTransportView)}.{nameof(SetState)}: View was disposed - {ex.Message}");
            }
            catch (Exception ex)
            {
                Logger.LogTrace($"{nameof(NextTransportView)}.{nameof(SetState)}: Error setting state - {ex.Message}");
            }
            
        });
    }

    void ConfigureBottomSheet()
    {
        BottomSheetBehavior = BottomSheetBehavior.From(_bottomSheet);

        // Set the initial state and dimensions of the bottom sheet
        float density = Resources.DisplayMetrics.Density;
        
        // Configure bottom sheet behavior
        BottomSheetBehavior.FitToContents = false; // We want control over partial states
        // Without hiding, the sheet can never be swiped below its peek height.
        BottomSheetBehavior.Hideable = false;
        
        // Set initial state to show the pill at peek height by default
        BottomSheetBehavior.State = BottomSheetBehavior.StateCollapsed;
        
        // Set the half expanded ratio to show the tabs
        BottomSheetBehavior.HalfExpandedRatio = 0.4f; // Show the tabs in half-expanded mode

        // With a peek of 210 px, the collapsed sheet shows 210 px of content.
        BottomSheetBehavior.PeekHeight = (int)(_minHeightDp * density);
        // Full expansion stops below the status bar instead of covering it.
        BottomSheetBehavior.ExpandedOffset = WindowInsetsHelper.GetStatusBarHeight(Activity);

        var sheetCallback = new BottomSheetCallbackListener();
        sheetCallback.Slide += this.OnSheetSlide;
        sheetCallback.StateChanged += this.OnSheetStateChanged;
        BottomSheetBehavior.AddBottomSheetCallback(sheetCallback);

        // The listener runs on every layout pass, so the cached heights follow size changes such
        // as rotation.
        _bottomSheet.ViewTreeObserver.AddOnGlobalLayoutListener(new GlobalLayoutListener(this));
    }

    void OnSheetSlide(View view, float expandedRatio)
    {
        // The visible sheet height is the parent height minus the sheet's top. With a parent of
        // 2000 and a top of 1200, 800 px are visible.
        UpdateListContainerHeight(_parentHeightPixels - view.Top);
    }

    void OnSheetStateChanged(View view, int newState)
    {
        // Any resting state other than expanded, such as collapsed or half expanded, clears the
        // selected stop.
        if (newState != BottomSheetBehavior.StateExpanded && newState != BottomSheetBehavior.StateDragging && newState != BottomSheetBehavior.StateSettling)
        {
            ViewModel.ResetSelectedStop();
        }
    }

    void MeasureHeights()
    {
        // Measuring waits until both the parent and the list container have been laid out with
        // positive sizes.
        if (_bottomSheet.Parent is not View parent || parent.Height <= 0 || _listContainer.Top <= 0)
        {
            return;
        }
        
        // Every state will evaluate to a "visible sheet" height which will allow us to regulate the list container proportionally
        // This will have an offset from the status bar height.
        _parentHeightPixels = parent.Height;
        // Everything above the list container counts as header, and that space is taken from the
        // visible sheet height.
        _headerHeightPixels = _listContainer.Top;
        
        // State deltas
        var collapsed = BottomSheetBehavior.PeekHeight;
        // With a 2000 px parent: collapsed is 210 px, half expanded is 2000 × 0.4 = 800 px, and
        // expanded is 2000 minus the status-bar offset, for example 63, giving 1937 px.
        var halfExpanded = (int)(_parentHeightPixels * BottomSheetBehavior.HalfExpandedRatio);
        var expanded = _parentHeightPixels - BottomSheetBehavior.ExpandedOffset;

        // Any state other than expanded or half expanded, including dragging, falls back to the
        // collapsed height.
        var listContainerVisibleHeight = BottomSheetBehavior.State switch
        {
            BottomSheetBehavior.StateExpanded => expanded,
            BottomSheetBehavior.StateHalfExpanded => halfExpanded,
            _ => collapsed
        };
        
        UpdateListContainerHeight(listContainerVisibleHeight);
    }

    void UpdateListContainerHeight(int visibleSheetHeight)
    {
        if (_parentHeightPixels <= 0 || _headerHeightPixels <= 0)
        {
            return;
        }

        // With a visible height of 800 and a header of 150, the list gets 650 px. A header taller
        // than the sheet gives 0 and never a negative value.
        var listContainerHeight = Math.Max(0, visibleSheetHeight - _headerHeightPixels);
        
        var layoutParams = _listContainer.LayoutParameters!;

        // Setting the layout parameters triggers another layout pass, which calls MeasureHeights
        // again. Skipping an unchanged height stops that loop.
        if (layoutParams.Height == listContainerHeight)
            return;
        
        layoutParams.Height = listContainerHeight;
        _listContainer.LayoutParameters = layoutParams;
    }

    /// <summary>
    /// Bridges the Java layout listener interface to MeasureHeights on the owning fragment.
    /// </summary>
    private class GlobalLayoutListener : Java.Lang.Object, ViewTreeObserver.IOnGlobalLayoutListener
    {
        private NextTransportView _view;

        public GlobalLayoutListener(NextTransportView view)
        {
            _view = view;
        }
        
        public void OnGlobalLayout()
        {
            _view.MeasureHeights();
        }
    }
}
