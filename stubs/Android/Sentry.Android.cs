// Stand-in for the Android part of Sentry's .NET SDK: the served Sentry package has no Android
// options in its net10.0 build, so SentryOptions.Android (Sentry.Android.SentryAndroidOptions) and
// SentryOptions.Native are given here. They keep the values set; nothing on this host reads them.
using System.Runtime.CompilerServices;

namespace Sentry.Android
{
    public enum LogCatIntegrationType
    {
        None,
        Errors,
        All,
    }

    public class SentryAndroidOptions
    {
        public bool SuppressSegfaults { get; set; }

        public LogCatIntegrationType LogCatIntegration { get; set; }
    }
}

namespace Sentry
{
    public class SentryNativeOptions
    {
        public bool AttachScreenshot { get; set; }
    }

    public static class SentryOptionsAndroidExtensions
    {
        private static readonly ConditionalWeakTable<SentryOptions, Sentry.Android.SentryAndroidOptions> AndroidOptions = new();
        private static readonly ConditionalWeakTable<SentryOptions, SentryNativeOptions> NativeOptions = new();

        extension(SentryOptions options)
        {
            public Sentry.Android.SentryAndroidOptions Android => AndroidOptions.GetValue(options, _ => new Sentry.Android.SentryAndroidOptions());

            public SentryNativeOptions Native => NativeOptions.GetValue(options, _ => new SentryNativeOptions());
        }
    }
}
