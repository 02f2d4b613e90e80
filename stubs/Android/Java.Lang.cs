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

        private Class(System.Type type)
        {
            Type = type;
        }

        /// <summary>The .NET type this class stands for, when it was made from one.</summary>
        public System.Type Type { get; }

        public static Class FromType(System.Type type) => new(type);

        /// <summary>
        /// Null here for every class; Java gives null only for local and anonymous classes and
        /// arrays of them.
        /// </summary>
        public string CanonicalName => null;

        /// <summary>The superclass, asked of Java; none is known here.</summary>
        public Class Superclass => null;

        /// <summary>
        /// Null in this stub; Java's getDeclaredFields gives an array, empty when the class
        /// declares no fields.
        /// </summary>
        public Java.Lang.Reflect.Field[] GetDeclaredFields() => null;

        /// <summary>The field of that name, asked of Java; none is known here, so the answer is null.</summary>
        public Java.Lang.Reflect.Field GetDeclaredField(string name) => null;
    }

    /// <summary>Java's Math where it differs from System.Math: Signum, and Round rounding half up.</summary>
    public static class Math
    {
        public static double Abs(double a) => System.Math.Abs(a);

        /// <summary>
        /// Zero of either sign gives +0 here, as System.Math.Sign returns 0; Java's signum keeps
        /// -0.0.
        /// </summary>
        public static double Signum(double d) => double.IsNaN(d) ? d : System.Math.Sign(d);

        public static long Round(double a) => (long)System.Math.Floor(a + 0.5d);

        public static int Round(float a) => (int)System.Math.Floor(a + 0.5f);
    }

    public sealed class Runnable : Object, IRunnable
    {
        private readonly Action _handler;

        public Runnable(Action handler)
        {
            _handler = handler;
        }

        public void Run() => _handler();
    }

    public sealed class Boolean : Object
    {
        private readonly bool _value;

        public Boolean(bool value)
        {
            _value = value;
        }

        public static Boolean True { get; } = new(true);

        public static Boolean False { get; } = new(false);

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

        /// <summary>
        /// Invariant .NET formatting differs from Java's Double.toString: 1.0 prints "1" here,
        /// "1.0" in Java.
        /// </summary>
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

        public override string ToString() => _value.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    public sealed class Long : Object
    {
        private readonly long _value;

        public Long(long value)
        {
            _value = value;
        }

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
        public RuntimeException()
        {
        }

        public RuntimeException(string message) : base(message)
        {
        }
    }

    public class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException(string message) : base(message)
        {
        }
    }

    public class IllegalStateException : RuntimeException
    {
        public IllegalStateException(string message) : base(message)
        {
        }
    }

    public class NoSuchFieldException : Exception
    {
        public NoSuchFieldException(string message) : base(message)
        {
        }
    }

    public class SecurityException : RuntimeException
    {
    }
}

namespace Java.Util
{
    public interface IList : Android.Runtime.IJavaObject
    {
        int Size();

        Java.Lang.Object Get(int index);

        Java.Lang.Object Remove(int index);
    }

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

        /// <summary>
        /// Null in this stub; Java's getName always gives the field's name.
        /// </summary>
        public string Name => null;

        /// <summary>
        /// Null here for any object; Java gives the field's value.
        /// </summary>
        public Java.Lang.Object Get(Java.Lang.Object obj) => null;
    }
}
