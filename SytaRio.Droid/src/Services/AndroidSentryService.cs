/*
 * Sets up the Sentry SDK for Android and forwards exception reports and tags to it, on top of the
 * shared SentryService base.
 */
using System;
using System.Collections.Generic;
using MvvmCross;
using Microsoft.Extensions.Logging;
using AndroidX.Core.Content;
using Sentry;
using Sentry.Android;
using static SytaRio.Core.Common.Constants;
using SytaRio.Core.Services;

namespace SytaRio.Droid.Services
{
    public class AndroidSentryService : SentryService
    {
        /// <summary>
        /// Init has to run before CaptureException or SetTag for events to reach Sentry, and global
        /// tags are applied only once the SDK is initialised.
        /// </summary>
        public override void InitSentry()
        {
            SentrySdk.Init(options =>
            {
                options.Dsn = "https://publickey@sentry.example/0";
                options.Environment = Environments.Current;
                options.AutoSessionTracking = true;
                options.AttachStacktrace = true;
                options.IsGlobalModeEnabled = true;
                // A SampleRate of 0.3 keeps about three in ten error events, and a
                // TracesSampleRate of 0.3 keeps about three in ten transactions.
                options.SampleRate = 0.3f;
                options.TracesSampleRate = 0.3;
                options.SendDefaultPii = false;
                options.Native.AttachScreenshot = true;
                options.Android.SuppressSegfaults = true;
                // Only Logcat entries at error level are forwarded.
                options.Android.LogCatIntegration = LogCatIntegrationType.Errors;
            });
            SetGlobalTags();
            // Logger may be null, hence the null-conditional call.
            Logger?.LogTrace("Sentry initialized successfully");
        }

        public override void CaptureException(Exception exception, Dictionary<string, string> parameters = null)
        {
            // Each parameter becomes an extra on the scope configured for this one capture. A null
            // dictionary sends the exception without extras.
            SentrySdk.CaptureException(exception, scope =>
            {
                if (parameters != null)
                {
                    foreach (var (key, value) in parameters)
                    {
                        scope.SetExtra(key, value);
                    }
                }
            });
        }

        public override void SetTag(string key, string value)
        {
            SentrySdk.SetTag(key, value);
        }
    }
}
