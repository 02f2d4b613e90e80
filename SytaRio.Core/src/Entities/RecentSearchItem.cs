namespace SytaRio.Core.Entities;

using Newtonsoft.Json;

/// <summary>
/// A single recent search entry, with exactly one of Route/Stop/Place populated per Kind.
/// </summary>
public class RecentSearchItem : IRecentItem
{
    /// <summary>
    /// Gets or sets the discriminator identifying which payload field is populated.
    /// </summary>
    public RecentSearchItemKind Kind { get; set; }

    /// <summary>
    /// Gets or sets the populated when <see cref="Kind"/> is <see cref="RecentSearchItemKind.Route"/>.
    /// </summary>
    public Route? Route { get; set; }

    /// <summary>
    /// Gets or sets the populated when <see cref="Kind"/> is <see cref="RecentSearchItemKind.Stop"/>.
    /// </summary>
    public Stop? Stop { get; set; }

    /// <summary>
    /// Gets or sets the populated when <see cref="Kind"/> is <see cref="RecentSearchItemKind.Place"/>.
    /// </summary>
    public Place? Place { get; set; }

    /// <inheritdoc/>
    [JsonIgnore]
    public string? DedupKey => this.Kind switch
    {
        RecentSearchItemKind.Route when this.Route is not null => "R|" + this.Route.RouteId + "|" + this.Route.OrgAbbr,
        RecentSearchItemKind.Stop when this.Stop is not null => "S|" + this.Stop.StopId,
        RecentSearchItemKind.Place when this.Place is not null => "P|" + this.Place.Name + "|" + this.Place.Address,
        _ => null,
    };
}
