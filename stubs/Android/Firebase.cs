// Stand-in for Firebase for Android (Firebase, Firebase.Messaging, Firebase.Analytics), which no
// registry here serves. Messaging issues this installation one registration token, kept for the
// process; the messaging service is created and told of tokens and messages by the host; analytics
// keeps the events logged while collection is on. Nothing leaves the machine.
using Android.Content;
using Android.OS;

namespace Firebase
{
    public class FirebaseApp : Java.Lang.Object
    {
        private static FirebaseApp _instance;

        public static FirebaseApp Instance => _instance;

        /// <summary>The default app, made on the first call and the same after.</summary>
        public static FirebaseApp InitializeApp(Context context) => _instance ??= new FirebaseApp();
    }
}

namespace Firebase.Messaging
{
    public class FirebaseMessaging : Java.Lang.Object
    {
        private string _token;

        public static FirebaseMessaging Instance { get; } = new();

        /// <summary>The registration token of this installation, issued on first asking.</summary>
        public Android.Gms.Tasks.Task GetToken()
        {
            var task = new Android.Gms.Tasks.Task();
            task.SetResult(new Java.Lang.String(_token ??= Guid.NewGuid().ToString("N")));
            return task;
        }
    }

    /// <summary>A push message: its data and the notification block it carries, if any.</summary>
    public class RemoteMessage : Java.Lang.Object
    {
        private readonly Notification _notification;

        public RemoteMessage(IDictionary<string, string> data, Notification notification = null)
        {
            Data = data;
            _notification = notification;
        }

        public IDictionary<string, string> Data { get; }

        public Notification GetNotification() => _notification;

        public class Notification : Java.Lang.Object
        {
            public Notification(string title, string body)
            {
                Title = title;
                Body = body;
            }

            public string Title { get; }

            public string Body { get; }
        }
    }

    public abstract class FirebaseMessagingService : Android.App.Service
    {
        public override Android.OS.IBinder OnBind(Intent intent) => null;

        public virtual void OnNewToken(string token)
        {
        }

        public virtual void OnMessageReceived(RemoteMessage message)
        {
        }
    }
}

namespace Firebase.Analytics
{
    public class FirebaseAnalytics : Java.Lang.Object
    {
        private static readonly FirebaseAnalytics Default = new();
        private readonly List<(string Name, Bundle Parameters)> _events = new();
        private bool _collectionEnabled = true;

        public static FirebaseAnalytics GetInstance(Context context) => Default;

        public IReadOnlyList<(string Name, Bundle Parameters)> LoggedEvents
        {
            get
            {
                lock (_events)
                    return _events.ToList();
            }
        }

        public void SetAnalyticsCollectionEnabled(bool enabled) => _collectionEnabled = enabled;

        public void LogEvent(string name, Bundle parameters)
        {
            if (!_collectionEnabled)
                return;
            lock (_events)
                _events.Add((name, parameters));
        }
    }
}
