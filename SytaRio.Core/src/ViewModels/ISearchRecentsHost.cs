namespace SytaRio.Core.ViewModels;

using MvvmCross.Commands;

/// <summary>
/// Contract for hosts that render the search-recents vs. live-results switch.
/// </summary>
public interface ISearchRecentsHost
{
    /// <summary>
    /// Gets a value indicating whether the host is rendering Recents (true) or live results (false).
    /// </summary>
    bool IsShowingRecents { get; }

    /// <summary>
    /// Gets the command invoked with the <see cref="SearchResultItemViewModel"/> the user swiped
    /// to remove.
    /// </summary>
    MvxCommand<SearchResultItemViewModel> RemoveRecentCommand { get; }

    /// <summary>
    /// Gets the command invoked to clear the entire Recents list.
    /// </summary>
    MvxCommand ClearRecentsCommand { get; }
}
