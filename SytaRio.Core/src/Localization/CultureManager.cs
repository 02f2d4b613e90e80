/*
 * Chooses the app culture at startup and applies it everywhere. InitializeWithDeviceLocale picks a
 * supported culture by device language, falling back to English. SetAppCulture then installs it on
 * the current thread, the thread defaults and the string resources. CurrentCulture keeps the
 * applied culture for later use, such as tagging external links with the language.
 */
using Microsoft.Extensions.Logging;
using MvvmCross;
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using SytaRio.Core.Common;

namespace SytaRio.Core.Localization;

public static class CultureManager
{
    /// <summary>
    /// English until InitializeWithDeviceLocale runs, so URLs built earlier carry the English code.
    /// </summary>
    public static CultureInfo CurrentCulture { get; private set; } = Constants.Localization.EnglishCulture;

    public static void InitializeWithDeviceLocale()
    {
        // An ILoggerFactory must already be registered in the MvvmCross IoC container before this
        // runs.
        var logger = Mvx.IoCProvider.Resolve<ILoggerFactory>().CreateLogger(typeof(CultureManager));

        var deviceCulture = CultureInfo.CurrentCulture;

        // Outside the Fare environment, the device language is ignored and English is forced.
        if (!Constants.Environments.IsFare)
        {
            logger.LogTrace("Forces English (en-US) culture for non-Fare environment. Device Culture: " + deviceCulture.Name);
            SetAppCulture(Constants.Localization.EnglishCulture);
            return;
        }

        // Matching uses only the two-letter language, so any regional variant maps to the first
        // supported culture with that language: if Spanish is supported, es-MX picks the first
        // Spanish entry.
        var matchingCulture = Constants.Localization.SupportedCultures.FirstOrDefault(
            c => c.TwoLetterISOLanguageName.Equals(deviceCulture.TwoLetterISOLanguageName));

        if (matchingCulture is null)
        {
            logger.LogTrace(
                "No matching culture found. Device Culture: " + deviceCulture.Name +
                ", falling back to default English (en-US) culture");
        }

        matchingCulture ??= Constants.Localization.EnglishCulture;
        SetAppCulture(matchingCulture);
    }

    /// <summary>
    /// Appends a language query string parameter to an external URL.
    /// </summary>
    public static string AppendLanguageParameterToUrl(string externalUrl)
    {
        // A URL that already contains ? gets & before the parameter; otherwise ? starts the query.
        var urlSeparator = externalUrl.Contains('?') ? '&' : '?';
        var culture = CurrentCulture.TwoLetterISOLanguageName;
        var languageParam = Constants.Localization.WebViewParameter;
        return $"{externalUrl}{urlSeparator}{languageParam}={culture}";
    }

    private static void SetAppCulture(CultureInfo displayCulture)
    {
        // Cloning gives a writable copy, so the shared culture object in Constants keeps its own
        // date format.
        var appCulture = (CultureInfo)displayCulture.Clone();
        appCulture.DateTimeFormat = Constants.Localization.EnglishCulture.DateTimeFormat; // dates are not in the scope of localization project

        Thread.CurrentThread.CurrentCulture = appCulture; // number formatting etc.
        Thread.CurrentThread.CurrentUICulture = displayCulture; // resource files
        // CurrentCulture keeps the formatting copy, while AppStrings resources use the unmodified
        // display culture.
        CurrentCulture = appCulture;
        AppStrings.Culture = displayCulture;

        // for native code
        CultureInfo.DefaultThreadCurrentCulture = appCulture;
        // The defaults apply to threads that have not set their own culture, not only the current
        // one.
        CultureInfo.DefaultThreadCurrentUICulture = displayCulture;
    }
}
