namespace SytaRio.Core.Entities;

/// <summary>
/// An item that can be kept in a recent items list.
/// </summary>
public interface IRecentItem
{
    /// <summary>
    /// Gets the key used to detect duplicates, or null when the item has none.
    /// </summary>
    string? DedupKey { get; }
}
