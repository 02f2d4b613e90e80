using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using System.Threading;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using IdentityModel.Client;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Storage;
using MvvmCross;
using ALVETRA.Xamarin.Core;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using static SytaRio.Core.Common.Constants;
using SytaRio.Core.Services.Contracts;

namespace SytaRio.Core.Services
{
    public class LoginService : HttpService, System.ComponentModel.INotifyPropertyChanged, ILoginService
    {
        private bool _tokensRestored;
        private string _accessToken;
        private string _refreshToken;
        private DateTime? _accessExpiration;
        private DateTime? _refreshExpiration;
        private readonly string _tokenUrl = Init.TokenUrl;
        private readonly SemaphoreSlim _restoreTokensSemaphore = new SemaphoreSlim(1, 1);
        private readonly SemaphoreSlim _refreshTokensSemaphore = new SemaphoreSlim(1, 1);
        private readonly IFirebaseService _firebaseService = Mvx.IoCProvider.Resolve<IFirebaseService>();
        private readonly IPlatformService _platformService = Mvx.IoCProvider.Resolve<IPlatformService>();
        private readonly ISettingsService<AppSettings> _settingsService = Mvx.IoCProvider.Resolve<ISettingsService<AppSettings>>();

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Indicates whether there are valid tokens in memory.
        /// </summary>
        public bool IsAuthenticated => Environments.IsFare && (IsTokenValid(AccessToken, AccessExpiration) || IsTokenValid(RefreshToken, RefreshExpiration));

        /// <summary>
        /// Seconds until access token expiration.
        /// </summary>
        public int AccessExpirationSeconds => GetSecondsUntilExpiration(AccessExpiration);

        /// <summary>
        /// Seconds until refresh token expiration.
        /// </summary>
        public int RefreshExpirationSeconds => GetSecondsUntilExpiration(RefreshExpiration);

        /// <summary>
        /// Access token in memory.
        /// </summary>
        public string AccessToken
        {
            get => _accessToken;
            private set => SetProperty(ref _accessToken, value);
        }

        /// <summary>
        /// Refresh token in memory.
        /// </summary>
        public string RefreshToken
        {
            get => _refreshToken;
            private set => SetProperty(ref _refreshToken, value);
        }

        /// <summary>
        /// Access token expiration date and time in memory.
        /// </summary>
        public DateTime? AccessExpiration
        {
            get => _accessExpiration;
            private set => SetProperty(ref _accessExpiration, value);
        }

        /// <summary>
        /// Refresh token expiration date and time in memory.
        /// </summary>
        public DateTime? RefreshExpiration
        {
            get => _refreshExpiration;
            private set => SetProperty(ref _refreshExpiration, value);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LoginService"/> class.
        /// This constructor initializes the service by attempting to restore
        /// tokens asynchronously in a background task.
        /// </summary>
        /// <param name="httpMessageHandlerFactory">
        /// An instance of <see cref="IHttpMessageHandlerFactory"/> used to create
        /// HTTP message handlers for HTTP client operations.
        /// </param>
        public LoginService(IHttpMessageHandlerFactory httpMessageHandlerFactory) : base(httpMessageHandlerFactory)
        {
            // Adds the header without format validation, so device names with unusual characters
            // cannot make the constructor throw.
            _httpClient.DefaultRequestHeaders.TryAddWithoutValidation("User-Agent", GetUserAgent());
            // Runs without awaiting, so tokens are still empty for a short time after construction
            // and IsAuthenticated reads false until the restore finishes. The semaphore and the
            // _tokensRestored flag make any later call to RestoreTokens a no-op.
            Task.Run(RestoreTokens); // Fire and forget
        }

        private void RaisePropertyChanged(string property)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(property));
        }

        private bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            // Equal values raise no event. Nullable values are compared by value, so setting the
            // same expiration twice stays silent.
            if (Equals(storage, value))
            {
                return false;
            }
            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// Provides the user agent with the application's name, version, platform, and
        /// device information to send to API gateway for analytics.
        /// </summary>
        /// <returns>User agent string.</returns>
        private string GetUserAgent()
        {
            var sb = new StringBuilder();
            // Version and build are joined with a dot. For example, AppVersion 2.1 and BuildNumber
            // 45 give "Name/2.1.45 (Android; 14; Model) Maker".
            sb.Append($"{AppBrand.ApplicationName}/{_platformService.AppVersion}.{_platformService.BuildNumber} ");
            sb.Append($"({DeviceInfo.Platform}; {DeviceInfo.VersionString}; {DeviceInfo.Model}) ");
            sb.Append($"{DeviceInfo.Manufacturer}");
            return sb.ToString();
        }

        /// <summary>
        /// Calculates the number of seconds until a given expiration date.
        /// Returns a positive integer representing the remaining seconds if the expiration date is in the future,
        /// or 0 if the expiration date is null or already passed.
        /// </summary>
        /// <param name="expirationDate">The expiration date to check, in Coordinated Universal Time (UTC).</param>
        /// <returns>Seconds until expiration as an integer.</returns>
        private int GetSecondsUntilExpiration(DateTime? expirationDate)
        {
            // Past or missing dates give 0. The cast truncates, so 59.9 seconds left returns 59.
            if (!expirationDate.HasValue || expirationDate.Value < DateTime.UtcNow) return 0;
            return (int)(expirationDate.Value - DateTime.UtcNow).TotalSeconds;
        }

        /// <summary>
        /// Safely retrieves a value from the secure storage.
        /// </summary>
        /// <param name="key">The key whose corresponding value is to be retrieved from the secure storage.</param>
        /// <returns>A task representing the asynchronous operation. The task result contains the value associated with the specified key if it exists; otherwise, null.</returns>
        private async Task<string> SafeSecureStorageGet(string key)
        {
            try
            {
                return await SecureStorage.Default.GetAsync(key);
            }
            catch (Exception e)
            {
                Logger.LogAuthentication($"Failed to retrieve {key}. Error: {e}", nameof(SafeSecureStorageGet));
                // A failing entry is removed so it does not fail again on every start. The null
                // result makes ParseToken reject the token.
                SafeSecureStorageRemove(key);
                return default;
            }
        }

        /// <summary>
        /// Safely sets a value in the secure storage.
        /// 
        /// Stores a string value associated with a specific key in the secure storage,
        /// ensuring that any exceptions encountered during the operation are handled gracefully.
        /// </summary>
        /// <param name="key">The key under which the value will be stored.</param>
        /// <param name="value">The value to be stored.</param>
        /// <returns>True if the value was stored successfully; otherwise, false.</returns>
        private async Task<bool> SafeSecureStorageSet(string key, string value)
        {
            try
            {
                await SecureStorage.Default.SetAsync(key, value);
                return true;
            }
            catch (Exception e)
            {
                Logger.LogAuthentication($"Failed to set {key}. Error: {e}", nameof(SafeSecureStorageSet));
                // Removing the key after a failed write keeps an older value from being restored
                // next to the new token.
                SafeSecureStorageRemove(key);
                return false;
            }
        }

        /// <summary>
        /// Safely removes a key-value pair from the secure storage.
        /// 
        /// Removes the specified key and its associated value from the secure storage,
        /// ensuring that any exceptions encountered during the operation are handled gracefully.
        /// </summary>
        /// <param name="key">The key to be removed from the secure storage.</param>
        /// <returns>True if the key was removed successfully; otherwise, false.</returns>
        private bool SafeSecureStorageRemove(string key)
        {
            try
            {
                SecureStorage.Default.Remove(key);
                return true;
            }
            catch (Exception e)
            {
                Logger.LogAuthentication($"Failed to remove {key}. Error: {e}", nameof(SafeSecureStorageRemove));
                return false;
            }
        }

        /// <summary>
        /// Checks if a given token is valid based on its presence and expiration date.
        /// </summary>
        /// <param name="token">The token to validate.</param>
        /// <param name="expirationDate">The expiration date of the token.</param>
        /// <returns>True if the token is valid (present and not expired), false otherwise.</returns>
        private bool IsTokenValid(string token, DateTime? expirationDate)
        {
            // A null expiration compares as false, so a token without an expiration is never
            // valid.
            return !string.IsNullOrEmpty(token) && expirationDate > DateTime.UtcNow;
        }

        /// <summary>
        /// Parses a JWT token to retrieve its expiration date.
        /// Determines whether the token is readable and extracts the 'exp' claim.
        /// </summary>
        /// <param name="token">The JWT token to parse.</param>
        /// <param name="expirationDate">The expiration date retrieved from the token, if found and valid.</param>
        /// <returns>True if the token is successfully parsed and the expiration date is in the future; otherwise, false.</returns>
        private bool ParseToken(string token, out DateTime expirationDate)
        {
            if (string.IsNullOrEmpty(token))
            {
                expirationDate = default;
                return false;
            }

            var tokenHandler = new JwtSecurityTokenHandler();
            if (!tokenHandler.CanReadToken(token))
            {
                expirationDate = default;
                return false;
            }

            var jwtToken = tokenHandler.ReadJwtToken(token);
            var exp = jwtToken.Claims.FirstOrDefault(c => c.Type == "exp")?.Value;

            if (exp == null || !long.TryParse(exp, out var timestamp))
            {
                expirationDate = default;
                return false;
            }

            // exp is whole seconds since the Unix epoch. The resulting DateTime holds the UTC
            // value with Kind Unspecified, which compares correctly against DateTime.UtcNow by
            // ticks.
            expirationDate = DateTimeOffset.FromUnixTimeSeconds(timestamp).DateTime;
            // The expiration is written out even when the token has already expired, so callers
            // still get the real date for logging or keeping in memory.
            return expirationDate > DateTime.UtcNow;
        }

        /// <summary>
        /// Sets the access and refresh tokens along with their respective expiration dates in memory.
        /// Also stores the tokens using a platform-secure storage.
        /// </summary>
        /// <param name="accessToken">The access token to be set.</param>
        /// <param name="accessExpiration">The expiration date for the access token.</param>
        /// <param name="refreshToken">The refresh token to be set.</param>
        /// <param name="refreshExpiration">The expiration date for the refresh token.</param>
        private async Task SetTokens(string accessToken, DateTime? accessExpiration, string refreshToken, DateTime? refreshExpiration)
        {
            // It also updates the access and refresh tokens in the platform-secure storage.
            await SafeSecureStorageSet("AccessToken", accessToken);
            await SafeSecureStorageSet("RefreshToken", refreshToken);
            AccessToken = accessToken;
            AccessExpiration = accessExpiration;
            RefreshToken = refreshToken;
            RefreshExpiration = refreshExpiration;
            // IsAuthenticated is computed from the four properties and raises nothing by itself,
            // so it needs its own notification.
            RaisePropertyChanged(nameof(IsAuthenticated));
        }

        /// <summary>
        /// Restores authentication tokens from secure storage when the application starts.
        /// </summary>
        /// <remarks>
        /// Safe to call before login, after logout, expired sessions, reinstall, or restart.
        /// Tokens are loaded into memory for the current runtime only.
        /// </remarks>
        private async Task RestoreTokens()
        {
            await _restoreTokensSemaphore.WaitAsync();
            try
            {
                Logger.LogAuthentication("Started", nameof(RestoreTokens));

                if (_tokensRestored)
                {
                    Logger.LogAuthentication("Tokens already restored", nameof(RestoreTokens));
                    return;
                }

                // A false flag means the app settings are new while secure storage may still hold
                // tokens from an earlier installation, so those tokens are wiped instead of
                // loaded, and the flag is saved as true so later starts restore normally.
                if (_settingsService.Settings.ShouldRestoreInitTokens)
                {
                    var accessToken = await SafeSecureStorageGet("AccessToken");
                    var refreshToken = await SafeSecureStorageGet("RefreshToken");

                    var hasAccessToken = ParseToken(accessToken, out var accessExpiration);
                    var hasRefreshToken = ParseToken(refreshToken, out var refreshExpiration);

                    // Tokens are loaded even when expired or unreadable. An unreadable token
                    // leaves its expiration at DateTime.MinValue, so IsTokenValid rejects it and
                    // RefreshTokens logs the session out.
                    AccessToken = accessToken;
                    AccessExpiration = accessExpiration;
                    RefreshToken = refreshToken;
                    RefreshExpiration = refreshExpiration;
                    RaisePropertyChanged(nameof(IsAuthenticated));

                    Logger.LogAuthentication(
                        $"{(hasAccessToken ? "Valid" : "Invalid")} access token with expiration {accessExpiration.ToLocalTime()} and {(hasRefreshToken ? "valid" : "invalid")} refresh token with expiration {refreshExpiration.ToLocalTime()} have been restored.",
                        nameof(RestoreTokens));
                }
                else
                {
                    RemoveTokens();
                    _settingsService.Settings.ShouldRestoreInitTokens = true;
                    _settingsService.Save();
                    Logger.LogAuthentication("Tokens have been removed from the previous installation.", nameof(RestoreTokens));
                }

                // Set only after one branch completes. If an exception escapes first, the flag
                // stays false and a later call tries the restore again.
                _tokensRestored = true;
            }
            finally
            {
                _restoreTokensSemaphore.Release();
            }
        }

        /// <summary>
        /// Removes both the access and refresh tokens from the secure store and clears their references in memory.
        /// </summary>
        private void RemoveTokens()
        {
            // Removes the access and refresh tokens from the platform-secure storage and memory
            // preventing use after the session ends or before a new login.
            SafeSecureStorageRemove("AccessToken");
            SafeSecureStorageRemove("RefreshToken");
            AccessToken = null;
            AccessExpiration = null;
            RefreshToken = null;
            RefreshExpiration = null;
            RaisePropertyChanged(nameof(IsAuthenticated));
        }

        /// <summary>
        /// Processes the provided access and refresh tokens, setting the tokens for the current session
        /// if they are structurally valid and have not expired.
        /// </summary>
        /// <returns>True when the tokens have been set to memory successfully; otherwise, false.</returns>
        private async Task<bool> ParseAndSetTokens(string accessToken, string refreshToken)
        {
            Logger.LogAuthentication("Started", nameof(ParseAndSetTokens));

            var isAccessTokenReadable = ParseToken(accessToken, out var accessExpiration);
            var isRefreshTokenReadable = ParseToken(refreshToken, out var refreshExpiration);

            // Both tokens must be readable and unexpired. Otherwise neither memory nor storage
            // changes, and the previous session stays as it was.
            if (isAccessTokenReadable && isRefreshTokenReadable)
            {
                await SetTokens(accessToken, accessExpiration, refreshToken, refreshExpiration);
                Logger.LogAuthentication($"Access token with expiration {accessExpiration.ToLocalTime()} and refresh token with expiration {refreshExpiration.ToLocalTime()} have been set.",
                    nameof(ParseAndSetTokens));
                return true;
            }
            else
            {
                // An unreadable token shows here as DateTime.MinValue, because ParseToken writes
                // default in that case.
                Logger.LogAuthentication($"Access token with expiration {accessExpiration.ToLocalTime()} and refresh token with expiration {refreshExpiration.ToLocalTime()} were not set.",
                    nameof(ParseAndSetTokens));
                return false;
            }
        }

        /// <summary>
        /// Sets the user profile details based on the provided access token.
        /// </summary>
        /// <param name="accessToken">The access token used to retrieve profile details. If null or invalid, the user profile is cleared.</param>
        private void SetProfile(string accessToken = null)
        {
            var tokenHandler = new JwtSecurityTokenHandler();
            // A missing name or email claim stores null for that field.
            if (!string.IsNullOrEmpty(accessToken) && tokenHandler.CanReadToken(accessToken))
            {
                var jwt = tokenHandler.ReadJwtToken(accessToken);
                _settingsService.Settings.UserFullName = jwt.Claims.FirstOrDefault(c => c.Type == "name")?.Value;
                _settingsService.Settings.UserEmail = jwt.Claims.FirstOrDefault(c => c.Type == "email")?.Value;
            }
            else
            {
                // Clear the user profile in case the user changes with the same app version.
                _settingsService.Settings.UserFullName = null;
                _settingsService.Settings.UserEmail = null;
            }
            // Saved in both branches so a cleared profile survives a restart.
            _settingsService.Save();
        }

        /// <returns>
        /// True if there is an access token that is currently valid or the refresh succeeded, false otherwise.
        /// </returns>
        public static bool IsRefreshSuccessful(SessionExtensionStatus status)
        {
            // Both statuses mean the caller holds a usable access token afterwards.
            return status == SessionExtensionStatus.AccessTokenIsValid ||
                   status == SessionExtensionStatus.RefreshSucceeded;
        }

        /// <inheritdoc/>
        public async Task<bool> Login(string username, string password)
        {
            try
            {
                Logger.LogAuthentication("Started", nameof(Login));
                var tokenResponse = await _httpClient.RequestPasswordTokenAsync(new PasswordTokenRequest
                {
                    Address = _tokenUrl,
                    ClientId = Init.ClientId,
                    ClientSecret = Init.ClientSecret,
                    Scope = "openid",
                    UserName = username,
                    Password = password
                });

                // On any failed login the existing tokens are left untouched.
                if (tokenResponse.IsError)
                {
                    LogLoginError($"Password token request failed with error: {tokenResponse.Error}");
                    return false;
                }
                else if (!await ParseAndSetTokens(tokenResponse.AccessToken, tokenResponse.RefreshToken))
                {
                    LogLoginError("Tokens were not set. The new access token or refresh token is invalid.");
                    return false;
                }
                else
                {
                    SetProfile(tokenResponse.AccessToken);
                    RaisePropertyChanged(nameof(IsAuthenticated));
                    Logger.LogAuthentication("Successful", nameof(Login));
                    SafeTrackFareUserToken(true, "request_password_token");
                    return true;
                }
            }
            catch (Exception e)
            {
                LogLoginError($"Failed with error: {e}");
                return false;
            }
        }

        private void LogLoginError(string errorMessage)
        {
            Logger.LogAuthentication(errorMessage, nameof(LogLoginError));
            SafeTrackFareUserToken(false, "request_password_token", errorMessage);
        }

        /// <summary>
        /// Attempts to refresh the authentication tokens using the current refresh token.
        /// If the refresh token is invalid or expired, the session is logged out and an
        /// invalid status is returned. If the refresh succeeds, new access and refresh
        /// tokens are validated and stored.
        /// </summary>
        /// <returns>The resulting status of the token refresh operation.</returns>
        public async Task<SessionExtensionStatus> RefreshTokens()
        {
            // Callers are serialised. A caller that waited reads RefreshToken only after the
            // previous refresh stored its new token, so it never resends an older token.
            await _refreshTokensSemaphore.WaitAsync();
            try
            {
                Logger.LogAuthentication("Started", nameof(RefreshTokens));

                await RestoreTokens();
                var refreshToken = RefreshToken;
                if (!IsTokenValid(refreshToken, RefreshExpiration))
                {
                    // Discard invalid tokens to prevent future usage
                    await LogOut();
                    LogRefreshTokensError($"Cannot refresh tokens. The refresh token expired on {RefreshExpiration?.ToLocalTime()}");
                    return SessionExtensionStatus.RefreshTokenIsInvalid;
                }

                var tokenResponse = await new TokenClient(_httpClient, new TokenClientOptions
                {
                    Address = _tokenUrl,
                    ClientId = Init.ClientId,
                    ClientSecret = Init.ClientSecret,
                }).RequestRefreshTokenAsync(refreshToken);

                if (tokenResponse.IsError)
                {
                    var responseCode = tokenResponse.HttpResponse?.StatusCode;
                    // A 400 is the token endpoint rejecting the grant, so the session is dropped.
                    // Any other failure, including no response at all (HttpResponse null), keeps
                    // the tokens so a later attempt can retry.
                    if (responseCode == HttpStatusCode.BadRequest)
                    {
                        // Let's discard the tokens to prevent future usage
                        await LogOut();
                        LogRefreshTokensError("The server did not accept the refresh token");
                        return SessionExtensionStatus.RefreshTokenIsInvalid;
                    }
                    else
                    {
                        // Example output: "503 - ServiceUnavailable " followed by the error text,
                        // or just the error text when there was no response.
                        var responseCodeMessage = responseCode == null ? string.Empty : $"{(int)responseCode.Value} - {responseCode} ";
                        LogRefreshTokensError($"The request failed with error: {responseCodeMessage}{tokenResponse.Error}");
                        return SessionExtensionStatus.RefreshFailedWithError;
                    }
                }
                else if (!await ParseAndSetTokens(tokenResponse.AccessToken, tokenResponse.RefreshToken))
                {
                    LogRefreshTokensError("Cannot set the new tokens. The new access token or refresh token is invalid.");
                    return SessionExtensionStatus.NewTokensAreInvalid;
                }

                Logger.LogAuthentication("Tokens have been refreshed successfully.", nameof(RefreshTokens));
                SafeTrackFareUserToken(true, "request_refresh_token");
                return SessionExtensionStatus.RefreshSucceeded;
            }
            catch (Exception e)
            {
                LogRefreshTokensError($"Token refresh failed with error: {e}");
                return SessionExtensionStatus.RefreshFailedWithError;
            }
            finally
            {
                _refreshTokensSemaphore.Release();
            }
        }

        private void LogRefreshTokensError(string errorMessage)
        {
            Logger.LogAuthentication(errorMessage, nameof(LogRefreshTokensError));
            SafeTrackFareUserToken(false, "request_refresh_token", errorMessage);
        }

        /// <summary>
        /// Checks if the current access token is valid.
        /// If not, attempts to refresh it using the refresh token.
        /// </summary>
        /// <param name="forceRefresh">If true, refreshes the tokens unless the access token has more than 23 hours left.</param>
        /// <inheritdoc />
        public async Task<SessionExtensionStatus> RefreshTokensIfNeeded(bool forceRefresh, [CallerMemberName] string callerName = null)
        {
            Logger.LogAuthentication($"Started for {callerName} with forceRefresh = {forceRefresh}", nameof(RefreshTokensIfNeeded));

            // Without forceRefresh, any unexpired access token is enough. With it, a refresh still
            // happens unless more than 23 hours remain. For example, a token with 10 hours left is
            // kept without forceRefresh but refreshed with it.
            if (IsTokenValid(AccessToken, AccessExpiration) && (!forceRefresh || AccessExpiration > DateTime.UtcNow.AddHours(23)))
            {
                Logger.LogAuthentication("The current access token is valid; no refresh is needed.", nameof(RefreshTokensIfNeeded));
                return SessionExtensionStatus.AccessTokenIsValid;
            }
            else
            {
                var result = await RefreshTokens();
                Logger.LogAuthentication($"Refresh tokens result: {result}", nameof(RefreshTokensIfNeeded));
                return result;
            }
        }

        /// <inheritdoc/>
        public Task LogOut()
        {
            Logger.LogAuthentication("Started", nameof(LogOut));
            // Storage is only cleared when some token field is set in memory. The profile is
            // cleared in every case.
            if (AccessToken != null || AccessExpiration != null || RefreshToken != null || RefreshExpiration != null)
            {
                RemoveTokens();
            }
            SetProfile(null);
            Logger.LogAuthentication("Successful", nameof(LogOut));
            // All the work is synchronous. The Task return type only satisfies the interface and
            // lets callers await it.
            return Task.CompletedTask;
        }

        private void SafeTrackFareUserToken(bool isSuccess, string authMethod, string error = null)
        {
            try
            {
                // Analytics failures are only logged, so they never change the result of a sign-in
                // or refresh.
                _firebaseService.TrackFareUserToken(isSuccess, authMethod, error);
            }
            catch (Exception ex)
            {
                Logger.LogAuthentication("Failed to track user token: " + ex.Message, nameof(SafeTrackFareUserToken));
            }
        }
    }
}
