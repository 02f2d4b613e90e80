// Stand-in for Foundation (.NET for iOS): NSObject and its handle, the attributes that bind
// managed members to selectors, and the value objects the code passes around (strings, numbers,
// collections, errors, URLs). Each object keeps its value; no Objective-C object stands behind it.
using System.Collections;
using ObjCRuntime;

namespace Foundation
{
    /// <summary>Asks NSObject's constructor to allocate the object and leave its init to the caller.</summary>
    public sealed class NSObjectFlag
    {
        public static readonly NSObjectFlag Empty = null;

        private NSObjectFlag()
        {
        }
    }

    /// <summary>
    /// The root object. Each one gets a handle of its own when it is allocated, and the runtime finds it
    /// again by that handle (Runtime.GetNSObject) until it is disposed.
    /// </summary>
    public class NSObject : INativeObject, IDisposable
    {
        private NativeHandle _handle;

        public NSObject()
        {
            _handle = Runtime.NewHandle();
            Runtime.RegisterPeer(this);
        }

        protected NSObject(NSObjectFlag x) : this()
        {
        }

        protected internal NSObject(NativeHandle handle) : this(handle, false)
        {
        }

        /// <summary>The managed peer of a native object; with no native objects here, a zero handle gets a fresh one.</summary>
        protected NSObject(NativeHandle handle, bool alloced)
        {
            _handle = handle == NativeHandle.Zero ? Runtime.NewHandle() : handle;
            Runtime.RegisterPeer(this);
        }

        ~NSObject()
        {
            Dispose(false);
        }

        public NativeHandle Handle => _handle;

        /// <summary>Where a message to the superclass goes; with no native classes here it is the object itself.</summary>
        public NativeHandle SuperHandle => _handle;

        public virtual NativeHandle ClassHandle => Class.GetHandle(GetType().Name);

        /// <summary>Whether calls go to the bound class itself rather than to a managed subclass's superclass.</summary>
        protected internal bool IsDirectBinding { get; set; } = true;

        public virtual string Description => GetType().Name;

        /// <summary>
        /// Takes the handle the init message answered. With no native class here the answer is nil, and
        /// the object keeps the handle it was allocated with.
        /// </summary>
        protected void InitializeHandle(NativeHandle handle, string initSelector)
        {
            if (handle == NativeHandle.Zero || handle == _handle)
                return;
            Runtime.UnregisterPeer(_handle);
            _handle = handle;
            Runtime.RegisterPeer(this);
        }

        protected void InitializeHandle(NativeHandle handle) => InitializeHandle(handle, "init*");

        /// <summary>Notes that native code holds the managed state; nothing native holds it here.</summary>
        protected void MarkDirty()
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>Releases the object: its handle becomes zero and the runtime forgets it.</summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_handle == NativeHandle.Zero)
                return;
            Runtime.UnregisterPeer(_handle);
            _handle = NativeHandle.Zero;
        }

        /// <summary>Sets a value by key-value coding; a class that knows no such key refuses it, as iOS does.</summary>
        public virtual void SetValueForKey(NSObject value, NSString key)
            => throw new InvalidOperationException($"[<{GetType().Name}> setValue:forUndefinedKey:]: this class is not key value coding-compliant for the key {key}.");

        /// <summary>Runs the action on the main thread: the host's thread is the main thread here, so it runs at once.</summary>
        public void InvokeOnMainThread(Action action) => action();

        /// <summary>Runs the action on the main thread, at once, as InvokeOnMainThread.</summary>
        public void BeginInvokeOnMainThread(Action action) => action();

        public override string ToString() => Description;
    }

    /// <summary>Thrown by a protocol model's default method, which an override must not call.</summary>
    public class You_Should_Not_Call_base_In_This_Method : Exception
    {
        public You_Should_Not_Call_base_In_This_Method() : base("You should not call base in this method")
        {
        }
    }

    public interface INSCoding : INativeObject
    {
    }

    public interface INSCopying : INativeObject
    {
    }

    public interface INSSecureCoding : INativeObject
    {
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute()
        {
        }

        public RegisterAttribute(string name)
        {
            Name = name;
        }

        public RegisterAttribute(string name, bool isWrapper)
        {
            Name = name;
            IsWrapper = isWrapper;
        }

        public string Name { get; set; }

        public bool IsWrapper { get; set; }
    }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property)]
    public class ExportAttribute : Attribute
    {
        public ExportAttribute()
        {
        }

        public ExportAttribute(string selector)
        {
            Selector = selector;
        }

        public ExportAttribute(string selector, ArgumentSemantic semantic)
        {
            Selector = selector;
            ArgumentSemantic = semantic;
        }

        public string Selector { get; set; }

        public ArgumentSemantic ArgumentSemantic { get; set; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers;

        public bool Conditional;
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    public sealed class ProtocolAttribute : Attribute
    {
        public string Name { get; set; }

        public Type WrapperType { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    public sealed class ModelAttribute : Attribute
    {
    }

    public sealed class NSZone : NSObject
    {
    }

    /// <summary>Archives objects; nothing is archived here.</summary>
    public class NSCoder : NSObject
    {
    }

    public class NSString : NSObject
    {
        private readonly string _value;

        public NSString(string value)
        {
            _value = value;
        }

        public static implicit operator string(NSString value) => value?._value;

        public static explicit operator NSString(string value) => value is null ? null : new NSString(value);

        public override string Description => _value;

        public override bool Equals(object obj) => obj is NSString other && other._value == _value;

        public override int GetHashCode() => _value?.GetHashCode() ?? 0;
    }

    /// <summary>A boxed number: keeps the value it was made with and reads it as any numeric type.</summary>
    public class NSNumber : NSObject
    {
        private readonly IConvertible _value;

        public NSNumber(bool value) => _value = value;

        public NSNumber(int value) => _value = value;

        public NSNumber(long value) => _value = value;

        public NSNumber(ulong value) => _value = value;

        public NSNumber(double value) => _value = value;

        public ulong UInt64Value => Convert.ToUInt64(_value);

        public int Int32Value => Convert.ToInt32(_value);

        public override string Description => Convert.ToString(_value, System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>Bytes, as the system hands them (a push token, say).</summary>
    public class NSData : NSObject
    {
        private readonly byte[] _bytes;

        public NSData()
            : this(Array.Empty<byte>())
        {
        }

        private NSData(byte[] bytes)
        {
            _bytes = bytes;
        }

        public static NSData FromArray(byte[] buffer) => new NSData((byte[])buffer.Clone());

        public byte[] ToArray() => (byte[])_bytes.Clone();
    }

    public class NSError : NSObject
    {
        public NSError(NSString domain, nint code)
        {
            Domain = domain;
            Code = code;
        }

        public string Domain { get; }

        public nint Code { get; }

        public virtual string LocalizedDescription => $"The operation couldn’t be completed. ({Domain} error {Code}.)";

        public override string Description => LocalizedDescription;
    }

    public class NSUrl : NSObject
    {
        public NSUrl(string urlString)
        {
            AbsoluteString = urlString;
        }

        public string AbsoluteString { get; }

        /// <summary>The part after "?", without the fragment; null when there is none.</summary>
        public string Query
        {
            get
            {
                var start = AbsoluteString?.IndexOf('?') ?? -1;
                if (start < 0)
                    return null;
                var end = AbsoluteString.IndexOf('#', start);
                return end < 0 ? AbsoluteString[(start + 1)..] : AbsoluteString[(start + 1)..end];
            }
        }

        public override string Description => AbsoluteString;
    }

    public class NSUuid : NSObject
    {
        private readonly Guid _value;

        public NSUuid()
        {
            _value = Guid.NewGuid();
        }

        public NSUuid(string str)
        {
            _value = Guid.Parse(str);
        }

        public string AsString() => _value.ToString().ToUpperInvariant();

        public override string Description => AsString();
    }

    /// <summary>An ordered list of objects.</summary>
    public class NSArray : NSObject, IEnumerable<NSObject>
    {
        private readonly NSObject[] _items;

        public NSArray(params NSObject[] items)
        {
            _items = items ?? Array.Empty<NSObject>();
        }

        public nuint Count => (nuint)_items.Length;

        public static NSArray FromNSObjects(params NSObject[] items) => new NSArray(items);

        /// <summary>The handle of the item at the index.</summary>
        public NativeHandle ValueAt(nuint idx) => _items[(int)idx].GetHandle();

        public static NSArray FromNSObjects<T>(params T[] items) where T : class, INativeObject => new NSArray(items.Cast<NSObject>().ToArray());

        public IEnumerator<NSObject> GetEnumerator() => ((IEnumerable<NSObject>)_items).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>An unordered collection of distinct objects.</summary>
    public class NSSet : NSObject, IEnumerable<NSObject>
    {
        private readonly HashSet<NSObject> _items;

        public NSSet(params NSObject[] objs)
        {
            _items = new HashSet<NSObject>(objs ?? Array.Empty<NSObject>());
        }

        public nuint Count => (nuint)_items.Count;

        public T[] ToArray<T>() where T : class, INativeObject => _items.OfType<T>().ToArray();

        public IEnumerator<NSObject> GetEnumerator() => _items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class NSSet<TKey> : NSSet where TKey : class, INativeObject
    {
        public NSSet(params TKey[] objs) : base(objs?.Cast<NSObject>().ToArray())
        {
        }

        public TKey[] ToArray() => ToArray<TKey>();
    }

    /// <summary>Keys and their values.</summary>
    public class NSDictionary : NSObject, IEnumerable<KeyValuePair<NSObject, NSObject>>
    {
        protected readonly Dictionary<NSObject, NSObject> Items = new();

        public NSDictionary()
        {
        }

        public nuint Count => (nuint)Items.Count;

        public NSObject[] Keys => Items.Keys.ToArray();

        public NSObject[] Values => Items.Values.ToArray();

        public virtual NSObject this[NSObject key] => key is not null && Items.TryGetValue(key, out var value) ? value : null;

        public bool ContainsKey(NSObject key) => key is not null && Items.ContainsKey(key);

        public bool TryGetValue(NSObject key, out NSObject value)
        {
            value = this[key];
            return ContainsKey(key);
        }

        public virtual NSObject ValueForKey(NSString key) => this[key];

        public IEnumerator<KeyValuePair<NSObject, NSObject>> GetEnumerator() => Items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class NSMutableDictionary : NSDictionary
    {
        public void Add(NSObject key, NSObject value) => Items[key] = value;
    }

    public class NSErrorEventArgs : EventArgs
    {
        public NSErrorEventArgs(NSError error)
        {
            Error = error;
        }

        public NSError Error { get; }
    }

    /// <summary>A point in time, kept as a UTC DateTime.</summary>
    public class NSDate : NSObject
    {
        private NSDate(DateTime utc)
        {
            Value = utc;
        }

        public DateTime Value { get; }

        public static NSDate Now => new NSDate(DateTime.UtcNow);

        public static NSDate DistantFuture { get; } = new NSDate(new DateTime(4001, 1, 1, 0, 0, 0, DateTimeKind.Utc));

        public NSDate AddSeconds(double seconds) => new NSDate(Value.AddSeconds(seconds));

        public static explicit operator DateTime(NSDate d) => d.Value;

        public static explicit operator NSDate(DateTime dt) => new NSDate(dt.Kind == DateTimeKind.Local ? dt.ToUniversalTime() : DateTime.SpecifyKind(dt, DateTimeKind.Utc));

        public override string Description => Value.ToString("yyyy-MM-dd HH:mm:ss +0000", System.Globalization.CultureInfo.InvariantCulture);
    }

    public class NSTimeZone : NSObject
    {
        private NSTimeZone(TimeZoneInfo zone)
        {
            Zone = zone;
        }

        public TimeZoneInfo Zone { get; }

        public string Name => Zone.Id;

        public static NSTimeZone DefaultTimeZone => new NSTimeZone(TimeZoneInfo.Local);
    }

    public class NSUrlRequest : NSObject
    {
        public NSUrlRequest(NSUrl url)
        {
            Url = url;
        }

        public NSUrl Url { get; }
    }

    public class NSIndexPath : NSObject
    {
        private NSIndexPath(nint section, nint row)
        {
            Section = (int)section;
            Row = (int)row;
        }

        public int Section { get; }

        public int Row { get; }

        public int Item => Row;

        public static NSIndexPath FromRowSection(nint row, nint section) => new NSIndexPath(section, row);

        public static NSIndexPath FromItemSection(nint item, nint section) => new NSIndexPath(section, item);

        public override bool Equals(object obj) => obj is NSIndexPath other && other.Section == Section && other.Row == Row;

        public override int GetHashCode() => HashCode.Combine(Section, Row);

        public override string Description => $"{{{Section}, {Row}}}";
    }

    /// <summary>
    /// The app's bundle: its resources are the files in ResourcePath (the folder the program runs from,
    /// unless the host points it elsewhere), and its nibs the .xib files there.
    /// </summary>
    public class NSBundle : NSObject
    {
        public static NSBundle MainBundle { get; } = new NSBundle();

        public string ResourcePath { get; set; } = AppContext.BaseDirectory;

        public string PathForResource(string name, string ofType)
        {
            var path = Path.Combine(ResourcePath, string.IsNullOrEmpty(ofType) ? name : name + "." + ofType);
            return File.Exists(path) ? path : null;
        }

        public NSUrl GetUrlForResource(string name, string fileExtension)
        {
            var path = PathForResource(name, fileExtension);
            return path is null ? null : new NSUrl(new Uri(path).AbsoluteUri);
        }

        /// <summary>The value of the key in the bundle's Info.plist (its string values), or null.</summary>
        public NSObject ObjectForInfoDictionary(string key)
        {
            var path = PathForResource("Info", "plist");
            if (path is null)
                return null;
            var entries = System.Xml.Linq.XDocument.Load(path).Root?.Element("dict")?.Elements().ToList() ?? new List<System.Xml.Linq.XElement>();
            var index = entries.FindIndex(e => e.Name == "key" && e.Value == key);
            return index >= 0 && index + 1 < entries.Count && entries[index + 1].Name == "string" ? new NSString(entries[index + 1].Value) : null;
        }

        /// <summary>Loads the nib of that name: its top-level objects, in order, with their outlets set on them and on the owner.</summary>
        public NSArray LoadNib(string nibName, NSObject owner, NSDictionary options) => UIKit.UINib.FromName(nibName, this).Load(owner);
    }

    /// <summary>The app's user defaults: keep their values for the process.</summary>
    public class NSUserDefaults : NSObject
    {
        private readonly Dictionary<string, string> _values = new();

        public static NSUserDefaults StandardUserDefaults { get; } = new NSUserDefaults();

        public string StringForKey(string defaultName)
        {
            lock (_values)
                return _values.GetValueOrDefault(defaultName);
        }

        public void SetString(string value, string defaultName)
        {
            lock (_values)
                _values[defaultName] = value;
        }

        /// <summary>Writes the values out; they live in the process here, so there is nothing to write.</summary>
        public bool Synchronize() => true;
    }

    public class NSOperationQueue : NSObject
    {
    }

    /// <summary>
    /// A repeating timer: it calls its action every interval until invalidated. With no run loop
    /// here, the calls come on a thread-pool thread.
    /// </summary>
    public class NSTimer : NSObject
    {
        private readonly System.Threading.Timer _timer;

        private NSTimer(TimeSpan interval, Action<NSTimer> block)
        {
            _timer = new System.Threading.Timer(_ => block(this), null, interval, interval);
        }

        public bool IsValid { get; private set; } = true;

        public static NSTimer CreateRepeatingScheduledTimer(TimeSpan interval, Action<NSTimer> block) => new NSTimer(interval, block);

        public void Invalidate()
        {
            IsValid = false;
            _timer.Dispose();
        }
    }
}
