// Stand-in for Google Analytics for Android (Android.Gms.Analytics, Google Play services), which
// no registry here serves. A tracker keeps its fields and records each hit it is given; nothing
// leaves the machine.
using Android.Content;

namespace Android.Gms.Analytics
{
    public class GoogleAnalytics : Java.Lang.Object
    {
        private static GoogleAnalytics _instance;

        /// <summary>
        /// The context is not used in this stub.
        /// </summary>
        public static GoogleAnalytics GetInstance(Context context) => _instance ??= new GoogleAnalytics();

        public Tracker NewTracker(string trackingId) => new Tracker(trackingId);
    }

    public class Tracker : Java.Lang.Object
    {
        private readonly Dictionary<string, string> _fields = new();
        private readonly List<IDictionary<string, string>> _sent = new();

        public Tracker(string trackingId)
        {
            _fields["trackingId"] = trackingId;
        }

        /// <summary>Each hit sent, with the tracker's fields at that time.</summary>
        public IReadOnlyList<IDictionary<string, string>> SentHits => _sent;

        public void EnableAdvertisingIdCollection(bool enabled) => _fields["advertisingIdCollection"] = enabled.ToString();

        public void EnableAutoActivityTracking(bool enabled) => _fields["autoActivityTracking"] = enabled.ToString();

        public void EnableExceptionReporting(bool enabled) => _fields["exceptionReporting"] = enabled.ToString();

        public void SetSessionTimeout(long sessionTimeout) => _fields["sessionTimeout"] = sessionTimeout.ToString();

        public void SetAppVersion(string version) => _fields["appVersion"] = version;

        public void SetAppName(string appName) => _fields["appName"] = appName;

        public void SetClientId(string clientId) => _fields["clientId"] = clientId;

        public void SetScreenName(string screenName) => _fields["screenName"] = screenName;

        public void Send(IDictionary<string, string> hit)
        {
            var sent = new Dictionary<string, string>(_fields);
            foreach (var pair in hit)
                sent[pair.Key] = pair.Value;
            _sent.Add(sent);
        }
    }

    public static class HitBuilders
    {
        public abstract class HitBuilder
        {
            protected readonly Dictionary<string, string> Hit = new();

            public IDictionary<string, string> Build() => new Dictionary<string, string>(Hit);
        }

        public class EventBuilder : HitBuilder
        {
            public EventBuilder(string category, string action)
            {
                // Fields are stored under plain names such as "hitType" and "category", while the
                // real builders use Measurement Protocol keys such as "&t" and "&ec".
                Hit["hitType"] = "event";
                Hit["category"] = category;
                Hit["action"] = action;
            }

            public EventBuilder SetLabel(string label)
            {
                Hit["label"] = label;
                return this;
            }
        }

        public class TimingBuilder : HitBuilder
        {
            public TimingBuilder(string category, string variable, long value)
            {
                Hit["hitType"] = "timing";
                Hit["category"] = category;
                Hit["variable"] = variable;
                Hit["value"] = value.ToString();
            }
        }

        public class ScreenViewBuilder : HitBuilder
        {
            public ScreenViewBuilder()
            {
                Hit["hitType"] = "screenview";
            }
        }
    }
}
