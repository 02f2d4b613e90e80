namespace SytaRio.Core.Entities;

using Newtonsoft.Json;

/// <summary>
/// A single recent Plan My Trip address or place.
/// </summary>
public class RecentAddressItem : IRecentItem
{
    /// <summary>
    /// Gets or sets the wrapped autocomplete address payload.
    /// </summary>
    public AutocompleteAddress? Address { get; set; }

    /// <summary>
    /// Gets or sets the latitude.
    /// </summary>
    public double Lat { get; set; }

    /// <summary>
    /// Gets or sets the longitude.
    /// </summary>
    public double Lon { get; set; }

    /// <inheritdoc/>
    [JsonIgnore]
    public string? DedupKey => this.Address is null
        ? null
        : !string.IsNullOrEmpty(this.Address.PlaceId)
            ? "P|" + this.Address.PlaceId
            : !string.IsNullOrEmpty(this.Address.FullAddress)
                ? "A|" + this.Address.FullAddress
                : null;
}
