namespace SytaRio.Core.Services.Contracts;

using SytaRio.Core.Entities;

/// <summary>
/// Stores recently visited or selected items of type <typeparamref name="T"/> as a newest-first list,
/// deduplicates based on the item's <see cref="IRecentItem.DedupKey"/>,
/// caps the count, and publishes a change notification when the list mutates.
/// </summary>
/// <typeparam name="T">
/// The item type. Must implement <see cref="IRecentItem"/> and supply a stable
/// <see cref="IRecentItem.DedupKey"/> for dedup and remove matching.
/// </typeparam>
public interface IRecentItemsService<T>
    where T : class, IRecentItem
{
    /// <summary>
    /// Gets the current recent items, newest-first.
    /// </summary>
    IReadOnlyList<T> Get();

    /// <summary>
    /// Pushes a single item to the front of the list, deduping by <see cref="IRecentItem.DedupKey"/>
    /// and trimming to the max capacity. Persists and publishes to subscribers.
    /// </summary>
    void Add(T item);

    /// <summary>
    /// Removes a single item from the list by <see cref="IRecentItem.DedupKey"/>. Persists and publishes.
    /// </summary>
    void Remove(T item);

    /// <summary>
    /// Clears all recent items. Persists and publishes.
    /// </summary>
    void Clear();
}
