// Stand-in for the Java.Lang, Java.Lang.Reflect and Java.Util types of Mono.Android that the
// bindings call: boxed values keep their value; what only Java knows (a class's name and
// fields) comes back null, as every call through the JNI stand-in does.
namespace Java.Lang
{
    using Android.Runtime;

    public class Class : Object
    {
        public Class(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public string CanonicalName => null;

        public Java.Lang.Reflect.Field[] GetDeclaredFields() => null;
    }

    public sealed class Boolean : Object
    {
        private readonly bool _value;

        public Boolean(bool value)
        {
            _value = value;
        }

        public bool BooleanValue() => _value;

        public override string ToString() => _value ? "true" : "false";
    }

    public sealed class Double : Object
    {
        private readonly double _value;

        public Double(double value)
        {
            _value = value;
        }

        public double DoubleValue() => _value;

        public override string ToString() => _value.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    public abstract class Enum : Object
    {
        protected Enum(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
    }

    public interface ICharSequence : IJavaObject
    {
    }

    public interface IRunnable : IJavaObject
    {
        void Run();
    }

    public sealed class Integer : Object
    {
        private readonly int _value;

        public Integer(int value)
        {
            _value = value;
        }

        public int IntValue() => _value;

        public override string ToString() => _value.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    public sealed class String : Object, ICharSequence
    {
        private readonly string _value;

        public String(string value)
        {
            _value = value;
        }

        public override string ToString() => _value;
    }

    public class Throwable : System.Exception, IJavaObject, Java.Interop.IJavaPeerable
    {
        private IntPtr _handle;

        public Throwable()
        {
        }

        public Throwable(string message) : base(message)
        {
        }

        public Throwable(IntPtr handle, JniHandleOwnership transfer)
        {
            _handle = handle;
        }

        public IntPtr Handle => _handle;

        public Java.Interop.JniObjectReference PeerReference => new Java.Interop.JniObjectReference(_handle);

        public void Dispose() => _handle = IntPtr.Zero;
    }

    public class Exception : Throwable
    {
        public Exception()
        {
        }

        public Exception(string message) : base(message)
        {
        }

        public Exception(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
    }

    public class RuntimeException : Exception
    {
    }

    public class SecurityException : RuntimeException
    {
    }
}

namespace Java.Util
{
    public class Calendar : Java.Lang.Object
    {
    }

    public class ConcurrentModificationException : Java.Lang.RuntimeException
    {
    }
}

namespace Java.Lang.Reflect
{
    using Android.Runtime;

    public sealed class Field : Java.Lang.Object
    {
        public Field(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public bool Accessible { get; set; }

        public string Name => null;

        public Java.Lang.Object Get(Java.Lang.Object obj) => null;
    }
}
