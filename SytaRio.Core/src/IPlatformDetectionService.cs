namespace SytaRio.Core;

/// <summary>
/// Contains set of platform dependent methods.
/// </summary>
public interface IPlatformDetectionService
{
    /// <summary>
    /// Gets the application running platform.
    /// </summary>
    VersionPlatform Platform { get; }

    /// <summary>
    /// Gets the application id (android) or store id (ios).
    /// </summary>
    string AppId { get; }

    /// <summary>
    /// Gets the url to app details in the user store.
    /// </summary>
    string UriToAppDetails { get; }

    /// <summary>
    /// Terminates the current app.
    /// </summary>
    Task TerminateApp();
}
