// Stand-in for Firebase for iOS (Firebase.Core; no registry here serves it): the shared configuration,
// configured once the app asks. No Firebase service is reached.
namespace Firebase.Core
{
    public class Configuration : Foundation.NSObject
    {
        public static Configuration SharedInstance { get; } = new Configuration();
    }

    public static class App
    {
        public static bool IsConfigured { get; private set; }

        public static void Configure() => IsConfigured = true;
    }
}

namespace Firebase.Analytics
{
    /// <summary>The events the app logs, oldest first; nothing is sent anywhere.</summary>
    public static class Analytics
    {
        private static readonly List<(string Name, Foundation.NSDictionary Parameters)> Logged = new();

        public static (string Name, Foundation.NSDictionary Parameters)[] LoggedEvents
        {
            get
            {
                lock (Logged)
                    return Logged.ToArray();
            }
        }

        public static void LogEvent(string name, Foundation.NSDictionary parameters)
        {
            lock (Logged)
                Logged.Add((name, parameters));
        }
    }
}
