// Stand-in for Android.Content, Android.Content.PM and Android.Content.Res (Mono.Android).
// One app runs per process: its package record, resources, preferences, files and system
// services are shared by all its contexts. Preferences live in memory for the process; files are
// kept under the temp folder of this machine; a started activity or service is recorded (the host
// creates and drives it), a sent broadcast too; nothing is shown.
using System.Reflection;
using Android.Content.PM;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string WindowService = "window";
        public const string ConnectivityService = "connectivity";
        public const string NotificationService = "notification";
        public const string LocationService = "location";
        public const string VibratorService = "vibrator";
        public const string LayoutInflaterService = "layout_inflater";
        public const string InputMethodService = "input_method";
        public const string BluetoothService = "bluetooth";
        public const string ClipboardService = "clipboard";

        private static readonly ApplicationInfo AppInfo = new() { PackageName = Assembly.GetEntryAssembly()?.GetName().Name };
        private static readonly PackageManager Packages = new();
        private static readonly Resources AppResources = new();
        private static readonly Dictionary<string, ISharedPreferences> Preferences = new();
        private static readonly Dictionary<string, Java.Lang.Object> Services = new();

        private static readonly List<Intent> RunningServices = new();
        private static readonly Resources.Theme AppTheme = new();

        private readonly List<Intent> _startedActivities = new();

        protected Context()
        {
        }

        protected Context(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public virtual ApplicationInfo ApplicationInfo => AppInfo;

        public virtual string PackageName => ApplicationInfo.PackageName;

        public virtual PackageManager PackageManager => Packages;

        public virtual Resources Resources => AppResources;

        public virtual Resources.Theme Theme => AppTheme;

        /// <summary>The context of the application this context belongs to.</summary>
        public virtual Context ApplicationContext => Android.App.Application.Context;

        /// <summary>The intents this context started, oldest first.</summary>
        public IReadOnlyList<Intent> StartedActivities => _startedActivities;

        /// <summary>The services started and not stopped since, by any context of the app, oldest first.</summary>
        public static IReadOnlyList<Intent> StartedServices
        {
            get
            {
                lock (RunningServices)
                    return RunningServices.ToList();
            }
        }

        public string GetString(int resId) => Resources.GetString(resId);

        public virtual void StartActivity(Intent intent)
        {
            _startedActivities.Add(intent);
        }

        public ComponentName StartService(Intent service)
        {
            lock (RunningServices)
            {
                RunningServices.RemoveAll(s => Equals(s.Component, service.Component));
                RunningServices.Add(service);
            }
            return service.Component;
        }

        /// <summary>True when a service of that component was running.</summary>
        public bool StopService(Intent name)
        {
            lock (RunningServices)
                return RunningServices.RemoveAll(s => Equals(s.Component, name.Component)) > 0;
        }

        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            lock (Preferences)
            {
                if (!Preferences.TryGetValue(name, out var preferences))
                {
                    preferences = new SharedPreferences();
                    Preferences[name] = preferences;
                }
                return preferences;
            }
        }

        /// <summary>Null for a service this host does not have, as on a device.</summary>
        public Java.Lang.Object GetSystemService(string name)
        {
            lock (Services)
            {
                if (!Services.TryGetValue(name, out var service))
                {
                    service = name switch
                    {
                        WindowService => new Android.Views.WindowManager(),
                        ConnectivityService => new Android.Net.ConnectivityManager(),
                        NotificationService => new Android.App.NotificationManager(),
                        LocationService => new Android.Locations.LocationManager(),
                        VibratorService => new Android.OS.Vibrator(),
                        LayoutInflaterService => new Android.Views.LayoutInflater(this),
                        InputMethodService => new Android.Views.InputMethods.InputMethodManager(),
                        BluetoothService => new Android.Bluetooth.BluetoothManager(),
                        ClipboardService => new ClipboardManager(),
                        _ => null,
                    };
                    if (service != null)
                        Services[name] = service;
                }
                return service;
            }
        }

        public Java.IO.File FilesDir
        {
            get
            {
                var path = Path.Combine(Path.GetTempPath(), "android-host", PackageName ?? "app", "files");
                Directory.CreateDirectory(path);
                return new Java.IO.File(path);
            }
        }

        public Java.IO.File GetFileStreamPath(string name) => new Java.IO.File(Path.Combine(FilesDir.AbsolutePath, name));

        public string[] FileList() => Directory.GetFiles(FilesDir.AbsolutePath).Select(Path.GetFileName).ToArray();

        public TypedArray ObtainStyledAttributes(int[] attrs) => new TypedArray(attrs);

        public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs) => new TypedArray(attrs);

        public TypedArray ObtainStyledAttributes(int resid, int[] attrs) => new TypedArray(attrs);

        public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes) => new TypedArray(attrs);
    }

    public interface IServiceConnection : IJavaObject
    {
    }

    public enum FileCreationMode
    {
        Private = 0,
    }

    public interface ISharedPreferences
    {
        string GetString(string key, string defValue);

        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);

        bool Commit();
    }

    /// <summary>Edits are held by the editor until Commit, then kept for the life of the process.</summary>
    internal class SharedPreferences : ISharedPreferences
    {
        private readonly Dictionary<string, string> _values = new();

        public string GetString(string key, string defValue)
        {
            lock (_values)
                return _values.TryGetValue(key, out var value) ? value : defValue;
        }

        public ISharedPreferencesEditor Edit() => new Editor(this);

        private class Editor : ISharedPreferencesEditor
        {
            private readonly SharedPreferences _owner;
            private readonly Dictionary<string, string> _pending = new();

            public Editor(SharedPreferences owner)
            {
                _owner = owner;
            }

            public ISharedPreferencesEditor PutString(string key, string value)
            {
                _pending[key] = value;
                return this;
            }

            public bool Commit()
            {
                lock (_owner._values)
                {
                    foreach (var pair in _pending)
                        _owner._values[pair.Key] = pair.Value;
                }
                _pending.Clear();
                return true;
            }
        }
    }

    [Flags]
    public enum ActivityFlags
    {
        ClearTask = 0x00008000,
        NewTask = 0x10000000,
    }

    public class ComponentName : Java.Lang.Object
    {
        public ComponentName(string packageName, string className)
        {
            PackageName = packageName;
            ClassName = className;
        }

        public string PackageName { get; }

        public string ClassName { get; }

        public override bool Equals(object obj) => obj is ComponentName other && other.PackageName == PackageName && other.ClassName == ClassName;

        public override int GetHashCode() => HashCode.Combine(PackageName, ClassName);
    }

    /// <summary>Text on a clipboard, with its label.</summary>
    public class ClipData : Java.Lang.Object
    {
        private ClipData(string label, string text)
        {
            Label = label;
            Text = text;
        }

        public string Label { get; }

        public string Text { get; }

        public static ClipData NewPlainText(string label, string text) => new(label, text);
    }

    /// <summary>The device's clipboard: keeps the clip last put on it.</summary>
    public class ClipboardManager : Java.Lang.Object
    {
        public ClipData PrimaryClip { get; set; }
    }

    public class ActivityNotFoundException : Java.Lang.RuntimeException
    {
        public ActivityNotFoundException(string message) : base(message)
        {
        }
    }

    public interface IDialogInterface : IJavaObject
    {
        void Dismiss();

        void Cancel();
    }

    public interface IDialogInterfaceOnShowListener : IJavaObject
    {
        void OnShow(IDialogInterface dialog);
    }

    /// <summary>Receives the broadcasts sent to it; the host calls OnReceive.</summary>
    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public bool Exported { get; set; }

        public string Name { get; set; }
    }

    /// <summary>Keeps its action, data, type, flags, component and extras.</summary>
    public class Intent : Java.Lang.Object
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionMyPackageReplaced = "android.intent.action.MY_PACKAGE_REPLACED";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionCall = "android.intent.action.CALL";
        public const string ActionEdit = "android.intent.action.EDIT";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";

        private readonly Android.OS.Bundle _extras = new();

        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri) : this(action)
        {
            Data = uri;
        }

        /// <summary>An intent for a component of this app: its class name is the type's full name.</summary>
        public Intent(Context packageContext, Type type)
        {
            Component = new ComponentName(packageContext.PackageName, type.FullName);
        }

        public string Action { get; private set; }

        /// <summary>A copy of the extras, or null when there are none.</summary>
        public Android.OS.Bundle Extras
        {
            get
            {
                if (_extras.IsEmpty)
                    return null;
                var copy = new Android.OS.Bundle();
                foreach (var key in _extras.KeySet())
                    copy.Put(key, _extras.Get(key));
                return copy;
            }
        }

        public string Package { get; private set; }

        public Intent SetPackage(string packageName)
        {
            Package = packageName;
            return this;
        }

        public Intent SetAction(string action)
        {
            Action = action;
            return this;
        }

        public Android.Net.Uri Data { get; private set; }

        public string Type { get; private set; }

        public ActivityFlags Flags { get; private set; }

        public ComponentName Component { get; private set; }

        public Intent SetData(Android.Net.Uri data)
        {
            Data = data;
            return this;
        }

        public Intent SetType(string type)
        {
            Type = type;
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent SetClassName(string packageName, string className)
        {
            Component = new ComponentName(packageName, className);
            return this;
        }

        public Intent PutExtra(string name, bool value) => Put(name, value);

        public Intent PutExtra(string name, int value) => Put(name, value);

        public Intent PutExtra(string name, long value) => Put(name, value);

        public Intent PutExtra(string name, string value) => Put(name, value);

        public Intent PutExtra(string name, string[] value) => Put(name, value);

        public bool GetBooleanExtra(string name, bool defaultValue) => _extras.Get(name) is bool b ? b : defaultValue;

        public int GetIntExtra(string name, int defaultValue) => _extras.Get(name) is int i ? i : defaultValue;

        public long GetLongExtra(string name, long defaultValue) => _extras.Get(name) is long l ? l : defaultValue;

        public string GetStringExtra(string name) => _extras.Get(name) as string;

        public string[] GetStringArrayExtra(string name) => _extras.Get(name) as string[];

        private Intent Put(string name, object value)
        {
            _extras.Put(name, value);
            return this;
        }
    }

    public enum DialogButtonType
    {
        Positive = -1,
        Negative = -2,
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; }
    }
}

namespace Android.Content.PM
{
    public enum Permission
    {
        Denied = -1,
        Granted = 0,
    }

    [Flags]
    public enum PackageInfoFlags
    {
        MetaData = 0x80,
    }

    public class ApplicationInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }

        public int LabelRes { get; set; }
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }

        public string VersionName { get; set; }

        public int VersionCode { get; set; }

        public ApplicationInfo ApplicationInfo { get; set; }
    }

    /// <summary>An activity of an installed package that takes an action, for one URI scheme or any.</summary>
    public class ResolveInfo : Java.Lang.Object
    {
        public ResolveInfo(string packageName, string action, string scheme = null)
        {
            PackageName = packageName;
            Action = action;
            Scheme = scheme;
        }

        public string PackageName { get; }

        public string Action { get; }

        public string Scheme { get; }
    }

    /// <summary>Knows the packages and activities installed on this host, none until added.</summary>
    public class PackageManager : Java.Lang.Object
    {
        private readonly Dictionary<string, PackageInfo> _packages = new();
        private readonly List<ResolveInfo> _activities = new();
        private readonly HashSet<string> _granted = new();

        /// <summary>The user's answer to a permission of this app; none is granted at first.</summary>
        public void SetPermission(string permission, bool granted)
        {
            lock (_granted)
            {
                if (granted)
                    _granted.Add(permission);
                else
                    _granted.Remove(permission);
            }
        }

        public Permission CheckPermission(string permission)
        {
            lock (_granted)
                return _granted.Contains(permission) ? Permission.Granted : Permission.Denied;
        }

        public void AddPackage(PackageInfo package, params ResolveInfo[] activities)
        {
            lock (_packages)
            {
                _packages[package.PackageName] = package;
                _activities.AddRange(activities);
            }
        }

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            lock (_packages)
                return _packages.TryGetValue(packageName, out var package) ? package : throw new NameNotFoundException(packageName);
        }

        public ApplicationInfo GetApplicationInfo(string packageName, PackageInfoFlags flags) => GetPackageInfo(packageName, flags).ApplicationInfo;

        /// <summary>An intent to start the package's main activity; null when it is not installed or has none.</summary>
        public Intent GetLaunchIntentForPackage(string packageName)
        {
            lock (_packages)
            {
                if (!_packages.ContainsKey(packageName) || !_activities.Any(a => a.PackageName == packageName && a.Action == Intent.ActionMain))
                    return null;
            }
            return new Intent(Intent.ActionMain).SetPackage(packageName);
        }

        public IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags)
        {
            var scheme = intent.Data?.Scheme;
            lock (_packages)
                return _activities.Where(a => a.Action == intent.Action && (a.Scheme == null || a.Scheme == scheme)).ToList();
        }

        public class NameNotFoundException : Exception
        {
            public NameNotFoundException(string name) : base(name)
            {
            }
        }
    }
}

namespace Android.Content.Res
{
    /// <summary>
    /// The app's resources by id: the strings, colours, dimensions and layouts added to it (by the
    /// host or the resource loader), and their names. An id it does not hold throws NotFoundException,
    /// as on a device; a drawable is a plain drawable of its id.
    /// </summary>
    public class Resources : Java.Lang.Object
    {
        private readonly Dictionary<int, object> _values = new();
        private readonly Dictionary<(string Type, string Name), int> _identifiers = new();

        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new();

        public void AddString(int id, string value) => Add(id, value);

        public void AddColor(int id, Android.Graphics.Color value) => Add(id, value);

        public void AddDimension(int id, int pixels) => Add(id, pixels);

        /// <summary>Adds the layout of that id: how to build its views in a context.</summary>
        public void AddLayout(int id, Func<Context, Android.Views.View> build) => Add(id, build);

        public void AddIdentifier(string type, string name, int id)
        {
            lock (_identifiers)
                _identifiers[(type, name)] = id;
        }

        public string GetString(int id) => Get<string>(id, "String");

        public Android.Graphics.Color GetColor(int id) => Get<Android.Graphics.Color>(id, "Color");

        public Android.Graphics.Color GetColor(int id, Theme theme) => GetColor(id);

        public int GetDimensionPixelSize(int id) => Get<int>(id, "Dimension");

        public Func<Context, Android.Views.View> GetLayout(int id) => Get<Func<Context, Android.Views.View>>(id, "Layout");

        public Android.Graphics.Drawables.Drawable GetDrawable(int id, Theme theme) => new() { ResourceId = id };

        /// <summary>The id of the named resource, or 0 when there is none.</summary>
        public int GetIdentifier(string name, string defType, string defPackage)
        {
            lock (_identifiers)
                return _identifiers.TryGetValue((defType, name), out var id) ? id : 0;
        }

        private void Add(int id, object value)
        {
            lock (_values)
                _values[id] = value;
        }

        private T Get<T>(int id, string kind)
        {
            lock (_values)
                return _values.TryGetValue(id, out var value) && value is T typed ? typed : throw new NotFoundException($"{kind} resource ID #0x{id:x}");
        }

        /// <summary>The attribute values of the app's theme: the ones added to it, none at first.</summary>
        public class Theme : Java.Lang.Object
        {
            private readonly Dictionary<int, int> _attributes = new();

            public void AddAttribute(int attr, int resourceId)
            {
                lock (_attributes)
                    _attributes[attr] = resourceId;
            }

            /// <summary>False when the theme has no value for the attribute.</summary>
            public bool ResolveAttribute(int resid, Android.Util.TypedValue outValue, bool resolveRefs)
            {
                lock (_attributes)
                {
                    if (!_attributes.TryGetValue(resid, out var resourceId))
                        return false;
                    outValue.ResourceId = resourceId;
                    return true;
                }
            }
        }

        public class NotFoundException : Java.Lang.RuntimeException
        {
            public NotFoundException(string message) : base(message)
            {
            }
        }
    }

    /// <summary>A colour for every state; here one colour.</summary>
    public class ColorStateList : Java.Lang.Object
    {
        private ColorStateList(Android.Graphics.Color color)
        {
            DefaultColor = color;
        }

        public Android.Graphics.Color DefaultColor { get; }

        public static ColorStateList ValueOf(Android.Graphics.Color color) => new(color);
    }

    /// <summary>The values of the asked attributes; this host has no themes, so none is set.</summary>
    public class TypedArray : Java.Lang.Object
    {
        public TypedArray(int[] attrs)
        {
            Length = attrs.Length;
        }

        public int Length { get; }

        public bool IsRecycled { get; private set; }

        public void Recycle()
        {
            IsRecycled = true;
        }
    }
}
