// Stand-in for Android.App (Mono.Android): the application object, activities, alert dialogs
// and the notification manager. Nothing is drawn: a shown dialog is listed in Dialog.Showing
// with its title, message and buttons until it is dismissed.
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public class Application : Context
    {
        private static Context _context;

        public Application()
        {
            _context = this;
        }

        public Application(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
            _context = this;
        }

        /// <summary>
        /// The application object of this process. The Android system always makes one, so a
        /// plain one is made if the host has not created its own yet.
        /// </summary>
        public static Context Context => _context ??= new Application();

        public virtual void OnCreate()
        {
        }

        public virtual void OnTerminate()
        {
        }
    }

    public class Activity : Context
    {
        public Window Window { get; } = new Window();
    }

    public class Dialog : Java.Lang.Object
    {
        private static readonly List<Dialog> ShowingDialogs = new();
        private readonly List<View> _views = new();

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

        public event EventHandler CancelEvent;

        public View FindViewById(int id) => _views.FirstOrDefault(v => v.Id == id);

        public void Show()
        {
            IsShowing = true;
            lock (ShowingDialogs)
                ShowingDialogs.Add(this);
        }

        public void Dismiss()
        {
            IsShowing = false;
            lock (ShowingDialogs)
                ShowingDialogs.Remove(this);
        }

        /// <summary>What a back press or a tap outside does.</summary>
        public void Cancel()
        {
            Dismiss();
            CancelEvent?.Invoke(this, EventArgs.Empty);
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

        /// <summary>The button of a DialogButtonType, or null when the dialog has none.</summary>
        public Button GetButton(int whichButton) => _buttons.TryGetValue(whichButton, out var button) ? button : null;

        public class Builder
        {
            private readonly Context _context;
            private readonly List<(DialogButtonType Which, string Text, EventHandler<DialogClickEventArgs> Handler)> _buttons = new();
            private string _title;
            private string _message;

            public Builder(Context context)
            {
                _context = context;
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

            public AlertDialog Create()
            {
                var dialog = new AlertDialog(_context) { Title = _title, Message = _message };
                dialog.AddView(new TextView(_context) { Id = Android.Resource.Id.Message, Text = _message });
                foreach (var (which, text, handler) in _buttons)
                {
                    var button = new Button(_context) { Text = text };
                    // A button press answers the dialog, then closes it.
                    button.Click += (sender, e) =>
                    {
                        handler?.Invoke(dialog, new DialogClickEventArgs((int)which));
                        dialog.Dismiss();
                    };
                    dialog._buttons[(int)which] = button;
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

    /// <summary>This host posts no notification, so there is none to cancel.</summary>
    public class NotificationManager : Java.Lang.Object
    {
        public void CancelAll()
        {
        }
    }
}
