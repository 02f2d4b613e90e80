// Stand-in for Android.OS (Mono.Android): device facts (the device the host plays, at the API
// level the host sets, 34 at first), bundles that keep their values, the vibrator (keeps what it
// was asked to play), the process, and handlers whose posted actions run after their delay on a
// thread of the pool (the host has no looper thread).
namespace Android.OS
{
    public enum BuildVersionCodes
    {
        Oreo = 26,
        R = 30,
        S = 31,
        Tiramisu = 33,
        UpsideDownCake = 34,
    }

    /// <summary>The device the app runs on: its maker, model and system version, as the host (who plays it) sets them.</summary>
    public static class Build
    {
        public static string Manufacturer { get; set; } = string.Empty;

        public static string Model { get; set; }

        public static class VERSION
        {
            public static string Release { get; set; }

            public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.UpsideDownCake;
        }
    }

    /// <summary>The device's storage folders; the app asks for none of them here.</summary>
    public static class Environment
    {
    }

    public class Looper : Java.Lang.Object
    {
        public static Looper MainLooper { get; } = new();
    }

    public class Handler : Java.Lang.Object
    {
        public Handler()
        {
        }

        public Handler(Looper looper)
        {
            Looper = looper;
        }

        public Looper Looper { get; }

        public bool PostDelayed(Action action, long delayMillis)
        {
            _ = Task.Delay(TimeSpan.FromMilliseconds(delayMillis)).ContinueWith(_ => action(), TaskScheduler.Default);
            return true;
        }
    }

    public interface IBinder : Android.Runtime.IJavaObject
    {
    }

    /// <summary>An object an intent or bundle can carry.</summary>
    public interface IParcelable
    {
    }

    /// <summary>Keeps values by key, in the order they were put.</summary>
    public class Bundle : Java.Lang.Object
    {
        private readonly Dictionary<string, object> _values = new();

        public bool IsEmpty => _values.Count == 0;

        public ICollection<string> KeySet() => _values.Keys.ToList();

        public bool ContainsKey(string key) => _values.ContainsKey(key);

        public void PutString(string key, string value) => _values[key] = value;

        /// <summary>Null for a missing key or one that does not hold a string.</summary>
        public string GetString(string key) => _values.TryGetValue(key, out var value) ? value as string : null;

        internal object Get(string key) => _values.TryGetValue(key, out var value) ? value : null;

        internal void Put(string key, object value) => _values[key] = value;
    }

    /// <summary>This device plays no vibration; the vibrator keeps the last one asked for, in milliseconds.</summary>
    public class Vibrator : Java.Lang.Object
    {
        public long[] LastPattern { get; private set; }

        public void Vibrate(long milliseconds) => LastPattern = new[] { 0L, milliseconds };

        public void Vibrate(long[] pattern, int repeat) => LastPattern = pattern;
    }

    public static class Process
    {
        public static int MyPid() => System.Environment.ProcessId;

        /// <summary>Ends the process of that id; killing the app's own process ends it at once.</summary>
        public static void KillProcess(int pid)
        {
            if (pid == System.Environment.ProcessId)
                System.Environment.Exit(0);
            System.Diagnostics.Process.GetProcessById(pid).Kill();
        }
    }
}
