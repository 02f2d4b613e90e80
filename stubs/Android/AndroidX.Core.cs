// Stand-in for AndroidX.Core (Xamarin.AndroidX.Core), which no registry here serves: the compat
// helpers call the plain platform members of this stand-in. A permission request is kept by the
// activity it was made from until the host answers it.
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        public static Drawable GetDrawable(Context context, int id) => context.Resources.GetDrawable(id, context.Theme);

        public static Android.Graphics.Color GetColor(Context context, int id) => context.Resources.GetColor(id, context.Theme);

        public static Permission CheckSelfPermission(Context context, string permission) => context.PackageManager.CheckPermission(permission);
    }
}

namespace AndroidX.Core.App
{
    using Activity = Android.App.Activity;

    public static class ActivityCompat
    {
        private static readonly List<(Activity Activity, string[] Permissions, int RequestCode)> Requests = new();

        /// <summary>The permission requests made and not yet answered, oldest first.</summary>
        public static IReadOnlyList<(Activity Activity, string[] Permissions, int RequestCode)> PendingPermissionRequests
        {
            get
            {
                lock (Requests)
                    return Requests.ToList();
            }
        }

        /// <summary>True when the user has refused the permission before (the app should explain why it asks).</summary>
        public static bool ShouldShowRequestPermissionRationale(Activity activity, string permission)
        {
            lock (Requests)
                return AnsweredRequests.Contains(permission) && activity.PackageManager.CheckPermission(permission) != Permission.Granted;
        }

        private static readonly HashSet<string> AnsweredRequests = new();

        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            lock (Requests)
                Requests.Add((activity, permissions, requestCode));
        }

        /// <summary>The user's answer to the oldest request: the request is done with.</summary>
        public static (Activity Activity, string[] Permissions, int RequestCode) AnswerPermissionRequest(bool granted)
        {
            (Activity Activity, string[] Permissions, int RequestCode) request;
            lock (Requests)
            {
                request = Requests[0];
                Requests.RemoveAt(0);
                foreach (var permission in request.Permissions)
                    AnsweredRequests.Add(permission);
            }
            foreach (var permission in request.Permissions)
                request.Activity.PackageManager.SetPermission(permission, granted);
            return request;
        }
    }

    public static class NotificationCompat
    {
        public class BigTextStyle : Notification.BigTextStyle
        {
            public new BigTextStyle BigText(string cs)
            {
                base.BigText(cs);
                return this;
            }
        }

        /// <summary>Builds a platform notification; ongoing ones carry that flag.</summary>
        public class Builder
        {
            private readonly Notification.Builder _builder;
            private bool _ongoing;

            public Builder(Context context, string channelId)
            {
                _builder = new Notification.Builder(context, channelId);
            }

            public Builder SetContentIntent(PendingIntent intent)
            {
                _builder.SetContentIntent(intent);
                return this;
            }

            public Builder SetContentTitle(string title)
            {
                _builder.SetContentTitle(title);
                return this;
            }

            public Builder SetTicker(string tickerText) => this;

            public Builder SetContentText(string text)
            {
                _builder.SetContentText(text);
                return this;
            }

            public Builder SetStyle(Notification.Style style)
            {
                _builder.SetStyle(style);
                return this;
            }

            public Builder SetSmallIcon(int icon)
            {
                _builder.SetSmallIcon(icon);
                return this;
            }

            public Builder SetOngoing(bool ongoing)
            {
                _ongoing = ongoing;
                return this;
            }

            public Notification Build()
            {
                var notification = _builder.Build();
                if (_ongoing)
                    notification.Flags |= NotificationFlags.OngoingEvent;
                return notification;
            }
        }
    }
}

namespace AndroidX.Core.Graphics.Drawable
{
    public static class DrawableCompat
    {
        public static Android.Graphics.Drawables.Drawable Wrap(Android.Graphics.Drawables.Drawable drawable) => drawable;
    }
}
