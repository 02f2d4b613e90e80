using Microsoft.Extensions.Logging;
using MvvmCross;
using System;
using System.Collections.Generic;
using System.Globalization;
using SytaRio.Core.Common;

namespace SytaRio.Core.Services
{
    /// <summary>
    /// Base class for platform-specific Sentry error tracking services. Owns the shared
    /// <see cref="Microsoft.Extensions.Logging.ILogger"/> instance and provides the common
    /// <see cref="SetGlobalTags"/> helper.
    /// </summary>
    public abstract class SentryService : ISentryService
    {
        /// <summary>
        /// Gets the shared logger for this Sentry service.
        /// </summary>
        protected ILogger Logger { get; } = Mvx.IoCProvider.Resolve<ILoggerFactory>().CreateLogger(typeof(SentryService));

        /// <summary>
        /// Initializes the Sentry SDK on the current platform.
        /// </summary>
        public abstract void InitSentry();

        /// <summary>
        /// Captures an exception and ships it to Sentry along with optional structured
        /// parameters.
        /// </summary>
        /// <param name="exception">Throwable to capture.</param>
        /// <param name="parameters">Optional dictionary of extra key/value parameters.</param>
        public abstract void CaptureException(Exception exception, Dictionary<string, string>? parameters = null);

        /// <summary>
        /// Sets a tag on the current Sentry scope.
        /// </summary>
        /// <param name="key">Tag key.</param>
        /// <param name="value">Tag value.</param>
        public abstract void SetTag(string key, string value);

        /// <summary>
        /// Gets a value indicating whether Sentry reporting is currently enabled. Always true.
        /// </summary>
        protected bool IsSentryEnabled => true;

        /// <summary>
        /// Tags the current Sentry scope with the app-wide context properties every
        /// error report should carry regardless of platform: the active API endpoint,
        /// the app brand, and the active culture.
        /// </summary>
        protected void SetGlobalTags()
        {
            // active API endpoint
            SetTag("api", Constants.API.Current);

            // active brand
            SetTag("app_brand", Constants.AppBrand.Current);

            // active culture's name (e.g. "en-US")
            SetTag("language_name", CultureInfo.CurrentCulture.Name);
        }
    }
}
