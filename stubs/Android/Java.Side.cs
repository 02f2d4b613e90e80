// Stand-in for the Java side that the JNI stand-in (JniPeerMembers, JNIEnv) reaches: the Java objects
// under their handles, and the managed replacements of the bound Java libraries' classes. A
// replacement is a class of this assembly whose [Register] names the Java class it stands for; a
// binding's call (the JNI type name and "name.signature") runs its member of that name (its
// constructor for "<init>"), with the arguments the signature's handles and values stand for. A Java
// class with no replacement makes nothing, so its calls keep the JNI stand-in's default answers.
// A managed object (a Java.Lang.Object made in .NET, such as the app's listeners) is its own Java
// object; a replacement calls it directly, through the Java method its binding registers.
using System.Reflection;
using Android.Runtime;

namespace Java.Interop
{
    public static unsafe class JavaSide
    {
        private static readonly Dictionary<IntPtr, object> Objects = new();
        private static readonly Dictionary<object, IntPtr> Handles = new(ReferenceEqualityComparer.Instance);
        private static readonly Dictionary<string, Type> PeerTypes = new();
        private static readonly Dictionary<string, Type> Replacements = typeof(JavaSide).Assembly.GetTypes()
            .Where(t => t.GetCustomAttribute<RegisterAttribute>() != null).ToDictionary(t => t.GetCustomAttribute<RegisterAttribute>().Name);
        private static long _lastHandle;

        /// <summary>A new handle, for a Java object made in .NET.</summary>
        public static IntPtr NewHandle() => (IntPtr)Interlocked.Increment(ref _lastHandle);

        /// <summary>The handle of a Java object: a managed one's own, else the one it is held under (held from now on).</summary>
        public static IntPtr HandleOf(object value)
        {
            if (value is null or IJavaObject)
                return (value as IJavaObject)?.Handle ?? IntPtr.Zero;
            lock (Objects)
            {
                if (!Handles.TryGetValue(value, out var handle))
                    Objects[Handles[value] = handle = NewHandle()] = value;
                return handle;
            }
        }

        /// <summary>The Java-side object (a replacement's object, a string, a list) under the handle, or null.</summary>
        public static object Get(IntPtr handle)
        {
            lock (Objects)
                return Objects.GetValueOrDefault(handle);
        }

        /// <summary>The binding's peer type of a Java class, as its member table names it.</summary>
        internal static void AddPeerType(string jniTypeName, Type managedPeerType)
        {
            lock (PeerTypes)
                PeerTypes.TryAdd(jniTypeName, managedPeerType);
        }

        /// <summary>
        /// The managed peer of the Java-side object under the handle: the one that holds the handle,
        /// else one made of the binding's type for its Java class (or of the type asked for).
        /// </summary>
        internal static object Peer(IntPtr handle, Type type)
        {
            if (Get(handle) is not { } value)
                return null;
            var javaName = value.GetType().GetCustomAttribute<RegisterAttribute>()?.Name;
            Type peerType;
            lock (PeerTypes)
                peerType = javaName != null && PeerTypes.TryGetValue(javaName, out var t) && type.IsAssignableFrom(t) ? t : type;
            return Activator.CreateInstance(peerType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                new object[] { handle, JniHandleOwnership.DoNotTransfer }, null);
        }

        /// <summary>A Java value as the managed type given: a peer for a Java object, a list of peers for a list.</summary>
        public static object ToManaged(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
                return value;
            if (value is System.Collections.IEnumerable items && type.IsGenericType)
            {
                var element = type.GetGenericArguments()[0];
                var list = (System.Collections.IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                foreach (var item in items)
                    list.Add(ToManaged(item, element));
                return list;
            }
            return Java.Lang.Object.PeerOf(HandleOf(value)) is { } peer && type.IsInstanceOfType(peer) ? peer : Peer(HandleOf(value), type);
        }

        /// <summary>A managed value as the Java object it stands for: a peer's Java-side object, where it has one.</summary>
        public static object ToJava(object value) => value is IJavaObject peer ? Get(peer.Handle) ?? value : value;

        /// <summary>Java calls a method of a managed object: the one the object's binding registers under that Java name.</summary>
        public static object Call(object target, string javaName, params object[] args)
        {
            var type = target.GetType();
            var method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.GetBaseDefinition().GetCustomAttribute<RegisterAttribute>()?.Name == javaName)
                ?? type.GetInterfaces().Select(type.GetInterfaceMap)
                    .SelectMany(map => map.InterfaceMethods.Zip(map.TargetMethods))
                    .First(m => m.First.GetCustomAttribute<RegisterAttribute>()?.Name == javaName).Second;
            var parameters = method.GetParameters();
            return method.Invoke(target, args.Select((a, i) => ToManaged(a, parameters[i].ParameterType)).ToArray());
        }

        /// <summary>Makes an object of the Java class, where it has a replacement; a null handle where not.</summary>
        internal static IntPtr New(string jniTypeName, JniArgumentValue* args)
        {
            if (!Replacements.TryGetValue(jniTypeName, out var type))
                return IntPtr.Zero;
            var constructor = type.GetConstructors().Single();
            return HandleOf(constructor.Invoke(Arguments(constructor, args)));
        }

        /// <summary>
        /// Runs the member of the Java class's replacement that the call names, on the Java object
        /// under the handle (none for a static member). False where there is no such object or member.
        /// </summary>
        internal static bool TryInvoke(string jniTypeName, string encodedMember, IntPtr self, JniArgumentValue* args, out object result)
        {
            result = null;
            var name = char.ToUpperInvariant(encodedMember[0]) + encodedMember[1..encodedMember.IndexOf('.')];
            var target = self == IntPtr.Zero ? null : Get(self);
            var type = target?.GetType() ?? (self == IntPtr.Zero ? Replacements.GetValueOrDefault(jniTypeName) : null);
            var method = type?.GetMethod(name, target == null ? BindingFlags.Public | BindingFlags.Static : BindingFlags.Public | BindingFlags.Instance);
            if (method == null)
                return false;
            result = method.Invoke(target, Arguments(method, args));
            return true;
        }

        private static object[] Arguments(MethodBase method, JniArgumentValue* args)
            => method.GetParameters().Select((p, i) => Argument(args[i].Value, p.ParameterType)).ToArray();

        /// <summary>A JNI argument as the parameter's type: a primitive's value, or the object its handle stands for.</summary>
        private static object Argument(long value, Type type)
        {
            if (type == typeof(bool))
                return value != 0;
            if (type == typeof(int))
                return (int)value;
            if (type == typeof(long))
                return value;
            if (type == typeof(float))
                return BitConverter.Int32BitsToSingle((int)value);
            if (type == typeof(double))
                return BitConverter.Int64BitsToDouble(value);
            var java = Get((IntPtr)value);
            return java != null && type.IsInstanceOfType(java) ? java
                : Java.Lang.Object.PeerOf((IntPtr)value) is { } peer && type.IsInstanceOfType(peer) ? peer : null;
        }
    }
}
