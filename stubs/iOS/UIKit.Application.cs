// Stand-in for the application level of UIKit (.NET for iOS): UIApplication.Main makes the
// application and its delegate and launches it, with the launch options the host sets; the
// application keeps its windows (in one scene), the local notifications scheduled, and the URLs it
// was asked to open; the host or a test sends it to the background and back, as the home button
// does; a window shows its root controller; an alert view shows (UIAlertView.Showing) until it is
// dismissed. The device (UIDevice, UIScreen) answers what the host sets.
using CoreGraphics;
using Foundation;
using ObjCRuntime;

namespace UIKit
{
    public interface IUIApplicationDelegate : INativeObject
    {
    }

    public class UIApplicationDelegate : UIResponder, IUIApplicationDelegate
    {
        public virtual UIWindow Window { get; set; }

        public virtual bool WillFinishLaunching(UIApplication application, NSDictionary launchOptions) => true;

        public virtual bool FinishedLaunching(UIApplication application, NSDictionary launchOptions) => true;

        public virtual void OnActivated(UIApplication application)
        {
        }

        public virtual void DidEnterBackground(UIApplication application)
        {
        }

        public virtual bool OpenUrl(UIApplication app, NSUrl url, NSDictionary options) => false;

        public virtual void ReceivedLocalNotification(UIApplication application, UILocalNotification notification)
        {
        }

        public virtual void HandleAction(UIApplication application, string actionIdentifier, UILocalNotification localNotification, Action completionHandler)
        {
        }

        public virtual void RegisteredForRemoteNotifications(UIApplication application, NSData deviceToken)
        {
        }

        public virtual void FailedToRegisterForRemoteNotifications(UIApplication application, NSError error)
        {
        }

        public virtual void DidReceiveRemoteNotification(UIApplication application, NSDictionary userInfo, Action<UIBackgroundFetchResult> completionHandler)
        {
        }
    }

    public enum UIBackgroundFetchResult
    {
        NewData,
        NoData,
        Failed,
    }

    public enum UIApplicationState
    {
        Active,
        Inactive,
        Background,
    }

    public class UIApplication : UIResponder
    {
        private readonly List<UILocalNotification> _scheduled = new();
        private readonly List<NSUrl> _opened = new();
        private nint _lastBackgroundTask;

        public static readonly NSString LaunchOptionsLocationKey = new NSString("UIApplicationLaunchOptionsLocationKey");

        public static readonly NSString LaunchOptionsLocalNotificationKey = new NSString("UIApplicationLaunchOptionsLocalNotificationKey");

        public static readonly NSString LaunchOptionsUrlKey = new NSString("UIApplicationLaunchOptionsURLKey");

        /// <summary>What the system launches the app with (the link that opened it, say); the host sets it before Main.</summary>
        public static NSDictionary LaunchOptions { get; set; }

        public static UIApplication SharedApplication { get; } = new UIApplication();

        public IUIApplicationDelegate Delegate { get; private set; }

        public UIApplicationState ApplicationState { get; private set; } = UIApplicationState.Inactive;

        public UIStatusBarStyle StatusBarStyle { get; private set; }

        /// <summary>Whether the app keeps the screen from locking itself when idle.</summary>
        public bool IdleTimerDisabled { get; set; }

        public UIUserNotificationSettings CurrentUserNotificationSettings { get; private set; }

        /// <summary>The app's one scene, which holds its windows.</summary>
        public UIWindowScene Scene { get; } = new UIWindowScene();

        public NSSet<UIScene> ConnectedScenes => new NSSet<UIScene>(Scene);

        public UIWindow[] Windows => Scene.Windows;

        public UIWindow KeyWindow => Scene.Windows.FirstOrDefault(window => window.IsKeyWindow);

        public UILocalNotification[] ScheduledLocalNotifications => _scheduled.ToArray();

        /// <summary>The URLs the app asked the system to open, oldest first.</summary>
        public NSUrl[] OpenedUrls => _opened.ToArray();

        /// <summary>The URL schemes the device has an app for (browser, phone, mail, the store); the host adds the ones its device has.</summary>
        public ISet<string> OpenableUrlSchemes { get; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "http", "https", "tel", "mailto", "itms" };

        /// <summary>
        /// Starts the app as iOS does: makes the application delegate of the given type, then runs its
        /// launching (WillFinishLaunching, FinishedLaunching) with the launch options, hands it the link
        /// it was opened with (OpenUrl), and activates it (OnActivated), after which its visible windows
        /// show their controllers. With no run loop here, it then returns; the host goes on from there.
        /// A launch is a new process of the app: no alert view of an earlier one shows.
        /// </summary>
        public static void Main(string[] args, string principalClassName, Type delegateType)
        {
            var application = SharedApplication;
            UIAlertView.EndAll();
            var options = LaunchOptions;
            var appDelegate = (UIApplicationDelegate)Activator.CreateInstance(delegateType);
            application.Delegate = appDelegate;
            application.ApplicationState = UIApplicationState.Inactive;
            var launched = appDelegate.WillFinishLaunching(application, options) & appDelegate.FinishedLaunching(application, options);
            if (launched && options?[LaunchOptionsUrlKey] is NSUrl url)
                appDelegate.OpenUrl(application, url, options);
            application.ApplicationState = UIApplicationState.Active;
            appDelegate.OnActivated(application);
            foreach (var window in application.Windows.Where(window => !window.Hidden))
                window.RootViewController?.Appear(false);
        }

        /// <summary>
        /// Done by the host or a test: the home button. The app goes to the background
        /// (DidEnterBackground); its controllers stay as they are.
        /// </summary>
        public void EnterBackground()
        {
            ApplicationState = UIApplicationState.Background;
            ((UIApplicationDelegate)Delegate).DidEnterBackground(this);
        }

        /// <summary>Done by the host or a test: the app brought back to the front, active again (OnActivated).</summary>
        public void EnterForeground()
        {
            ApplicationState = UIApplicationState.Active;
            ((UIApplicationDelegate)Delegate).OnActivated(this);
        }

        public void SetStatusBarStyle(UIStatusBarStyle statusBarStyle, bool animated) => StatusBarStyle = statusBarStyle;

        /// <summary>Whether the device has an app for the URL's scheme.</summary>
        public bool CanOpenUrl(NSUrl url) => url is not null && Uri.TryCreate(url.AbsoluteString, UriKind.Absolute, out var uri) && OpenableUrlSchemes.Contains(uri.Scheme);

        /// <summary>Hands the URL to the app for its scheme, and keeps it; false when the device has none.</summary>
        public bool OpenUrl(NSUrl url)
        {
            if (!CanOpenUrl(url))
                return false;
            _opened.Add(url);
            return true;
        }

        public void OpenUrl(NSUrl url, NSDictionary options, Action<bool> completion) => completion?.Invoke(OpenUrl(url));

        public void ScheduleLocalNotification(UILocalNotification notification) => _scheduled.Add(notification);

        public void CancelLocalNotification(UILocalNotification notification) => _scheduled.Remove(notification);

        public void RegisterUserNotificationSettings(UIUserNotificationSettings notificationSettings) => CurrentUserNotificationSettings = notificationSettings;

        /// <summary>Whether the app asked for a push token; the host hands one to the delegate (RegisteredForRemoteNotifications), as the system would.</summary>
        public bool IsRegisteredForRemoteNotifications { get; private set; }

        public void RegisterForRemoteNotifications() => IsRegisteredForRemoteNotifications = true;

        /// <summary>Begins a task that may go on in the background; the app is never suspended here, so it is never cut short.</summary>
        public nint BeginBackgroundTask(string taskName, Action expirationHandler) => ++_lastBackgroundTask;

        public void EndBackgroundTask(nint taskId)
        {
        }
    }

    public class UIScene : UIResponder
    {
    }

    public class UIWindowScene : UIScene
    {
        private readonly List<UIWindow> _windows = new();

        public UIWindow[] Windows => _windows.ToArray();

        internal void Add(UIWindow window)
        {
            if (!_windows.Contains(window))
                _windows.Add(window);
        }
    }

    /// <summary>A window: shows its root controller's view, and the controller appears once the window is visible.</summary>
    public class UIWindow : UIView
    {
        private UIViewController _rootViewController;

        public UIWindow()
        {
            Hidden = true;
        }

        public UIWindow(CGRect frame) : base(frame)
        {
            Hidden = true;
        }

        public UIWindow(UIWindowScene windowScene) : this(UIScreen.MainScreen.Bounds)
        {
            WindowScene = windowScene;
        }

        public UIWindowScene WindowScene { get; private set; }

        public bool IsKeyWindow { get; private set; }

        public virtual UIViewController RootViewController
        {
            get => _rootViewController;
            set
            {
                var old = _rootViewController;
                if (old == value)
                    return;
                old?.Disappear(false);
                old?.View.RemoveFromSuperview();
                _rootViewController = value;
                if (value is null)
                    return;
                AddSubview(value.View);
                if (!Hidden)
                    value.Appear(false);
            }
        }

        /// <summary>Makes this the key window and shows it, with its root controller (once the app is active, as its first frame).</summary>
        public virtual void MakeKeyAndVisible()
        {
            WindowScene ??= UIApplication.SharedApplication.Scene;
            WindowScene.Add(this);
            foreach (var window in WindowScene.Windows)
                window.IsKeyWindow = window == this;
            Hidden = false;
            if (UIApplication.SharedApplication.ApplicationState == UIApplicationState.Active)
                _rootViewController?.Appear(false);
        }
    }

    /// <summary>The device: what it is and runs, as the host sets it.</summary>
    public class UIDevice : NSObject
    {
        public static UIDevice CurrentDevice { get; } = new UIDevice();

        public string SystemVersion { get; set; } = "17.0";

        public string Model { get; set; } = "iPhone";

        public string Name { get; set; } = "iPhone";

        public UIDeviceOrientation Orientation { get; set; } = UIDeviceOrientation.Portrait;

        /// <summary>Whether the system version is at least major.minor.</summary>
        public bool CheckSystemVersion(int major, int minor) => new Version(SystemVersion.Contains('.') ? SystemVersion : SystemVersion + ".0") >= new Version(major, minor);

        /// <summary>Sets the device's "orientation" by key-value coding, as apps turn the device to an orientation.</summary>
        public override void SetValueForKey(NSObject value, NSString key)
        {
            if ((string)key == "orientation" && value is NSNumber number)
                Orientation = (UIDeviceOrientation)number.Int32Value;
            else
                base.SetValueForKey(value, key);
        }
    }

    public enum UIDeviceOrientation
    {
        Unknown,
        Portrait,
        PortraitUpsideDown,
        LandscapeLeft,
        LandscapeRight,
        FaceUp,
        FaceDown,
    }

    public enum UIInterfaceOrientation
    {
        Unknown,
        Portrait,
        PortraitUpsideDown,
        LandscapeRight,
        LandscapeLeft,
    }

    /// <summary>The general pasteboard keeps the text copied to it.</summary>
    public class UIPasteboard : NSObject
    {
        public static UIPasteboard General { get; } = new UIPasteboard();

        public string String { get; set; }
    }

    /// <summary>The screen: its size in points, as the host sets it.</summary>
    public class UIScreen : NSObject
    {
        public static UIScreen MainScreen { get; } = new UIScreen();

        public CGRect Bounds { get; set; } = new CGRect(0, 0, 390, 844);
    }

    public enum UIAccessibilityPostNotification
    {
        LayoutChanged,
        ScreenChanged,
        Announcement,
        PageScrolled,
    }

    /// <summary>The accessibility notifications posted, oldest first; no screen reader reads them here.</summary>
    public static class UIAccessibility
    {
        private static readonly List<(UIAccessibilityPostNotification, NSObject)> Posted = new();

        public static (UIAccessibilityPostNotification Notification, NSObject Argument)[] PostedNotifications
        {
            get
            {
                lock (Posted)
                    return Posted.ToArray();
            }
        }

        public static void PostNotification(UIAccessibilityPostNotification notification, NSObject argument)
        {
            lock (Posted)
                Posted.Add((notification, argument));
        }
    }

    public static class UIGraphics
    {
        private static CGSize? _imageContextSize;

        /// <summary>The context drawing goes to; it paints nothing.</summary>
        public static CGContext GetCurrentContext() => new CGContext();

        /// <summary>Starts drawing into an image of the size; its pixels are not kept.</summary>
        public static void BeginImageContext(CGSize size) => _imageContextSize = size;

        /// <summary>The image drawn since BeginImageContext, or null outside one.</summary>
        public static UIImage GetImageFromCurrentImageContext() => _imageContextSize is null ? null : new UIImage(new CGImage());

        public static void EndImageContext() => _imageContextSize = null;
    }

    /// <summary>A notification for the app to post at a time, with its texts and user info.</summary>
    public class UILocalNotification : NSObject
    {
        public static readonly string DefaultSoundName = "UILocalNotificationDefaultSoundName";

        public NSDate FireDate { get; set; }

        public NSTimeZone TimeZone { get; set; }

        public string AlertTitle { get; set; }

        public string AlertBody { get; set; }

        public string SoundName { get; set; }

        public string Category { get; set; }

        public NSDictionary UserInfo { get; set; }
    }

    [Flags]
    public enum UIUserNotificationType : ulong
    {
        None = 0,
        Badge = 1,
        Sound = 2,
        Alert = 4,
    }

    public enum UIUserNotificationActivationMode
    {
        Foreground,
        Background,
    }

    public enum UIUserNotificationActionContext
    {
        Default,
        Minimal,
    }

    public class UIUserNotificationAction : NSObject
    {
        public string Identifier { get; set; }

        public string Title { get; set; }

        public UIUserNotificationActivationMode ActivationMode { get; set; }

        public bool Destructive { get; set; }

        public bool AuthenticationRequired { get; set; }
    }

    public class UIMutableUserNotificationAction : UIUserNotificationAction
    {
    }

    public class UIUserNotificationCategory : NSObject
    {
        protected readonly Dictionary<UIUserNotificationActionContext, UIUserNotificationAction[]> Actions = new();

        public string Identifier { get; set; }
    }

    public class UIMutableUserNotificationCategory : UIUserNotificationCategory
    {
        public void SetActions(UIUserNotificationAction[] actions, UIUserNotificationActionContext context) => Actions[context] = actions;
    }

    public class UIUserNotificationSettings : NSObject
    {
        private UIUserNotificationSettings(UIUserNotificationType types, NSSet categories)
        {
            Types = types;
            Categories = categories;
        }

        public UIUserNotificationType Types { get; }

        public NSSet Categories { get; }

        public static UIUserNotificationSettings GetSettingsForTypes(UIUserNotificationType types, NSSet categories) => new UIUserNotificationSettings(types, categories);
    }

    public interface IUIAlertViewDelegate : INativeObject
    {
    }

    /// <summary>An alert with buttons, the cancel button first, listed in Showing from Show until it is dismissed; the host or a test taps a button (Tap), which raises Clicked, then dismisses the alert with it (DismissWithClickedButtonIndex), which raises Dismissed.</summary>
    public class UIAlertView : UIView
    {
        private static readonly List<UIAlertView> ShowingViews = new();
        private readonly List<string> _buttons = new();

        public UIAlertView(string title, string message, IUIAlertViewDelegate del, string cancelButtonTitle, params string[] otherButtons)
        {
            Title = title;
            Message = message;
            if (cancelButtonTitle is not null)
            {
                CancelButtonIndex = 0;
                _buttons.Add(cancelButtonTitle);
            }
            _buttons.AddRange(otherButtons ?? Array.Empty<string>());
        }

        public event EventHandler<UIButtonEventArgs> Clicked;

        public event EventHandler<UIButtonEventArgs> Dismissed;

        public string Title { get; set; }

        public string Message { get; set; }

        public nint CancelButtonIndex { get; set; } = -1;

        public bool Visible { get; private set; }

        /// <summary>The alert views shown and not yet dismissed, oldest first.</summary>
        public static IReadOnlyList<UIAlertView> Showing
        {
            get
            {
                lock (ShowingViews)
                    return ShowingViews.ToList();
            }
        }

        public nint ButtonCount => _buttons.Count;

        public string ButtonTitle(nint index) => _buttons[(int)index];

        public virtual void Show()
        {
            if (Visible)
                return;
            Visible = true;
            lock (ShowingViews)
                ShowingViews.Add(this);
        }

        public virtual void DismissWithClickedButtonIndex(nint index, bool animated)
        {
            Visible = false;
            lock (ShowingViews)
                ShowingViews.Remove(this);
            Dismissed?.Invoke(this, new UIButtonEventArgs(index));
        }

        /// <summary>A launch is a new process of the app: the alert views of the one before are gone.</summary>
        internal static void EndAll()
        {
            lock (ShowingViews)
                ShowingViews.Clear();
        }

        /// <summary>Done by the host or a test: the button at the index is tapped.</summary>
        public void Tap(nint index)
        {
            Clicked?.Invoke(this, new UIButtonEventArgs(index));
            DismissWithClickedButtonIndex(index, true);
        }
    }

    public class UIButtonEventArgs : EventArgs
    {
        public UIButtonEventArgs(nint buttonIndex)
        {
            ButtonIndex = buttonIndex;
        }

        public nint ButtonIndex { get; }
    }
}
