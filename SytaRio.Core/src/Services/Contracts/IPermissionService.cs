namespace SytaRio.Core.Services.Contracts;

/// <summary>
/// Types of runtime permissions the app can check or request.
/// </summary>
public enum AppPermissionType
{
    /// <summary>
    /// Each value maps to a platform permission or a group of permissions. Bluetooth is needed for
    /// the beacon features.
    /// </summary>
    Location,
    Notifications,
    Bluetooth,
    Camera,

    /// <summary>
    /// Location while the app is in the background, which the Android app reports as granted.
    /// </summary>
    Background,
}

/// <summary>
/// Generalized permission status across mobile platforms.
/// </summary>
public enum AppPermissionStatus
{
    /// <summary>
    /// Permission has been explicitly granted.
    /// </summary>
    Granted,

    /// <summary>
    /// Permission has been explicitly denied (user tapped Don't Allow, OS-level denial).
    /// </summary>
    Denied,

    /// <summary>
    /// Permission has not been requested yet, or the OS reports it as indeterminate.
    /// </summary>
    NotDetermined,
}

/// <summary>
/// Provides centralized checking and requesting of runtime permissions.
/// </summary>
public interface IPermissionService
{
    /// <summary>
    /// Returns the current status of the given permission without prompting the user.
    /// </summary>
    Task<AppPermissionStatus> CheckAsync(AppPermissionType permission);

    /// <summary>
    /// Requests the given permission from the user. If already granted, returns immediately.
    /// If the user denies, returns <see cref="AppPermissionStatus.Denied"/> without re-prompting.
    /// </summary>
    Task<AppPermissionStatus> RequestAsync(AppPermissionType permission);
}
