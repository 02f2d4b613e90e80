// Stand-in for Xamarin.Insights (crash and usage reporting, Android build), which no registry
// here serves. It keeps the key it was started with; nothing leaves the machine.
namespace Xamarin
{
    public static class Insights
    {
        public static string ApiKey { get; private set; }

        public static bool IsInitialized { get; private set; }

        public static void Initialize(string apiKey, Android.Content.Context appContext, bool ensureStart)
        {
            ApiKey = apiKey;
            IsInitialized = true;
        }
    }
}
