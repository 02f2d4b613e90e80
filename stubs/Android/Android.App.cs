// Stand-in for Android.App (Mono.Android): the application object and its activity lifecycle
// callbacks, activities and services (the system's part, ActivityThread, creates those of the app an
// intent names and drives their lifecycle through the Perform* calls), an activity's options menu (built when the activity
// resumes or asks for it again; the host taps its items), alert dialogs, date and time pickers,
// dialog fragments, pending intents (a tap sends one: its broadcast to the app's receiver the intent
// names, or its activity started), notifications and the notification manager. Nothing is drawn:
// a shown dialog is listed in Dialog.Showing with its title, message and buttons until it is
// dismissed; a posted notification is kept by the manager until it is cancelled.
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public class Application : Context
    {
        private static Context _context;
        private readonly List<IActivityLifecycleCallbacks> _lifecycleCallbacks = new();

        /// <summary>An application object starts a new process of the app: the old one's activities and services end.</summary>
        public Application()
        {
            _context = this;
            ActivityThread.NewProcess();
        }

        public Application(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
            _context = this;
            ActivityThread.NewProcess();
        }

        /// <summary>
        /// The application object of this process. The Android system always makes one, so a
        /// plain one is made if the host has not created its own yet.
        /// </summary>
        public static Context Context => _context ??= new Application();

        public override Context ApplicationContext => this;

        public interface IActivityLifecycleCallbacks : IJavaObject
        {
            void OnActivityCreated(Activity activity, Bundle savedInstanceState);

            void OnActivityStarted(Activity activity);

            void OnActivityResumed(Activity activity);

            void OnActivityPaused(Activity activity);

            void OnActivityStopped(Activity activity);

            void OnActivitySaveInstanceState(Activity activity, Bundle outState);

            void OnActivityDestroyed(Activity activity);
        }

        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback)
        {
            lock (_lifecycleCallbacks)
                _lifecycleCallbacks.Add(callback);
        }

        internal void Dispatch(Action<IActivityLifecycleCallbacks> call)
        {
            List<IActivityLifecycleCallbacks> callbacks;
            lock (_lifecycleCallbacks)
                callbacks = _lifecycleCallbacks.ToList();
            foreach (var callback in callbacks)
                call(callback);
        }

        public virtual void OnCreate()
        {
        }

        public virtual void OnTerminate()
        {
        }
    }

    public enum Result
    {
        Canceled = 0,
        Ok = -1,
        FirstUser = 1,
    }

    /// <summary>
    /// An activity: keeps its intent, content view, title and state. Its lifecycle methods tell the
    /// application's lifecycle callbacks, as on a device.
    /// </summary>
    public class Activity : Context
    {
        private IWindowManager _windowManager;

        public Activity()
        {
        }

        protected Activity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Android.Views.Window Window { get; } = new Android.Views.Window();

        private string _title;

        public Application Application => Application.Context as Application;

        protected virtual void OnTitleChanged(string title)
        {
        }

        public Intent Intent { get; set; }

        /// <summary>The activity's title; a change is told to OnTitleChanged.</summary>
        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                OnTitleChanged(value);
            }
        }

        public View ContentView { get; private set; }

        public bool IsFinishing { get; private set; }

        public bool IsDestroyed { get; private set; }

        /// <summary>The requests this activity started for a result, with their codes, oldest first.</summary>
        public IReadOnlyList<(Intent Intent, int RequestCode)> StartedForResult => _startedForResult;

        private readonly List<(Intent Intent, int RequestCode)> _startedForResult = new();

        public IWindowManager WindowManager => _windowManager ??= (IWindowManager)GetSystemService(WindowService);

        public LayoutInflater LayoutInflater => LayoutInflater.From(this);

        public virtual void SetContentView(int layoutResID) => ContentView = LayoutInflater.Inflate(layoutResID, null);

        public virtual void SetContentView(View view) => ContentView = view;

        public View FindViewById(int id) => ContentView?.FindViewById(id);

        public T FindViewById<T>(int id) where T : View => ContentView?.FindViewById<T>(id);

        /// <summary>The view of the content that has the focus, or null.</summary>
        public View CurrentFocus => ContentView?.FindFocus();

        public MenuInflater MenuInflater => new(this);

        /// <summary>The options menu as last built, or null before the activity resumed.</summary>
        public IMenu OptionsMenu { get; private set; }

        /// <summary>The display the activity is shown on.</summary>
        public Display Display => WindowManager.DefaultDisplay;

        public bool FinishOnTouchOutside { get; private set; }

        public bool RequestWindowFeature(WindowFeatures featureId)
        {
            Window.Features.Add(featureId);
            return true;
        }

        public void SetFinishOnTouchOutside(bool finish) => FinishOnTouchOutside = finish;

        /// <summary>The host has one thread for the app here, so the action runs at once.</summary>
        public void RunOnUiThread(Action action) => action();

        /// <summary>Builds the options menu again: the activity creates it, then prepares it.</summary>
        public void InvalidateOptionsMenu()
        {
            var menu = new AndroidX.AppCompat.View.Menu.MenuBuilder(this);
            OptionsMenu = OnCreatePanelMenu(0, menu) && OnPreparePanel(0, null, menu) ? menu : null;
        }

        public virtual bool OnCreatePanelMenu(int featureId, IMenu menu) => OnCreateOptionsMenu(menu);

        public virtual bool OnPreparePanel(int featureId, View view, IMenu menu) => OnPrepareOptionsMenu(menu);

        public virtual bool OnMenuItemSelected(int featureId, IMenuItem item) => OnOptionsItemSelected(item);

        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;

        public virtual bool OnPrepareOptionsMenu(IMenu menu) => true;

        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        /// <summary>A tap on an item of the options menu.</summary>
        public bool PerformOptionsItemSelected(IMenuItem item) => OnMenuItemSelected(0, item);

        public void StartActivityForResult(Intent intent, int requestCode)
        {
            _startedForResult.Add((intent, requestCode));
            StartActivity(intent);
        }

        /// <summary>The activity is done: the system destroys it.</summary>
        public virtual void Finish()
        {
            IsFinishing = true;
            ActivityThread.Finish(this);
        }

        public void FinishAndRemoveTask() => Finish();

        public void PerformCreate(Bundle savedInstanceState) => OnCreate(savedInstanceState);

        /// <summary>Whether the activity is started (shown), from its start to its stop.</summary>
        internal bool IsStarted { get; private set; }

        public void PerformStart()
        {
            IsStarted = true;
            OnStart();
        }

        /// <summary>The activity resumes, then its options menu is built, as its action bar does.</summary>
        public void PerformResume()
        {
            OnResume();
            InvalidateOptionsMenu();
        }

        public void PerformPause() => OnPause();

        public void PerformStop()
        {
            IsStarted = false;
            OnStop();
        }

        public void PerformDestroy() => OnDestroy();

        /// <summary>The answer of an activity this one started for a result.</summary>
        public void DispatchActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);

        protected virtual void OnCreate(Bundle savedInstanceState) => Application?.Dispatch(c => c.OnActivityCreated(this, savedInstanceState));

        protected virtual void OnStart() => Application?.Dispatch(c => c.OnActivityStarted(this));

        protected virtual void OnResume() => Application?.Dispatch(c => c.OnActivityResumed(this));

        protected virtual void OnPause() => Application?.Dispatch(c => c.OnActivityPaused(this));

        protected virtual void OnStop() => Application?.Dispatch(c => c.OnActivityStopped(this));

        protected virtual void OnDestroy()
        {
            IsDestroyed = true;
            Application?.Dispatch(c => c.OnActivityDestroyed(this));
        }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        /// <summary>A back press: the activity finishes.</summary>
        public virtual void OnBackPressed() => Finish();
    }

    /// <summary>
    /// The Android system's part in running the app's components (its activity thread and activity
    /// manager). An intent for an activity of the app creates the activity and runs it to resumed,
    /// after pausing the one it covers, which then stops (with ClearTask, the activities it covers
    /// are finished). A finished activity is paused, the one below it resumes, then the finished one
    /// stops and is destroyed. An intent for a service of the app creates it once and hands it the
    /// start command; stopping it destroys it. The home button stops the activity in front, and the
    /// app brought back starts it again. The work is done in order, one piece at a time, after
    /// the lifecycle call that asked for it returns, as the main thread's message queue does.
    /// </summary>
    public static class ActivityThread
    {
        private static readonly object Lock = new();
        private static readonly List<Activity> BackStack = new();
        private static readonly Dictionary<Type, Service> RunningServices = new();
        private static readonly Queue<Action> Messages = new();
        private static bool _looping;
        private static int _startId;

        /// <summary>The activities of the app's task, the one in front last.</summary>
        public static IReadOnlyList<Activity> Activities
        {
            get
            {
                lock (Lock)
                    return BackStack.ToList();
            }
        }

        /// <summary>The services of the app that are running.</summary>
        public static IReadOnlyList<Service> Services
        {
            get
            {
                lock (Lock)
                    return RunningServices.Values.ToList();
            }
        }

        internal static void StartActivity(Intent intent)
        {
            if (Component(intent) is { } type && typeof(Activity).IsAssignableFrom(type))
                Post(() => Launch(type, intent));
        }

        internal static void Finish(Activity activity) => Post(() => Destroy(activity));

        /// <summary>
        /// Done by the host or a test: the home button. The activity in front is paused and stopped;
        /// the app's task stays as it is, in the background.
        /// </summary>
        public static void PressHome() => Post(() =>
        {
            if (Activities.LastOrDefault() is not { IsStarted: true } front)
                return;
            front.PerformPause();
            front.PerformStop();
        });

        /// <summary>Done by the host or a test: the app brought back to the front (from the recent apps); the activity in front is started and resumed.</summary>
        public static void BringToFront() => Post(() =>
        {
            if (Activities.LastOrDefault() is not { IsStarted: false } front)
                return;
            front.PerformStart();
            front.PerformResume();
        });

        internal static void StartService(Intent intent)
        {
            if (Component(intent) is { } type && typeof(Service).IsAssignableFrom(type))
                Post(() => RunService(type, intent));
        }

        /// <summary>True when a service of that component was running.</summary>
        internal static bool StopService(Intent intent)
        {
            if (Component(intent) is not { } type)
                return false;
            bool running;
            lock (Lock)
                running = RunningServices.ContainsKey(type);
            Post(() => EndService(type));
            return running;
        }

        /// <summary>A broadcast to the app's receiver the intent names: a new receiver is told of it.</summary>
        internal static void SendBroadcast(Intent intent)
        {
            if (Component(intent) is { } type && typeof(BroadcastReceiver).IsAssignableFrom(type))
                Post(() => ((BroadcastReceiver)Create(type)).OnReceive(Application.Context, intent));
        }

        /// <summary>The app's process starts anew: the activities of the old one are destroyed, its services and dialogs end.</summary>
        internal static void NewProcess()
        {
            List<Activity> activities;
            List<Service> services;
            lock (Lock)
            {
                activities = Enumerable.Reverse(BackStack).ToList();
                services = RunningServices.Values.ToList();
                BackStack.Clear();
                RunningServices.Clear();
                Messages.Clear();
            }
            activities.FirstOrDefault()?.PerformPause();
            activities.FirstOrDefault()?.PerformStop();
            activities.ForEach(a => a.PerformDestroy());
            services.ForEach(s => s.OnDestroy());
            Dialog.Showing.ToList().ForEach(d => d.Dismiss());
        }

        private static Type Component(Intent intent) => intent.Component == null ? null : Android.Content.Res.ApkAssets.FindClass(intent.Component.ClassName);

        private static void Post(Action message)
        {
            lock (Lock)
            {
                Messages.Enqueue(message);
                if (_looping)
                    return;
                _looping = true;
            }
            while (true)
            {
                Action next;
                lock (Lock)
                {
                    if (Messages.Count == 0)
                    {
                        _looping = false;
                        return;
                    }
                    next = Messages.Dequeue();
                }
                try
                {
                    next();
                }
                catch
                {
                    lock (Lock)
                    {
                        Messages.Clear();
                        _looping = false;
                    }
                    throw;
                }
            }
        }

        private static object Create(Type type) => type.GetConstructor(Type.EmptyTypes) != null
            ? Activator.CreateInstance(type)
            : Activator.CreateInstance(type, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, new object[] { IntPtr.Zero, JniHandleOwnership.DoNotTransfer }, null);

        private static void Launch(Type type, Intent intent)
        {
            var activity = (Activity)Create(type);
            activity.Intent = intent;
            var covered = Activities;
            // The one in front is paused and stopped; in the background it was already.
            var front = covered.LastOrDefault() is { IsStarted: true } shown ? shown : null;
            front?.PerformPause();
            lock (Lock)
                BackStack.Add(activity);
            activity.PerformCreate(null);
            activity.PerformStart();
            activity.PerformResume();
            front?.PerformStop();
            if (intent.Flags.HasFlag(ActivityFlags.ClearTask))
            {
                foreach (var old in covered)
                    old.Finish();
            }
        }

        private static void Destroy(Activity activity)
        {
            Activity below;
            bool wasOnTop;
            lock (Lock)
            {
                // One finished in the background leaves the one below stopped.
                wasOnTop = BackStack.LastOrDefault() == activity && activity.IsStarted;
                if (!BackStack.Remove(activity))
                    return;
                below = wasOnTop ? BackStack.LastOrDefault() : null;
            }
            if (wasOnTop)
                activity.PerformPause();
            below?.PerformStart();
            below?.PerformResume();
            if (wasOnTop)
                activity.PerformStop();
            activity.PerformDestroy();
        }

        private static void RunService(Type type, Intent intent)
        {
            Service service;
            bool created;
            lock (Lock)
            {
                created = !RunningServices.TryGetValue(type, out service);
                if (created)
                    RunningServices[type] = service = (Service)Create(type);
            }
            if (created)
                service.OnCreate();
            service.OnStartCommand(intent, 0, Interlocked.Increment(ref _startId));
        }

        private static void EndService(Type type)
        {
            Service service;
            lock (Lock)
            {
                if (!RunningServices.Remove(type, out service))
                    return;
            }
            service.OnDestroy();
        }
    }

    public enum StartCommandResult
    {
        NotSticky = 2,
        Sticky = 1,
        RedeliverIntent = 3,
    }

    [Flags]
    public enum StartCommandFlags
    {
        Redelivery = 1,
        Retry = 2,
    }

    /// <summary>A service: the host creates it and drives its lifecycle, as the Android system does.</summary>
    public abstract class Service : Context
    {
        protected Service()
        {
        }

        protected Service(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public bool IsStopped { get; private set; }

        public virtual void OnCreate()
        {
        }

        public abstract Android.OS.IBinder OnBind(Intent intent);

        public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId) => StartCommandResult.Sticky;

        public virtual void OnTaskRemoved(Intent rootIntent)
        {
        }

        public virtual void OnDestroy()
        {
        }

        /// <summary>Stops this service: it leaves the running services.</summary>
        public void StopSelf()
        {
            IsStopped = true;
            StopService(new Intent(this, GetType()));
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
        public string Name { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Name { get; set; }

        public string Label { get; set; }

        public bool ExcludeFromRecents { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public string Name { get; set; }

        public bool Exported { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }

        public string[] Categories { get; set; }
    }

    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        private static readonly List<Dialog> ShowingDialogs = new();
        private readonly List<View> _views = new();
        private IDialogInterfaceOnShowListener _onShowListener;

        public Dialog(Context context)
        {
            Context = context;
        }

        /// <summary>The dialogs shown and not yet dismissed, oldest first.</summary>
        public static IReadOnlyList<Dialog> Showing
        {
            get
            {
                lock (ShowingDialogs)
                    return ShowingDialogs.ToList();
            }
        }

        public Context Context { get; }

        public bool IsShowing { get; private set; }

        /// <summary>Whether a back press closes the dialog.</summary>
        public bool Cancelable { get; private set; } = true;

        /// <summary>Whether a tap outside closes the dialog.</summary>
        public bool CanceledOnTouchOutside { get; private set; } = true;

        public event EventHandler CancelEvent;

        public event EventHandler DismissEvent;

        public View FindViewById(int id) => _views.Select(v => v.FindViewById(id)).FirstOrDefault(v => v != null);

        public void SetCancelable(bool flag)
        {
            Cancelable = flag;
            CanceledOnTouchOutside &= flag;
        }

        public void SetCanceledOnTouchOutside(bool cancel) => CanceledOnTouchOutside = cancel;

        public void SetOnShowListener(IDialogInterfaceOnShowListener listener) => _onShowListener = listener;

        public void Show()
        {
            if (IsShowing)
                return;
            IsShowing = true;
            lock (ShowingDialogs)
                ShowingDialogs.Add(this);
            _onShowListener?.OnShow(this);
        }

        public void Dismiss()
        {
            if (!IsShowing)
                return;
            IsShowing = false;
            lock (ShowingDialogs)
                ShowingDialogs.Remove(this);
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Closes the dialog as a back press does: told to the cancel handlers, then dismissed.</summary>
        public void Cancel()
        {
            CancelEvent?.Invoke(this, EventArgs.Empty);
            Dismiss();
        }

        /// <summary>A back press: cancels the dialog unless it is not cancelable.</summary>
        public void OnBackPressed()
        {
            if (Cancelable)
                Cancel();
        }

        protected void AddView(View view) => _views.Add(view);
    }

    public class AlertDialog : Dialog
    {
        private readonly Dictionary<int, Button> _buttons = new();

        protected AlertDialog(Context context) : base(context)
        {
        }

        public string Title { get; private set; }

        public string Message { get; private set; }

        /// <summary>The list of the dialog's items, when it was built with an adapter; else null.</summary>
        public ListView ListView { get; private set; }

        /// <summary>The button of a DialogButtonType, or null when the dialog has none.</summary>
        public Button GetButton(int whichButton) => _buttons.TryGetValue(whichButton, out var button) ? button : null;

        /// <summary>A button press answers the dialog, then closes it.</summary>
        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler)
        {
            var button = new Button(Context) { Text = text };
            button.Click += (sender, e) =>
            {
                handler?.Invoke(this, new DialogClickEventArgs(whichButton));
                Dismiss();
            };
            _buttons[whichButton] = button;
        }

        public class Builder
        {
            private readonly Context _context;
            private readonly List<(DialogButtonType Which, string Text, EventHandler<DialogClickEventArgs> Handler)> _buttons = new();
            private string _title;
            private string _message;
            private IListAdapter _adapter;
            private EventHandler<DialogClickEventArgs> _itemHandler;

            public Builder(Context context)
            {
                _context = context;
            }

            /// <summary>The theme only changes how the dialog looks, and nothing is drawn here.</summary>
            public Builder(Context context, int themeResId) : this(context)
            {
            }

            public Builder SetTitle(string title)
            {
                _title = title;
                return this;
            }

            public Builder SetMessage(string message)
            {
                _message = message;
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                _buttons.Add((DialogButtonType.Positive, text, handler));
                return this;
            }

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                _buttons.Add((DialogButtonType.Negative, text, handler));
                return this;
            }

            /// <summary>The dialog lists the adapter's items; a tap on one tells the handler its position and closes the dialog.</summary>
            public Builder SetAdapter(IListAdapter adapter, EventHandler<DialogClickEventArgs> handler)
            {
                _adapter = adapter;
                _itemHandler = handler;
                return this;
            }

            protected virtual AlertDialog NewDialog(Context context) => new(context);

            public AlertDialog Create()
            {
                var dialog = NewDialog(_context);
                dialog.Title = _title;
                dialog.Message = _message;
                dialog.AddView(new TextView(_context) { Id = Android.Resource.Id.Message, Text = _message });
                foreach (var (which, text, handler) in _buttons)
                    dialog.SetButton((int)which, text, handler);
                if (_adapter != null)
                {
                    var itemHandler = _itemHandler;
                    dialog.ListView = new ListView(_context) { Adapter = _adapter };
                    dialog.ListView.ItemClick += (sender, e) =>
                    {
                        itemHandler?.Invoke(dialog, new DialogClickEventArgs(e.Position));
                        dialog.Dismiss();
                    };
                    dialog.AddView(dialog.ListView);
                }
                return dialog;
            }

            public AlertDialog Show()
            {
                var dialog = Create();
                dialog.Show();
                return dialog;
            }
        }
    }

    /// <summary>Picks a date (month 0 to 11), starting at the one given; its OK button tells the callback the date picked.</summary>
    public class DatePickerDialog : AlertDialog
    {
        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : base(context)
        {
            UpdateDate(year, monthOfYear, dayOfMonth);
            SetButton((int)DialogButtonType.Positive, "OK", (sender, e) => callBack?.Invoke(this, new DateSetEventArgs(Date)));
            SetButton((int)DialogButtonType.Negative, "Cancel", null);
        }

        public DateTime Date { get; private set; }

        public void UpdateDate(int year, int month, int dayOfMonth) => Date = new DateTime(year, month + 1, dayOfMonth);

        public class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(DateTime date)
            {
                Date = date;
            }

            public DateTime Date { get; }
        }
    }

    /// <summary>Picks a time of day, starting at the one given; its OK button tells the callback the time picked.</summary>
    public class TimePickerDialog : AlertDialog
    {
        public TimePickerDialog(Context context, EventHandler<TimeSetEventArgs> callBack, int hourOfDay, int minute, bool is24HourView) : base(context)
        {
            UpdateTime(hourOfDay, minute);
            SetButton((int)DialogButtonType.Positive, "OK", (sender, e) => callBack?.Invoke(this, new TimeSetEventArgs(HourOfDay, Minute)));
            SetButton((int)DialogButtonType.Negative, "Cancel", null);
        }

        public int HourOfDay { get; private set; }

        public int Minute { get; private set; }

        public void UpdateTime(int hourOfDay, int minuteOfHour)
        {
            HourOfDay = hourOfDay;
            Minute = minuteOfHour;
        }

        public class TimeSetEventArgs : EventArgs
        {
            public TimeSetEventArgs(int hourOfDay, int minute)
            {
                HourOfDay = hourOfDay;
                Minute = minute;
            }

            public int HourOfDay { get; }

            public int Minute { get; }
        }
    }

    public class DialogFragment : Java.Lang.Object
    {
        protected DialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    [Flags]
    public enum PendingIntentFlags
    {
        UpdateCurrent = 0x08000000,
        Immutable = 0x04000000,
    }

    /// <summary>An intent to be sent later on the app's behalf: to start an activity or to a broadcast receiver.</summary>
    public sealed class PendingIntent : Java.Lang.Object
    {
        private PendingIntent(Intent intent, int requestCode, bool broadcast)
        {
            Intent = intent;
            RequestCode = requestCode;
            IsBroadcast = broadcast;
        }

        public Intent Intent { get; }

        public int RequestCode { get; }

        public bool IsBroadcast { get; }

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new(intent, requestCode, false);

        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new(intent, requestCode, true);

        /// <summary>What the system does when the user taps it: the broadcast is sent, or the activity started.</summary>
        public void Send()
        {
            if (IsBroadcast)
                ActivityThread.SendBroadcast(Intent);
            else
                Application.Context.StartActivity(Intent);
        }
    }

    [Flags]
    public enum NotificationFlags
    {
        OngoingEvent = 0x2,
        NoClear = 0x20,
    }

    [Flags]
    public enum NotificationDefaults
    {
        Sound = 1,
        Vibrate = 2,
    }

    public enum NotificationImportance
    {
        Low = 2,
        Default = 3,
        High = 4,
    }

    public enum NotificationVisibility
    {
        Secret = -1,
        Private = 0,
        Public = 1,
    }

    /// <summary>A notification: keeps what it shows, its actions and what a tap on it starts.</summary>
    public class Notification : Java.Lang.Object
    {
        public NotificationFlags Flags { get; set; }

        public string ChannelId { get; set; }

        public string Title { get; set; }

        public string Text { get; set; }

        public int SmallIcon { get; set; }

        public PendingIntent ContentIntent { get; set; }

        public IList<Action> Actions { get; } = new List<Action>();

        public class Action : Java.Lang.Object
        {
            public Action(int icon, string title, PendingIntent intent)
            {
                Icon = icon;
                Title = title;
                ActionIntent = intent;
            }

            public int Icon { get; }

            public string Title { get; }

            public PendingIntent ActionIntent { get; }
        }

        public class Style : Java.Lang.Object
        {
        }

        public class BigTextStyle : Style
        {
            public string Text { get; private set; }

            public BigTextStyle BigText(string cs)
            {
                Text = cs;
                return this;
            }
        }

        public class Builder
        {
            private readonly Notification _notification;

            public Builder(Context context, string channelId)
            {
                _notification = new Notification { ChannelId = channelId };
            }

            public Builder SetDefaults(NotificationDefaults defaults) => this;

            public Builder SetAutoCancel(bool autoCancel) => this;

            public Builder SetSmallIcon(int icon)
            {
                _notification.SmallIcon = icon;
                return this;
            }

            public Builder SetStyle(Style style) => this;

            public Builder SetContentText(string text)
            {
                _notification.Text = text;
                return this;
            }

            public Builder SetContentTitle(string title)
            {
                _notification.Title = title;
                return this;
            }

            public Builder SetContentIntent(PendingIntent intent)
            {
                _notification.ContentIntent = intent;
                return this;
            }

            public Builder AddAction(Action action)
            {
                _notification.Actions.Add(action);
                return this;
            }

            public Notification Build() => _notification;
        }
    }

    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
            Name = name;
            Importance = importance;
        }

        public string Id { get; }

        public string Name { get; }

        public NotificationImportance Importance { get; }

        public int LightColor { get; set; }

        public NotificationVisibility LockscreenVisibility { get; set; }
    }

    /// <summary>Keeps the channels created and the notifications posted, by id, until they are cancelled.</summary>
    public class NotificationManager : Java.Lang.Object
    {
        private readonly Dictionary<string, NotificationChannel> _channels = new();
        private readonly Dictionary<int, Notification> _posted = new();

        public IReadOnlyDictionary<string, NotificationChannel> Channels
        {
            get
            {
                lock (_channels)
                    return new Dictionary<string, NotificationChannel>(_channels);
            }
        }

        public IReadOnlyDictionary<int, Notification> Posted
        {
            get
            {
                lock (_posted)
                    return new Dictionary<int, Notification>(_posted);
            }
        }

        public void CreateNotificationChannel(NotificationChannel channel)
        {
            lock (_channels)
                _channels[channel.Id] = channel;
        }

        /// <summary>Posts the notification under the id; one posted before under it is replaced.</summary>
        public void Notify(int id, Notification notification)
        {
            lock (_posted)
                _posted[id] = notification;
        }

        public void Cancel(int id)
        {
            lock (_posted)
                _posted.Remove(id);
        }

        public void CancelAll()
        {
            lock (_posted)
                _posted.Clear();
        }
    }
}
