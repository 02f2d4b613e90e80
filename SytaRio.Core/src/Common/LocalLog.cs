/*
 * Holds one log record and turns its string property map into two display lines. Setup reads the
 * Type entry from Properties, parses it into LocalLogType, and fills PrimaryInfo and SecondaryInfo
 * according to that type. Properties must be set before Setup runs, because Setup reads it
 * directly.
 */
namespace SytaRio.Core.Common;

using Microsoft.Extensions.Logging;
using SytaRio.Core.Entities;

public class LocalLog
{
    public LocalLogType Type { get; set; }

    public LogLevel Level { get; set; }

    public DateTime Timestamp { get; set; }

    public string? PrimaryInfo { get; set; }

    public string? SecondaryInfo { get; set; }

    public string? MessageTemplate { get; set; }

    public Dictionary<string, string> Properties { get; set; } = default!;

    public string TimestampString
    {
        get
        {
            var dateTime = this.Timestamp;
            // Converts to device local time and keeps microseconds, for example 14:03:07.123456.
            return dateTime.ToLocalTime().ToString("HH:mm:ss.ffffff");
        }
    }

    public void Setup()
    {
        // A missing Type entry, or one that does not parse, falls back to Undefined.
        if (!this.Properties.TryGetValue(nameof(this.Type), out var typeValue) || !Enum.TryParse(typeValue, out LocalLogType type))
        {
            type = LocalLogType.Undefined;
        }

        this.Type = type;

        switch (this.Type)
        {
            case LocalLogType.Error:
                this.Properties.TryGetValue("Report", out var report);

                // Lists the remaining properties as key: value pairs and leaves out Type and
                // Report, which are shown elsewhere.
                var properties = string.Join(", ", this.Properties
                    .Where(i => i.Key != nameof(this.Type) && i.Key != "Report")
                    .Select(i => string.Format("{0}: {1}", i.Key, i.Value)));

                this.PrimaryInfo = "Error";
                this.SecondaryInfo = report + "\n" + properties;
                break;

            case LocalLogType.Authentication:
                this.Properties.TryGetValue("Event", out var authEvent);
                this.Properties.TryGetValue("Details", out var authDetails);

                this.PrimaryInfo = "Authentication";
                // With no Details only the Event text is shown, and a missing Event gives null.
                this.SecondaryInfo = string.IsNullOrEmpty(authDetails) ? authEvent : authEvent + "\n" + authDetails;
                break;

            default:
                // Undefined records show every property, Type included, on the primary line.
                this.PrimaryInfo = string.Join(", ", this.Properties.Select(i => string.Format("{0}: {1}", i.Key, i.Value)));
                this.SecondaryInfo = string.Empty;
                break;
        }
    }
}
