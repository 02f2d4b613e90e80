namespace SytaRio.Core.Entities;

/// <summary>
/// Provides cached Fare Cards.
/// </summary>
public class FareCardsCache
{
    /// <summary>
    /// Gets or sets the date and time when the getting of virtual card(s) has been performed.
    /// </summary>
    public DateTime CacheDateTime { get; set; }

    /// <summary>
    /// Gets or sets the fare card(s).
    /// </summary>
    public List<FareCard>? FareCards { get; set; }
}
