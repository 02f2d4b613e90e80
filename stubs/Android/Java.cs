// Stand-in for the Java.Lang, Java.IO and Java.Net types of Java.Interop/Mono.Android that the
// code calls. Java objects are plain .NET objects here; files are files of this machine.
namespace Java.Lang
{
    using Android.Runtime;

    public class Object : IJavaObject, IDisposable
    {
        public Object()
        {
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
        }

        public IntPtr Handle => IntPtr.Zero;

        public virtual void Dispose()
        {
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

        public override void Dispose() => _writer.Dispose();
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

        public override string ToString() => _spec;
    }
}
