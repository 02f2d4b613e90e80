/*
 * Carries a version check result for a platform: a status, release dates, version strings, an OS
 * version and a message.
 */
namespace SytaRio.Core.Entities;

public class VersionInfo
{
    public VersionStatus Status { get; set; }

    public VersionPlatform Platform { get; set; }

    public DateTime? ReleaseDate { get; set; }

    public DateTime? CurrentVersionReleaseDate { get; set; }

    public string? Version { get; set; }

    public string? OsVersion { get; set; }

    public string? CurrentVersion { get; set; }

    public string? Message { get; set; }
}
