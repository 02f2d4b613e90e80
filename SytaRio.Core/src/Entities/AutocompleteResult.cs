using Newtonsoft.Json;

namespace SytaRio.Core.Entities;

/// <summary>
/// Address suggestions returned for a search query.
/// </summary>
public class AutocompleteResult
{
    public AutocompleteAddress[] Addresses;
    public string Query;
}

public class AutocompleteAddress
{
    /// <summary>
    /// Full address
    /// </summary>
    public string FullAddress { get; set; }

    /// <summary>
    /// Address latitude
    /// </summary>
    public double Lat { get; set; }

    /// <summary>
    /// Address longitude
    /// </summary>
    public double Lon { get; set; }

    /// <summary>
    /// Google place ident for autocomplete suggestions
    /// </summary>
    public string PlaceId { get; set; }

    /// <summary>
    /// Short address title
    /// </summary>
    [JsonProperty("MainText")]
    public string PlaceName { get; set; }

    /// <summary>
    /// Suggestions with a place id come from autocomplete and show their short name instead of the
    /// full address.
    /// </summary>
    [JsonIgnore]
    public bool IsAutocompletePlace => !string.IsNullOrEmpty(this.PlaceId);

    [JsonIgnore]
    public string DisplayName => this.IsAutocompletePlace ? this.PlaceName : this.FullAddress;
}
