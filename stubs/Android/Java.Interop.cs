// Stand-in for the Java.Interop and Android.Runtime JNI members that generated bindings call:
// peer member tables, JNI references and argument values, the JNIEnv calls, the Register and
// Export attributes and the runtime hooks. A call into Java reaches the Java side (JavaSide): the
// replacement of the Java class, where it has one, makes the object and answers. A Java class with no
// replacement runs nothing: its call answers the default (zero, false, a null handle), so a bound Java
// method returns null or 0; no Java object of it is made, so a call on a bound object throws
// ObjectDisposedException, as Java.Interop does for a peer without a valid reference.
namespace Java.Interop
{
    public static class JavaObjectExtensions
    {
        /// <summary>Java objects are .NET objects here, so the cast is a plain cast.</summary>
        public static TResult JavaCast<TResult>(this Android.Runtime.IJavaObject instance) where TResult : class, Android.Runtime.IJavaObject
            => (TResult)instance;
    }

    /// <summary>Names the Java method a managed one is exported to Java as.</summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor)]
    public sealed class ExportAttribute : Attribute
    {
        public ExportAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public interface IJavaPeerable : IDisposable
    {
        JniObjectReference PeerReference { get; }
    }

    public readonly struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; }
    }

    /// <summary>An argument of a Java call: a primitive's value or an object's handle.</summary>
    public readonly struct JniArgumentValue
    {
        private readonly long _value;

        internal long Value => _value;

        public JniArgumentValue(bool value) => _value = value ? 1 : 0;

        public JniArgumentValue(int value) => _value = value;

        public JniArgumentValue(long value) => _value = value;

        public JniArgumentValue(float value) => _value = BitConverter.SingleToInt32Bits(value);

        public JniArgumentValue(double value) => _value = BitConverter.DoubleToInt64Bits(value);

        public JniArgumentValue(IntPtr value) => _value = value;
    }

    /// <summary>
    /// Keeps the one listener object that carries a view's .NET event handlers: made and handed
    /// to the view with the first handler, taken back from it when the last one is removed.
    /// </summary>
    public static class EventHelper
    {
        public static void AddEventHandler<TInterface, TImplementor>(ref WeakReference implementor, Func<TImplementor> creator,
            Action<TInterface> setListener, Action<TImplementor> add)
            where TImplementor : Java.Lang.Object, TInterface
        {
            if (implementor?.Target is not TImplementor current)
            {
                current = creator();
                implementor = new WeakReference(current, true);
                setListener(current);
            }
            add(current);
        }

        public static void RemoveEventHandler<TInterface, TImplementor>(ref WeakReference implementor, Func<TImplementor, bool> empty,
            Action<TInterface> unsetListener, Action<TImplementor> remove)
            where TImplementor : Java.Lang.Object, TInterface
        {
            if (implementor?.Target is not TImplementor current)
                return;
            remove(current);
            if (!empty(current))
                return;
            unsetListener(current);
            implementor = null;
            current.Dispose();
        }
    }

    /// <summary>The Java-to-.NET type names each binding assembly registers, as "java/Name:Managed.Name" entries.</summary>
    public static class TypeManager
    {
        private static readonly List<string[]> Mappings = new();

        public static void RegisterPackages(string[] packages, Converter<string, Type>[] lookups)
        {
            lock (Mappings)
                Mappings.Add(packages);
        }

        /// <summary>The managed type name mapped to the Java type, or null.</summary>
        public static string LookupTypeMapping(string[] mappings, string javaType)
        {
            var prefix = javaType + ":";
            return mappings.FirstOrDefault(m => m.StartsWith(prefix, StringComparison.Ordinal))?.Substring(prefix.Length);
        }
    }

    public class JniType
    {
        public JniType(string name)
        {
            Name = name;
        }

        public string Name { get; }

        /// <summary>The Java class; none is loaded here (its replacement is found by its name).</summary>
        public JniObjectReference PeerReference => default;
    }

    /// <summary>The Java members of one bound type, found by "name.signature".</summary>
    public class JniPeerMembers
    {
        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            JniPeerType = new JniType(jniPeerTypeName);
            ManagedPeerType = managedPeerType;
            InstanceMethods = new JniInstanceMethods(jniPeerTypeName);
            StaticMethods = new JniStaticMethods(jniPeerTypeName);
            JavaSide.AddPeerType(jniPeerTypeName, managedPeerType);
        }

        public JniType JniPeerType { get; }

        public Type ManagedPeerType { get; }

        public JniInstanceMethods InstanceMethods { get; }

        public JniStaticMethods StaticMethods { get; }

        public unsafe sealed class JniInstanceMethods
        {
            private readonly string _typeName;

            internal JniInstanceMethods(string typeName)
            {
                _typeName = typeName;
            }

            /// <summary>
            /// The replacement's answer; where there is none, the default answer, and a call on an
            /// object whose Java peer was never made (or was released) fails.
            /// </summary>
            private T Answer<T>(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
                if (self.PeerReference.Handle == IntPtr.Zero)
                    throw new ObjectDisposedException(self.GetType().FullName);
                if (!JavaSide.TryInvoke(_typeName, encodedMember, self.PeerReference.Handle, parameters, out var result))
                    return default;
                return typeof(T) == typeof(JniObjectReference) ? (T)(object)new JniObjectReference(JavaSide.HandleOf(result)) : (T)result;
            }

            /// <summary>Creates the Java object: the replacement's, where the class has one; else the reference is null.</summary>
            public JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters)
                => new(JavaSide.New(_typeName, parameters));

            public void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters)
            {
            }

            public void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Answer<object>(encodedMember, self, parameters);

            public JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Answer<JniObjectReference>(encodedMember, self, parameters);

            public bool InvokeVirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Answer<bool>(encodedMember, self, parameters);

            public int InvokeVirtualInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Answer<int>(encodedMember, self, parameters);

            public void InvokeNonvirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Answer<object>(encodedMember, self, parameters);

            public JniObjectReference InvokeNonvirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Answer<JniObjectReference>(encodedMember, self, parameters);

            public bool InvokeNonvirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Answer<bool>(encodedMember, self, parameters);

            public double InvokeNonvirtualDoubleMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Answer<double>(encodedMember, self, parameters);

            public long InvokeNonvirtualInt64Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Answer<long>(encodedMember, self, parameters);
        }

        public unsafe sealed class JniStaticMethods
        {
            private readonly string _typeName;

            internal JniStaticMethods(string typeName)
            {
                _typeName = typeName;
            }

            public JniObjectReference InvokeObjectMethod(string encodedMember, JniArgumentValue* parameters)
                => JavaSide.TryInvoke(_typeName, encodedMember, IntPtr.Zero, parameters, out var result) ? new(JavaSide.HandleOf(result)) : default;
        }
    }
}

namespace Android.Runtime
{
    using Java.Interop;

    /// <summary>Names the Java type or member a managed one stands for, and its callback connector.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Constructor
                    | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name)
        {
            Name = name;
        }

        public RegisterAttribute(string name, string signature, string connector)
        {
            Name = name;
            Signature = signature;
            Connector = connector;
        }

        public string Name { get; }

        public string Signature { get; set; }

        public string Connector { get; set; }

        public bool DoNotGenerateAcw { get; set; }
    }

    public class XAPeerMembers : JniPeerMembers
    {
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType)
        {
        }
    }

    /// <summary>An argument of a JNIEnv call; no Java reads it here.</summary>
    public readonly struct JValue
    {
        private readonly long _value;

        public JValue(bool value) => _value = value ? 1 : 0;

        public JValue(int value) => _value = value;

        public JValue(long value) => _value = value;

        public JValue(float value) => _value = BitConverter.SingleToInt32Bits(value);

        public JValue(double value) => _value = BitConverter.DoubleToInt64Bits(value);

        public JValue(IntPtr value) => _value = value;

        public JValue(IJavaObject value) => _value = value?.Handle ?? IntPtr.Zero;
    }

    /// <summary>The JNI calls. No Java runs here: ids and references are null, calls do nothing.</summary>
    public static unsafe class JNIEnv
    {
        public static IntPtr FindClass(string classname) => IntPtr.Zero;

        /// <summary>Looks the class up once and keeps it in cachedJniClassHandle; none is found here.</summary>
        public static IntPtr FindClass(string classname, ref IntPtr cachedJniClassHandle)
        {
            if (cachedJniClassHandle == IntPtr.Zero)
                cachedJniClassHandle = FindClass(classname);
            return cachedJniClassHandle;
        }

        public static IntPtr GetObjectClass(IntPtr jobject) => IntPtr.Zero;

        public static string GetClassNameFromInstance(IntPtr jobject) => null;

        public static bool IsInstanceOf(IntPtr obj, IntPtr clazz) => false;

        public static IntPtr NewGlobalRef(IntPtr jobject) => jobject;

        public static void DeleteGlobalRef(IntPtr jobject)
        {
        }

        public static void DeleteLocalRef(IntPtr jobject)
        {
        }

        public static IntPtr ToLocalJniHandle(IJavaObject value) => value?.Handle ?? IntPtr.Zero;

        /// <summary>A Java string of the text, on the Java side.</summary>
        public static IntPtr NewString(string text) => JavaSide.HandleOf(text);

        public static string GetString(IntPtr value, JniHandleOwnership transfer) => JavaSide.Get(value) as string;

        public static IntPtr GetMethodID(IntPtr kls, string name, string signature) => IntPtr.Zero;

        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod)
        {
        }

        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod, JValue* parms)
        {
        }

        public static void CallNonvirtualVoidMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms)
        {
        }

        public static IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod) => IntPtr.Zero;

        public static IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => IntPtr.Zero;

        public static IntPtr CallNonvirtualObjectMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => IntPtr.Zero;

        public static bool CallBooleanMethod(IntPtr jobject, IntPtr jmethod) => false;

        public static double CallDoubleMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => 0;

        public static bool CallBooleanMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => false;

        public static bool CallNonvirtualBooleanMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => false;

        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms)
        {
        }

        public static void CallNonvirtualVoidMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms)
        {
        }

        public static bool CallBooleanMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) => false;

        public static int CallIntMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) => 0;

        public static int CallIntMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => 0;

        public static int CallNonvirtualIntMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => 0;

        public static void CallStaticVoidMethod(IntPtr jclass, IntPtr jmethod, JValue* parms)
        {
        }

        public static int CallNonvirtualIntMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms) => 0;

        public static IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) => IntPtr.Zero;

        public static IntPtr CallNonvirtualObjectMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms) => IntPtr.Zero;

        public static IntPtr GetStaticMethodID(IntPtr jclass, string name, string signature) => IntPtr.Zero;

        public static bool CallStaticBooleanMethod(IntPtr jclass, IntPtr jmethod, params JValue[] parms) => false;

        public static IntPtr StartCreateInstance(Type type, string jniCtorSignature, params JValue[] constructorParameters) => IntPtr.Zero;

        public static IntPtr StartCreateInstance(string jniClassName, string jniCtorSignature, params JValue[] constructorParameters) => IntPtr.Zero;

        public static IntPtr StartCreateInstance(IntPtr jclass, IntPtr constructorId, params JValue[] constructorParameters) => IntPtr.Zero;

        public static void FinishCreateInstance(IntPtr instance, string jniCtorSignature, params JValue[] constructorParameters)
        {
        }

        public static void FinishCreateInstance(IntPtr instance, IntPtr jclass, IntPtr constructorId, params JValue[] constructorParameters)
        {
        }

        public static IntPtr GetFieldID(IntPtr jclass, string name, string signature) => IntPtr.Zero;

        public static IntPtr GetStaticFieldID(IntPtr jclass, string name, string signature) => IntPtr.Zero;

        public static int GetIntField(IntPtr jobject, IntPtr jfieldID) => 0;

        public static long GetLongField(IntPtr jobject, IntPtr jfieldID) => 0;

        public static float GetFloatField(IntPtr jobject, IntPtr jfieldID) => 0;

        public static bool GetBooleanField(IntPtr jobject, IntPtr jfieldID) => false;

        public static IntPtr GetObjectField(IntPtr jobject, IntPtr jfieldID) => IntPtr.Zero;

        public static int GetStaticIntField(IntPtr jclass, IntPtr jfieldID) => 0;

        public static float GetStaticFloatField(IntPtr jclass, IntPtr jfieldID) => 0;

        public static void SetField(IntPtr jobject, IntPtr jfieldID, int value)
        {
        }

        public static void SetField(IntPtr jobject, IntPtr jfieldID, long value)
        {
        }

        public static void SetField(IntPtr jobject, IntPtr jfieldID, float value)
        {
        }

        public static void SetField(IntPtr jobject, IntPtr jfieldID, bool value)
        {
        }

        public static void SetField(IntPtr jobject, IntPtr jfieldID, IntPtr value)
        {
        }

        public static void SetStaticField(IntPtr jclass, IntPtr jfieldID, int value)
        {
        }

        public static void SetStaticField(IntPtr jclass, IntPtr jfieldID, float value)
        {
        }

        public static IntPtr NewArray(byte[] array) => IntPtr.Zero;

        public static IntPtr NewArray(IJavaObject[] array) => IntPtr.Zero;

        public static Array GetArray(IntPtr array_ptr, JniHandleOwnership transfer, Type element_type) => null;

        public static void CopyArray(byte[] src, IntPtr dest)
        {
        }

        public static void CopyArray(IntPtr src, byte[] dest)
        {
        }
    }

    public static class CharSequence
    {
        public static IntPtr ToLocalJniHandle(Java.Lang.ICharSequence value) => JNIEnv.ToLocalJniHandle(value);
    }

    /// <summary>A Java collection seen as a .NET one: its items as they are now, as peers.</summary>
    public static class JavaCollection<T>
    {
        public static ICollection<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => (ICollection<T>)JavaSide.ToManaged(JavaSide.Get(handle), typeof(ICollection<T>));

        public static IntPtr ToLocalJniHandle(ICollection<T> items) => IntPtr.Zero;
    }

    /// <summary>A Java map seen as a .NET one; none comes from Java here.</summary>
    public static class JavaDictionary<K, V>
    {
        public static IDictionary<K, V> FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => null;

        public static IntPtr ToLocalJniHandle(IDictionary<K, V> items) => IntPtr.Zero;
    }

    /// <summary>A Java list seen as a .NET one: its items as peers; what is added, set or removed changes the Java list.</summary>
    public sealed class JavaList<T> : System.Collections.ObjectModel.Collection<T>
    {
        private readonly System.Collections.IList _java;

        private JavaList(System.Collections.IList java) : base((IList<T>)JavaSide.ToManaged(java, typeof(IList<T>)))
        {
            _java = java;
        }

        public static IList<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => JavaSide.Get(handle) is System.Collections.IList java ? new JavaList<T>(java) : null;

        public static IntPtr ToLocalJniHandle(IList<T> items) => IntPtr.Zero;

        protected override void InsertItem(int index, T item)
        {
            _java.Insert(index, JavaSide.ToJava(item));
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, T item)
        {
            _java[index] = JavaSide.ToJava(item);
            base.SetItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            _java.RemoveAt(index);
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            _java.Clear();
            base.ClearItems();
        }
    }

    /// <summary>Marks an int parameter or result that stands for a Java enum's value.</summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }

    public static class JNINativeWrapper
    {
        /// <summary>The callback Java would call; nothing calls it here, so it is handed back as is.</summary>
        public static Delegate CreateDelegate(Delegate dlg) => dlg;
    }

    public static class AndroidRuntimeInternal
    {
        public static void WaitForBridgeProcessing()
        {
        }
    }

    public static class AndroidEnvironmentInternal
    {
        /// <summary>An exception that leaves a Java callback is raised again to the caller.</summary>
        public static void UnhandledException(Exception e) => System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e).Throw();
    }
}
