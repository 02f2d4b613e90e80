namespace SytaRio.Core.Services;

using System.Runtime.CompilerServices;

/// <summary>
/// Holds the session tokens and their lifetimes. The Expiration values are null when no session
/// exists.
/// </summary>
public interface ILoginService
{
    bool IsAuthenticated { get; }

    /// <summary>
    /// These are token lifetimes in seconds, as reported at login or refresh.
    /// </summary>
    int AccessExpirationSeconds { get; }

    int RefreshExpirationSeconds { get; }

    string? AccessToken { get; }

    string? RefreshToken { get; }

    DateTime? AccessExpiration { get; }

    DateTime? RefreshExpiration { get; }

    /// <summary>
    /// Returns false when login fails rather than throwing for bad credentials.
    /// </summary>
    Task<bool> Login(string userName, string password);

    /// <summary>
    /// Always attempts a refresh. RefreshTokensIfNeeded is the variant that skips the refresh while
    /// the access token is still valid.
    /// </summary>
    Task<SessionExtensionStatus> RefreshTokens();

    /// <summary>
    /// Refreshes the auth tokens, short-circuiting when the access token is still local-valid so
    /// concurrent callers (e.g. the barcode cache on app foreground) don't pile onto the single
    /// recoverable refresh.
    /// </summary>
    /// <param name="forceRefresh">If true, proceed even when the access token is still local-valid - used after a server 401.</param>
    /// <param name="callerName">Debug-only diagnostic tag. Populated by <see cref="CallerMemberNameAttribute"/>; callers don't normally pass it.</param>
    Task<SessionExtensionStatus> RefreshTokensIfNeeded(bool forceRefresh, [CallerMemberName] string? callerName = null);

    /// <summary>
    /// Ends the session and drops the tokens.
    /// </summary>
    Task LogOut();
}
