/*
 * Describes a fare card sales location with coordinates and contact details. It builds the
 * multi-line text shown in the location's map marker and can recover the address from such text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using SytaRio.Core.Localization;

namespace SytaRio.Core.Entities;

public class FareCard
{
    public long Id { get; set; }
    public double Lat { get; set; }
    public double Lon { get; set; }

    public string AgencyId { get; set; }

    public string Name { get; set; }
    public string Phone { get; set; }
    public string Address { get; set; }
    public string City { get; set; }
    public string Zip { get; set; }
    private string _snippet;

    // for map marker info window
    [JsonIgnore]
    public string Snippet
    {
        get
        {
            // Built on first read and then cached, so later changes to Phone or Address are not
            // reflected. The title comes first, followed by the phone and the address when
            // non-empty, joined with newlines.
            if (string.IsNullOrEmpty(this._snippet))
            {
                var lines = new List<string>() { AppStrings.FareCardViewTitle };
                if (!string.IsNullOrEmpty(this.Phone))
                {
                    lines.Add(this.Phone);
                }
                if (!string.IsNullOrEmpty(this.Address))
                {
                    lines.Add(this.Address);
                }
                this._snippet = string.Join("\n", lines);
            }
            return this._snippet;
        }
    }

    /// <summary>
    /// Reverses Snippet: the address is the last line, and a single line (the title alone) yields
    /// null.
    /// </summary>
    public static string SnippetToAddress(string snippet)
    {
        try
        {
            if (string.IsNullOrEmpty(snippet))
                return null;

            var parts = snippet.Split("\n");
            if (parts.Length <= 1)
                return null;

            var address = parts.LastOrDefault();
            // A last line made only of digits, parentheses, spaces and hyphens is taken as the
            // phone, which ends the snippet when there is no address. For example, "Title\n(12)
            // 34-56" yields null.
            var containsOnlyNumbers = System.Text.RegularExpressions.Regex.Replace(address, "[0-9() -]", string.Empty).Length == 0;
            return containsOnlyNumbers ? null : address;
        }
        catch
        {
            // Any failure yields null instead of throwing.
            return null;
        }
    }
}
