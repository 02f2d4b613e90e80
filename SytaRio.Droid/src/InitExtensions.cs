/*
 * Loads a URL into an Android WebView only after storing cookies for the host of
 * Constants.Init.WebUrl: the current two-letter language, a saved installation id, the app package
 * name and, on request, the user's tokens. Each cookie goes through SetInitCookie, which runs
 * CookieManager.SetCookie on the main thread through the MvvmCross dispatcher. It then waits for
 * the native callback before the next cookie is set. Once all cookies are written, the manager is
 * flushed and the page is loaded in the same main-thread step, so the request carries the stored
 * cookies.
 */
using Android.Content;
using Android.Webkit;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using MvvmCross;
using MvvmCross.Base;
using System;
using System.Threading.Tasks;
using SytaRio.Core;
using SytaRio.Core.Common;
using SytaRio.Core.Localization;
using SytaRio.Core.Services;

namespace SytaRio.Droid
{
    public static class InitExtensions
    {
        /// <summary>
        /// Builds a cookie of the form "name=value; Path=/" for the host part of the configured URL
        /// only. The task ends when ValueCallback fires and yields true whatever value the callback
        /// reports.
        /// </summary>
        private static async Task<bool> SetInitCookie(this CookieManager cookieManager, IMvxMainThreadAsyncDispatcher dispatcher, string name, string value)
        {
            string rootDomain = new Uri(Constants.Init.WebUrl).Host;
            string cookie = name + "=" + value + "; Path=/";

            TaskCompletionSource<bool> taskCompletionSource = new TaskCompletionSource<bool>();
            await dispatcher.ExecuteOnMainThreadAsync(() => cookieManager.SetCookie(rootDomain, cookie, new ValueCallback(setResult => taskCompletionSource.TrySetResult(true))));
            return await taskCompletionSource.Task;
        }

        private static async Task<bool> SetLanguageCookie(this CookieManager cookieManager, IMvxMainThreadAsyncDispatcher dispatcher)
        {
            await cookieManager.SetInitCookie(dispatcher, "language", CultureManager.CurrentCulture.TwoLetterISOLanguageName);
            return true;
        }

        private static async Task<bool> SetDeviceCookie(this CookieManager cookieManager, IMvxMainThreadAsyncDispatcher dispatcher)
        {
            ISettingsService<AppSettings> settingsService = Mvx.IoCProvider.Resolve<ISettingsService<AppSettings>>();
            if (settingsService != null)
            {
                // The installation id is created once and saved, so later calls send the same
                // device cookie.
                if (string.IsNullOrEmpty(settingsService.Settings.InstallationId))
                {
                    settingsService.Settings.InstallationId = Guid.NewGuid().ToString();
                    settingsService.Save();
                }

                await cookieManager.SetInitCookie(dispatcher, "device", settingsService.Settings.InstallationId);
                await cookieManager.SetInitCookie(dispatcher, "bundleId", Android.App.Application.Context.PackageName);
                return true;
            }

            // The settings service could not be resolved, so no device or bundleId cookie is set.
            return false;
        }

        private static async Task<bool> SetAuthCookie(this CookieManager cookieManager, IMvxMainThreadAsyncDispatcher dispatcher)
        {
            ILoginService loginService = Mvx.IoCProvider.Resolve<ILoginService>();
            if (loginService != null)
            {
                // The auth cookie is written only after a successful token refresh; otherwise this
                // returns false and sets nothing.
                if (LoginService.IsRefreshSuccessful(await loginService.RefreshTokensIfNeeded(true, nameof(SetAuthCookie))))
                {
                    // The two tokens are joined with %3B, the percent-encoded semicolon, because a
                    // raw semicolon would end the cookie value.
                    await cookieManager.SetInitCookie(dispatcher, "auth", $"{loginService.AccessToken}%3B{loginService.RefreshToken}");
                    return true;
                }
            }

            return false;
        }

        private static async Task<bool> LoadWithInitCookies(this WebView webView, string url, bool includeAuthCookie)
        {
            CookieManager cookieManager = CookieManager.Instance;
            IMvxMainThreadAsyncDispatcher dispatcher = Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>();
            // If any of the three is missing, nothing is set or loaded and the result is false.
            if (webView != null && cookieManager != null && dispatcher != null)
            {
                // The results of the cookie setters are ignored, so the page loads even when the
                // device or auth cookie was not set.
                await cookieManager.SetLanguageCookie(dispatcher);
                await cookieManager.SetDeviceCookie(dispatcher);

                if (includeAuthCookie)
                    await cookieManager.SetAuthCookie(dispatcher);

                TaskCompletionSource<bool> taskCompletionSource = new TaskCompletionSource<bool>();
                await dispatcher.ExecuteOnMainThreadAsync(() =>
                {
                    // Flush stores the cookies set above before LoadUrl sends the request.
                    cookieManager.Flush();

                    webView.LoadUrl(url);
                    taskCompletionSource.TrySetResult(true);
                });

                // Completes with true once LoadUrl has been called, not when the page has finished
                // loading.
                return await taskCompletionSource.Task;
            }

            return false;
        }

        public static async Task<bool> LoadWithInitCookies(this WebView webView, string url)
            => await webView.LoadWithInitCookies(url, false);

        public static async Task<bool> LoadWithInitAuth(this WebView webView, string url)
            => await webView.LoadWithInitCookies(url, true);
    }
}
