// Stand-in for the Java.Lang, Java.IO and Java.Net types of Java.Interop/Mono.Android that the
// code calls. Java objects are plain .NET objects here; files are files of this machine.
namespace Java.Lang
{
    using Android.Runtime;
    using Java.Interop;

    /// <summary>
    /// A Java peer. One made in .NET is its own Java object, under a new handle; one of a bound
    /// class keeps the handle of the Java object it was given, which the Java side (JavaSide) holds
    /// where the class has a replacement. What else it asks of Java comes back as null.
    /// </summary>
    public class Object : IJavaObject, IJavaPeerable, IDisposable
    {
        private static readonly JniPeerMembers _members = new XAPeerMembers("java/lang/Object", typeof(Object));
        private static readonly Dictionary<IntPtr, WeakReference<Object>> Peers = new();

        private IntPtr _handle;

        public Object()
        {
            SetHandle(JavaSide.NewHandle(), JniHandleOwnership.DoNotTransfer);
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            SetHandle(handle, transfer);
        }

        public IntPtr Handle => _handle;

        public JniObjectReference PeerReference => new JniObjectReference(_handle);

        public virtual JniPeerMembers JniPeerMembers => _members;

        protected virtual IntPtr ThresholdClass => JniPeerMembers.JniPeerType.PeerReference.Handle;

        protected virtual Type ThresholdType => JniPeerMembers.ManagedPeerType;

        /// <summary>The Java class of this object, asked of Java through JNI.</summary>
        public Class Class => GetObject<Class>(JNIEnv.GetObjectClass(_handle), JniHandleOwnership.TransferLocalRef);

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            _handle = value;
            if (value == IntPtr.Zero)
                return;
            lock (Peers)
                Peers[value] = new WeakReference<Object>(this);
        }

        /// <summary>
        /// The peer that holds this handle; else, for a Java-side object, a new peer of it; null for
        /// a null handle or one that holds nothing.
        /// </summary>
        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            if (handle == IntPtr.Zero)
                return null;
            return PeerOf(handle) as T ?? JavaSide.Peer(handle, typeof(T)) as T;
        }

        /// <summary>The peer that holds this handle, or null.</summary>
        internal static Object PeerOf(IntPtr handle)
        {
            lock (Peers)
                return Peers.TryGetValue(handle, out var peer) && peer.TryGetTarget(out var target) ? target : null;
        }

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            return GetObject<T>(handle, transfer);
        }

        /// <summary>A .NET string is a Java string on the Java side.</summary>
        public static implicit operator Object(string value) => value == null ? null : new Java.Lang.String(value);

        /// <summary>A .NET array of Java objects is a Java array of them on the Java side.</summary>
        public static implicit operator Object(Object[] value) => value == null ? null : new JavaArray<Object>(value);

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_handle == IntPtr.Zero)
                return;
            lock (Peers)
                Peers.Remove(_handle);
            _handle = IntPtr.Zero;
        }
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path)
        {
            AbsolutePath = System.IO.Path.GetFullPath(path);
        }

        public string AbsolutePath { get; }

        /// <summary>True when the file did not exist and was created.</summary>
        public bool CreateNewFile()
        {
            if (Exists())
                return false;
            System.IO.File.WriteAllBytes(AbsolutePath, Array.Empty<byte>());
            return true;
        }

        public bool Delete()
        {
            if (!Exists())
                return false;
            System.IO.File.Delete(AbsolutePath);
            return true;
        }

        public bool Exists() => System.IO.File.Exists(AbsolutePath) || Directory.Exists(AbsolutePath);

        public Java.Net.URL ToURL() => new Java.Net.URL("file:" + AbsolutePath);
    }

    /// <summary>Writes text to a file, replacing what it held.</summary>
    public class FileWriter : Java.Lang.Object
    {
        private readonly StreamWriter _writer;

        public FileWriter(File file)
        {
            _writer = new StreamWriter(file.AbsolutePath, false);
        }

        public void Write(string text) => _writer.Write(text);

        public void Flush() => _writer.Flush();

        protected override void Dispose(bool disposing)
        {
            _writer.Dispose();
            base.Dispose(disposing);
        }
    }
}

namespace Java.Net
{
    public class URL : Java.Lang.Object
    {
        private readonly string _spec;

        public URL(string spec)
        {
            _spec = spec;
        }

        public URLConnection OpenConnection() => new(_spec);

        public override string ToString() => _spec;
    }

    /// <summary>A connection to the resource of a URL: its input stream is the resource's content, fetched when asked for.</summary>
    public class URLConnection : Java.Lang.Object
    {
        private static readonly HttpClient Http = new();
        private readonly string _spec;

        internal URLConnection(string spec)
        {
            _spec = spec;
        }

        public Stream InputStream => Http.GetStreamAsync(_spec).GetAwaiter().GetResult();
    }
}
