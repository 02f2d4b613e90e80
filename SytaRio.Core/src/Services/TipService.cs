/*
 * Shows tips one at a time over the current view, skips tips already saved in persisted settings
 * and lets some tip types reappear up to a per-type count. The view-model entry point cancels any
 * running tip sequences, maps the view model type to its tip types in list order, and runs them
 * under a single-slot semaphore so only one sequence displays at a time. Each tip goes to a
 * handler registered for its view model type. A ready tip is opened as a TipViewModel and awaited
 * until its callback fires or the sequence is cancelled. Each tip that is not skipped is saved to
 * settings and added to SessionTips.
 */
using ALVETRA.Xamarin.Core.Services.Interfaces;
using Microsoft.Extensions.Logging;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using SytaRio.Core.Localization;
using SytaRio.Core.ViewModels;

namespace SytaRio.Core.Services;

/// <summary>
/// Implements <see cref="ITipService"/>
/// </summary>
public class TipService : ITipService
{
    /// <summary>
    /// Allows one tip sequence at a time. A sequence cancelled while it waits here returns without
    /// showing anything once it gets the slot.
    /// </summary>
    private readonly SemaphoreSlim _showTipsSemaphore;
    private readonly ILogger _logger;
    private readonly IMvxNavigationService _navigationService;
    private readonly ISettingsService<AppSettings> _settingsService;
    private readonly IMvxMessenger _messenger;
    /// <summary>
    /// Holds one token source per ShowTips call, whether it is still waiting or already running.
    /// Terminate cancels all of them, and each call removes its own source in the finally block.
    /// </summary>
    private readonly List<CancellationTokenSource> _showTipsCancellationTokenSources;
    /// <summary>
    /// Uses ordered pairs rather than a dictionary because one view model type maps to several
    /// tips. The list order is the display order for that view.
    /// </summary>
    private readonly List<KeyValuePair<Type, TipType>> _viewModelTipTypes;
    /// <summary>
    /// Lists tip types that may be shown again after being saved, until ShownTips holds that many
    /// entries of the type. HomeViewPlanTrip can appear up to 5 times in total, at most once per
    /// session.
    /// </summary>
    private readonly Dictionary<TipType, int> _tipDisplayLimits;

    /// <summary>
    /// Initialize a new instance
    /// </summary>
    public TipService()
    {
        _showTipsSemaphore = new(1, 1);
        _logger = global::MvvmCross.Mvx.IoCProvider.Resolve<ILoggerFactory>().CreateLogger(typeof(TipService));
        _navigationService = global::MvvmCross.Mvx.IoCProvider.Resolve<IMvxNavigationService>();
        _settingsService = global::MvvmCross.Mvx.IoCProvider.Resolve<ISettingsService<AppSettings>>();
        _messenger = global::MvvmCross.Mvx.IoCProvider.Resolve<IMvxMessenger>();
        _showTipsCancellationTokenSources = [];

        _viewModelTipTypes =
        [
            new(typeof(HomeViewModel), TipType.HomeView),
            new(typeof(HomeViewModel), TipType.HomeViewNearbyArea),
            new(typeof(HomeViewModel), TipType.HomeViewArrivals),
            new(typeof(HomeViewModel), TipType.HomeViewSearch),
            new(typeof(HomeViewModel), TipType.HomeViewPlanTrip),
            new(typeof(HomeViewModel), TipType.HomeViewNearbyArrivals),
            new(typeof(HomeViewModel), TipType.HomeViewFares),
            new(typeof(HomeViewModel), TipType.HomeViewMore),
            new(typeof(HomeViewModel), TipType.HomeViewAlert),
            new(typeof(HomeViewModel), TipType.HomeViewTripAlert),
            new(typeof(RecentStopsViewModel), TipType.RecentStopsView),
            new(typeof(TicketViewModel), TipType.TicketView),
            new(typeof(SearchViewModel), TipType.SearchView),
            new(typeof(StopViewModel), TipType.StopViewArrivals),
            new(typeof(TripPlannerViewModel), TipType.TripPlannerViewAddress),
            new(typeof(TripPlannerViewModel), TipType.TripPlannerViewTrips),
            new(typeof(TripViewModel), TipType.TripViewDetails),
            new(typeof(TripViewModel), TipType.TripViewTrackJourney),
        ];

        _tipDisplayLimits = new()
        {
            { TipType.HomeViewPlanTrip, 5 }
        };

        SessionTips = [];
        // Both collections start empty. Until a handler is added for a view model type, every tip
        // of that type resolves to CannotShow and is not recorded.
        TipHandlers = [];
    }

    /// <summary>
    /// Tips that have been shown in current session
    /// </summary>
    public List<TipType> SessionTips { get; }

    /// <summary>
    /// Tip handlers
    /// </summary>
    public Dictionary<Type, Func<TipParameter, Task<TipHandlerResult>>> TipHandlers { get; }

    #region Implementation

    /// <summary>
    /// Resolves the tip's view model from the first pair with that tip type, then calls that type's
    /// handler. A missing mapping, a missing handler or a thrown exception all yield CannotShow, so
    /// the caller skips the tip without saving it.
    /// </summary>
    private async Task<TipHandlerResult> HandleTip(TipParameter tipParameter)
    {
        try
        {
            // When no pair matches, FirstOrDefault returns a default pair whose Key is null, which
            // the next check catches.
            KeyValuePair<Type, TipType> handlerKeyValuePair = _viewModelTipTypes.FirstOrDefault(i => i.Value == tipParameter.TipType);

            if (handlerKeyValuePair.Key != null && TipHandlers.TryGetValue(handlerKeyValuePair.Key, out Func<TipParameter, Task<TipHandlerResult>> handler))
            {
                return await handler(tipParameter);
            }
            else
            {
                return TipHandlerResult.CannotShow;
            }
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, $"{nameof(HandleTip)}: Failed with {ex}");
            return TipHandlerResult.CannotShow;
        }
    }

    private async Task ShowTips(List<TipType> tips)
    {
        var cancellationTokenSource = new CancellationTokenSource();
        var cancellationToken = cancellationTokenSource.Token;

        // The source is registered before waiting on the semaphore, so a later Terminate can
        // cancel this call even while it is still queued.
        _showTipsCancellationTokenSources.Add(cancellationTokenSource);

        try
        {
            await _showTipsSemaphore.WaitAsync();
            if (cancellationToken.IsCancellationRequested)
                return;

            // This list is appended to and stored back into settings below. When the setting is
            // null, a new list is used and then saved.
            var shownTips = _settingsService.Settings.ShownTips ?? [];
            var tipsToShow = tips.Where(i => !shownTips.Contains(i)).ToList();

            // Limited tips that were already saved are filtered out above and appended here. They
            // therefore show after the unseen tips and only while they are below their limit and
            // not yet shown this session.
            foreach (var (limitedTipType, limit) in _tipDisplayLimits)
            {
                var count = shownTips.Count(i => i == limitedTipType);
                if (tips.Contains(limitedTipType) && count < limit && !SessionTips.Contains(limitedTipType) && !tipsToShow.Contains(limitedTipType))
                {
                    tipsToShow.Add(limitedTipType);
                }
            }

            // The last tip gets a Close button and the others get Next. With three tips, indexes 0
            // and 1 get Next and index 2 gets Close.
            int tipIndex = -1;
            foreach (TipType tip in tipsToShow)
            {
                if (cancellationToken.IsCancellationRequested)
                    break;

                ++tipIndex;
                TipParameter tipParameter = new()
                {
                    TipType = tip,
                    MainActionTitle = tipIndex == (tipsToShow.Count - 1) ? AppStrings.Close : AppStrings.Next
                };

                TipHandlerResult result = await HandleTip(tipParameter);

                // Skipped tips are not saved, so they stay eligible next time.
                if (result is TipHandlerResult.CannotShow)
                    continue;

                // A result other than CannotShow or ReadyToShow shows nothing but still records
                // the tip below.
                if (result == TipHandlerResult.ReadyToShow)
                {
                    TaskCompletionSource taskCompletionSource = new();

                    // Completing the source when OnCallback is invoked releases the wait below.
                    // TrySetResult ignores repeated calls.
                    tipParameter.OnCallback = (_, _) =>
                    {
                        taskCompletionSource.TrySetResult();
                        return Task.CompletedTask;
                    };

                    TipViewModel currentTipViewModel = new();

                    await _navigationService.Navigate(currentTipViewModel, tipParameter);

                    // Wait until the TipView is dismissed
                    await Task.WhenAny(taskCompletionSource.Task, Task.Delay(Timeout.Infinite, cancellationToken));
                    // Task.WhenAny does not throw when the cancelled delay completes, so this
                    // check detects cancellation. Cancellation ends the whole sequence without
                    // saving the current tip. A sheet is left open; otherwise the tip is closed,
                    // and a failed close is ignored.
                    if (cancellationToken.IsCancellationRequested)
                    {
                        if (currentTipViewModel.ShowAsSheet)
                            break;

                        try
                        {
                            await _navigationService.Close(currentTipViewModel);
                            break;
                        }
                        catch
                        {
                            break;
                        }
                    }

                    // This message is published only after a real dismissal, never after a
                    // cancellation.
                    _messenger.Publish(new TipDismissedMessage(this, tip));
                }

                // Add tip to the shownTips
                shownTips.Add(tip);

                // Save shownTips to settigns
                _settingsService.Settings.ShownTips = shownTips;
                // Settings are saved after each tip, so tips shown before a later cancellation
                // stay recorded.
                _settingsService.Save();

                // Add tip to SessionTips
                SessionTips.Add(tip);
            }
        }
        finally
        {
            // This runs on every exit, including the early return and cancellation, so the source
            // is always removed and the slot freed.
            _showTipsCancellationTokenSources.Remove(cancellationTokenSource);
            _showTipsSemaphore.Release();
        }
    }

    #endregion

    #region Interface implementation

    /// <inheritdoc/>
    public async Task ShowTip(TipType tip)
    {
        // This single-tip entry does not terminate running sequences; it queues behind them on the
        // semaphore.
        List<TipType> tips = new(1) { tip };
        await ShowTips(tips);
    }

    /// <inheritdoc/>
    public async Task ShowTips(Type viewModelType)
    {
        //Prevent infinity loop
        if (viewModelType == typeof(TipViewModel) || viewModelType == typeof(TabsViewModel) || viewModelType == typeof(NextTransportViewModel))
            return;

        // Terminate current tips when we navigate to another view
        await Terminate();

        var tips = _viewModelTipTypes.Where(i => i.Key == viewModelType).Select(i => i.Value).ToList();
        if (tips.Count != 0)
        {
            await ShowTips(tips);
        }
    }

    private async Task Terminate()
    {
        // The list is copied first because sequences remove their own sources from it as they end.
        var cancellationTokenSources = _showTipsCancellationTokenSources.ToArray();
        if (cancellationTokenSources.Length != 0)
        {
            foreach (CancellationTokenSource cancellationTokenSource in cancellationTokenSources)
                await cancellationTokenSource.CancelAsync();
        }
    }

    #endregion
}
