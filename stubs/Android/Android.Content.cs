// Stand-in for Android.Content, Android.Content.PM and Android.Content.Res (Mono.Android).
// One app runs per process: its package record, resources, preferences, files and system
// services are shared by all its contexts. Its package (ApkAssets) is the app assembly with its
// manifest and resource files embedded; the resources are read from it. Preferences live in memory
// for the process; files are kept in the installed app's data folder, a new one under the temp
// folder of this machine each time the app is installed; a started activity is recorded; an
// activity or service of the app is started by the system (ActivityThread); nothing is shown.
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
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

        private static readonly ApplicationInfo AppInfo = new() { PackageName = ApkAssets.Manifest?.Root?.Attribute("package")?.Value ?? Assembly.GetEntryAssembly()?.GetName().Name };
        private static readonly PackageManager Packages = new();
        private static readonly Resources AppResources = new();
        private static readonly Dictionary<string, ISharedPreferences> Preferences = new();
        private static readonly Dictionary<string, Java.Lang.Object> Services = new();
        private static readonly Resources.Theme AppTheme = new();
        private static string _dataFolder = NewDataFolder();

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

        public string GetString(int resId) => Resources.GetString(resId);

        /// <summary>Recorded; an activity of the app is started by the system.</summary>
        public virtual void StartActivity(Intent intent)
        {
            _startedActivities.Add(intent);
            Android.App.ActivityThread.StartActivity(intent);
        }

        public ComponentName StartService(Intent service)
        {
            Android.App.ActivityThread.StartService(service);
            return service.Component;
        }

        /// <summary>True when a service of that component was running.</summary>
        public bool StopService(Intent name) => Android.App.ActivityThread.StopService(name);

        /// <summary>The app's data (its preferences and its data folder) is wiped, as on a fresh install.</summary>
        internal static void ClearData()
        {
            lock (Preferences)
            {
                Preferences.Clear();
                Directory.Delete(_dataFolder, true);
                _dataFolder = NewDataFolder();
            }
        }

        /// <summary>
        /// A new data folder for the app, with its files folder, which is the process's home, as
        /// Android sets it: the app's local application data (its SQLite databases) is in it too.
        /// </summary>
        private static string NewDataFolder()
        {
            var folder = Directory.CreateTempSubdirectory("android-app-").FullName;
            Environment.SetEnvironmentVariable("HOME", Directory.CreateDirectory(Path.Combine(folder, "files")).FullName);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", null);
            return folder;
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
                lock (Preferences)
                    return new Java.IO.File(Path.Combine(_dataFolder, "files"));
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
    public class Intent : Java.Lang.Object, Android.OS.IParcelable
    {
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionMyPackageReplaced = "android.intent.action.MY_PACKAGE_REPLACED";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string ActionCall = "android.intent.action.CALL";
        public const string ActionEdit = "android.intent.action.EDIT";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraStream = "android.intent.extra.STREAM";
        public const string ExtraTitle = "android.intent.extra.TITLE";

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

        public Intent PutExtra(string name, Android.OS.IParcelable value) => Put(name, value);

        /// <summary>A chooser of the apps that take the target intent, with its title.</summary>
        public static Intent CreateChooser(Intent target, string title) => new Intent(ActionChooser).Put(ExtraIntent, target).Put(ExtraTitle, title);

        public Java.Lang.Object GetParcelableExtra(string name) => _extras.Get(name) as Java.Lang.Object;

        public int GetIntExtra(string name, int defaultValue) => _extras.Get(name) is int i ? i : defaultValue;

        public string GetStringExtra(string name) => _extras.Get(name) as string;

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

        /// <summary>Installs a package; the app's own starts with no data.</summary>
        public void AddPackage(PackageInfo package, params ResolveInfo[] activities)
        {
            if (package.PackageName == Android.App.Application.Context.PackageName)
                Context.ClearData();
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
    /// The app's resources by id, read from its package (see ApkAssets): strings, colours (as
    /// ARGB), dimensions (in pixels, at the display's density), and the XML of layouts and menus.
    /// An id the package does not hold throws NotFoundException, as on a device; a drawable is a
    /// plain drawable of its id.
    /// </summary>
    public class Resources : Java.Lang.Object
    {
        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new();

        public string GetString(int id) => Value(id, "string");

        public Android.Graphics.Color GetColor(int id) => Android.Graphics.Color.ParseColor(Value(id, "color"));

        public Android.Graphics.Color GetColor(int id, Theme theme) => GetColor(id);

        /// <summary>A dimension in pixels: dp and sp scale by the display's density.</summary>
        public int GetDimensionPixelSize(int id) => ToPixels(Value(id, "dimen"));

        internal int ToPixels(string dimension)
        {
            var number = Regex.Match(dimension, @"^-?[\d.]+").Value;
            var value = float.Parse(number, System.Globalization.CultureInfo.InvariantCulture);
            return (int)Math.Round(dimension.EndsWith("px") ? value : value * DisplayMetrics.Density);
        }

        /// <summary>The XML of a layout, menu or animation resource.</summary>
        internal XElement GetXml(int id, string type)
            => ApkAssets.Xml(id, type) ?? throw new NotFoundException($"{type} resource ID #0x{id:x}");

        public Android.Graphics.Drawables.Drawable GetDrawable(int id) => GetDrawable(id, null);

        public Android.Graphics.Drawables.Drawable GetDrawable(int id, Theme theme) => new() { ResourceId = id };

        /// <summary>The id of the named resource of this app, or 0 when there is none (and for other packages).</summary>
        public int GetIdentifier(string name, string defType, string defPackage)
            => defPackage == null || defPackage == Android.App.Application.Context.PackageName ? ApkAssets.IdOf(defType, name) : 0;

        private static string Value(int id, string type)
            => ApkAssets.Value(id, type) ?? throw new NotFoundException($"{type} resource ID #0x{id:x}");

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

    /// <summary>
    /// The app's package as installed: the app assembly (the one holding the designer's
    /// _Microsoft.Android.Resource.Designer.ResourceConstant), its AndroidManifest.xml and resource
    /// files, embedded under their paths (Resources/layout/main.xml), and the ids the designer
    /// gave each resource, by aapt type (layout, id, string, ...) and name.
    /// </summary>
    public static class ApkAssets
    {
        private static readonly Dictionary<string, string> TypesOfKinds = new()
        {
            ["Animation"] = "anim", ["Attribute"] = "attr", ["Dimension"] = "dimen", ["Boolean"] = "bool",
        };

        private static Assembly _assembly;
        private static bool _searched;
        private static Dictionary<int, (string Type, string Name)> _names;
        private static Dictionary<(string Type, string Name), string> _values;

        /// <summary>The app assembly: loaded, or the one beside the program that carries a manifest; null when there is none.</summary>
        public static Assembly Assembly => _assembly ??= AppDomain.CurrentDomain.GetAssemblies()
            .FirstOrDefault(a => !a.IsDynamic && a.GetType("_Microsoft.Android.Resource.Designer.ResourceConstant") != null)
            ?? (_searched ? null : Installed());

        private static Assembly Installed()
        {
            _searched = true;
            return Directory.GetFiles(AppContext.BaseDirectory, "*.dll").Where(CarriesManifest).Select(path => Assembly.Load(AssemblyName.GetAssemblyName(path))).FirstOrDefault();
        }

        private static bool CarriesManifest(string path)
        {
            try
            {
                using var pe = new System.Reflection.PortableExecutable.PEReader(File.OpenRead(path));
                var metadata = System.Reflection.Metadata.PEReaderExtensions.GetMetadataReader(pe);
                return metadata.ManifestResources.Any(r => metadata.GetString(metadata.GetManifestResource(r).Name) == "AndroidManifest.xml");
            }
            catch (Exception e) when (e is BadImageFormatException or InvalidOperationException)
            {
                return false;
            }
        }

        public static XDocument Manifest => Read("AndroidManifest.xml");

        /// <summary>The app's class a manifest or component name stands for: by its [Activity]/[Service]/... name, else its full name in any case.</summary>
        public static Type FindClass(string name)
        {
            var types = Assembly?.GetTypes() ?? Type.EmptyTypes;
            return types.FirstOrDefault(t => t.GetCustomAttributes().Any(a => a.GetType().GetProperty("Name")?.GetValue(a) as string == name))
                ?? types.FirstOrDefault(t => string.Equals(t.FullName, name, StringComparison.OrdinalIgnoreCase));
        }

        private static Dictionary<int, (string Type, string Name)> Names
        {
            get
            {
                if (_names != null || Assembly == null)
                    return _names ?? new();
                var constants = Assembly.GetType("_Microsoft.Android.Resource.Designer.ResourceConstant");
                return _names = constants.GetNestedTypes().Where(kind => kind.Name != "Styleable")
                    .SelectMany(kind => kind.GetFields().Where(f => f.IsLiteral).Select(f => (Id: (int)f.GetValue(null), Type: TypesOfKinds.GetValueOrDefault(kind.Name, kind.Name.ToLowerInvariant()), f.Name)))
                    .GroupBy(r => r.Id).ToDictionary(g => g.Key, g => (g.First().Type, g.First().Name));
            }
        }

        /// <summary>The id of a resource by its type and name, in any case; 0 when there is none.</summary>
        public static int IdOf(string type, string name)
            => Names.FirstOrDefault(n => n.Value.Type == type && string.Equals(n.Value.Name, name, StringComparison.OrdinalIgnoreCase)).Key;

        /// <summary>The id a reference such as @string/app_name, @+id/content or @android:id/text1 names; 0 for a plain value.</summary>
        public static int IdOf(string reference)
        {
            var match = Regex.Match(reference ?? "", @"^@\+?(android:)?(\w+)/(\w+)$");
            if (match.Success && match.Groups[1].Success)
                return (int?)typeof(Android.Resource.Id).GetFields().FirstOrDefault(f => string.Equals(f.Name, match.Groups[3].Value.Replace("_", ""), StringComparison.OrdinalIgnoreCase))?.GetValue(null) ?? 0;
            return match.Success ? IdOf(match.Groups[2].Value, match.Groups[3].Value) : 0;
        }

        /// <summary>The name of the resource of that id, or null.</summary>
        public static string NameOf(int id) => Names.TryGetValue(id, out var name) ? name.Name : null;

        /// <summary>The XML of the resource file of that id and type (Resources/layout/name.xml), or null.</summary>
        internal static XElement Xml(int id, string type)
            => Names.TryGetValue(id, out var name) && name.Type == type ? Read($"Resources/{type}/{name.Name.ToLowerInvariant()}.xml")?.Root : null;

        /// <summary>A value of the values files (string, color, dimen), its references followed; or null.</summary>
        internal static string Value(int id, string type) => Names.TryGetValue(id, out var name) && name.Type == type ? Value(type, name.Name) : null;

        internal static string Value(string type, string name)
        {
            _values ??= Assembly?.GetManifestResourceNames().Where(n => n.StartsWith("Resources/values/"))
                .SelectMany(n => Read(n).Root.Elements())
                .Where(e => e.Attribute("name") != null)
                .GroupBy(e => (e.Name.LocalName, e.Attribute("name").Value.ToLowerInvariant()))
                .ToDictionary(g => g.Key, g => g.First().Value);
            var value = _values?.GetValueOrDefault((type, name.ToLowerInvariant()));
            var reference = Regex.Match(value ?? "", @"^@(\w+)/(\w+)$");
            return reference.Success ? Value(reference.Groups[1].Value, reference.Groups[2].Value) : value;
        }

        /// <summary>A reference (@string/app_name) read as its value; a plain text as it is.</summary>
        internal static string Text(string text) => text?.StartsWith("@string/") == true ? Value("string", text[8..]) : text;

        private static XDocument Read(string path)
        {
            using var stream = Assembly?.GetManifestResourceStream(path);
            return stream == null ? null : XDocument.Load(stream);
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
