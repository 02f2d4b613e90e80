/*
 * Describes a transit stop with its coordinates, agency, code, name and beacon, and derives
 * shortened display names from the stop name.
 */
using System;
using Newtonsoft.Json;

namespace SytaRio.Core.Entities;

public class Stop
{
    /// <summary>
    /// Every use of Empty refers to the same object, so setting a property on it changes it for all
    /// holders.
    /// </summary>
    public static readonly Stop Empty = new();

    private string _displayName;

    public double Lat { get; set; }
    public double Lon { get; set; }
    public string OrgAbbr { get; set; }
    public string OrgId { get; set; }
    public string StopCode { get; set; }
    public string StopId { get; set; }
    public string StopName { get; set; }
    public Beacon Beacon { get; set; }

    [JsonIgnore]
    public string DisplayName => this._displayName ??= this.StopName?
        .Replace(" and ", " & ", StringComparison.CurrentCultureIgnoreCase)
        .Replace(" avenue ", " ave ", StringComparison.CurrentCultureIgnoreCase);

    [JsonIgnore]
    public string DisplayNameWithStopCode => !string.IsNullOrWhiteSpace(this.StopCode)
        ? this.DisplayName + " (" + this.StopCode + ")"
        : this.DisplayName;
}
