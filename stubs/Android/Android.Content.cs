// Stand-in for Android.Content, Android.Content.PM and Android.Content.Res (Mono.Android).
// One app runs per process: its package record, resources, preferences, files and system
// services are shared by all its contexts. Preferences live in memory for the process; files are
// kept under the temp folder of this machine; a started activity is recorded, nothing is shown.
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

        private static readonly ApplicationInfo AppInfo = new() { PackageName = Assembly.GetEntryAssembly()?.GetName().Name };
        private static readonly PackageManager Packages = new();
        private static readonly Resources AppResources = new();
        private static readonly Dictionary<string, ISharedPreferences> Preferences = new();
        private static readonly Dictionary<string, Java.Lang.Object> Services = new();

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

        /// <summary>The intents this context started, oldest first.</summary>
        public IReadOnlyList<Intent> StartedActivities => _startedActivities;

        public string GetString(int resId) => Resources.GetString(resId);

        public virtual void StartActivity(Intent intent)
        {
            _startedActivities.Add(intent);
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
    }

    /// <summary>Keeps its action, data, type, flags, component and extras.</summary>
    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionCall = "android.intent.action.CALL";
        public const string ActionEdit = "android.intent.action.EDIT";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";

        private readonly Dictionary<string, object> _extras = new();

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri) : this(action)
        {
            Data = uri;
        }

        public string Action { get; }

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

        public Intent SetClassName(string packageName, string className)
        {
            Component = new ComponentName(packageName, className);
            return this;
        }

        public Intent PutExtra(string name, bool value) => Put(name, value);

        public Intent PutExtra(string name, long value) => Put(name, value);

        public Intent PutExtra(string name, string value) => Put(name, value);

        public Intent PutExtra(string name, string[] value) => Put(name, value);

        public bool GetBooleanExtra(string name, bool defaultValue) => _extras.TryGetValue(name, out var v) && v is bool b ? b : defaultValue;

        public long GetLongExtra(string name, long defaultValue) => _extras.TryGetValue(name, out var v) && v is long l ? l : defaultValue;

        public string GetStringExtra(string name) => _extras.TryGetValue(name, out var v) ? v as string : null;

        public string[] GetStringArrayExtra(string name) => _extras.TryGetValue(name, out var v) ? v as string[] : null;

        private Intent Put(string name, object value)
        {
            _extras[name] = value;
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
    /// <summary>The app's string resources by id.</summary>
    public class Resources : Java.Lang.Object
    {
        private readonly Dictionary<int, string> _strings = new();

        public void AddString(int id, string value)
        {
            lock (_strings)
                _strings[id] = value;
        }

        public string GetString(int id)
        {
            lock (_strings)
                return _strings.TryGetValue(id, out var value) ? value : throw new KeyNotFoundException($"String resource {id} not found");
        }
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
