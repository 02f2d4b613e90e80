// Stand-in for ObjCRuntime (.NET for iOS) and the Objective-C runtime under it: native handles,
// selectors and classes by name, the managed peers of handles, blocks and their trampolines, the
// attributes bindings carry. No Objective-C runtime runs here: a message a binding sends through
// LibObjC reaches the native side stubs/iOS gives a class it replaces (a NativeObject named as the
// class, such as the Melvitix beacon manager); any other does nothing and answers the default
// (zero, false, nil).
using System.Reflection;
using System.Runtime.InteropServices;
using Foundation;

namespace ObjCRuntime
{
    /// <summary>A pointer to a native object, class or selector.</summary>
    public readonly struct NativeHandle : IEquatable<NativeHandle>
    {
        public static readonly NativeHandle Zero = default;

        private readonly IntPtr _handle;

        public NativeHandle(IntPtr handle)
        {
            _handle = handle;
        }

        public IntPtr Handle => _handle;

        public static implicit operator IntPtr(NativeHandle value) => value._handle;

        public static implicit operator NativeHandle(IntPtr value) => new NativeHandle(value);

        public static bool operator ==(NativeHandle left, NativeHandle right) => left._handle == right._handle;

        public static bool operator !=(NativeHandle left, NativeHandle right) => left._handle != right._handle;

        public static bool operator ==(NativeHandle left, IntPtr right) => left._handle == right;

        public static bool operator !=(NativeHandle left, IntPtr right) => left._handle != right;

        public static bool operator ==(IntPtr left, NativeHandle right) => left == right._handle;

        public static bool operator !=(IntPtr left, NativeHandle right) => left != right._handle;

        public bool Equals(NativeHandle other) => _handle == other._handle;

        public override bool Equals(object obj) => obj is NativeHandle other && Equals(other);

        public override int GetHashCode() => _handle.GetHashCode();

        public override string ToString() => "0x" + _handle.ToString("x");
    }

    public interface INativeObject
    {
        NativeHandle Handle { get; }
    }

    public static class NativeObjectExtensions
    {
        /// <summary>The object's handle, or zero (nil) for no object.</summary>
        public static NativeHandle GetHandle(this INativeObject self) => self is null ? NativeHandle.Zero : self.Handle;

        /// <summary>The object's handle; a missing object is refused before anything is sent.</summary>
        public static NativeHandle GetNonNullHandle(this INativeObject self, string argumentName)
        {
            if (self is null)
                ThrowHelper.ThrowArgumentNullException(argumentName);
            if (self.Handle == NativeHandle.Zero)
                throw new ObjectDisposedException(argumentName);
            return self.Handle;
        }
    }

    public static class ThrowHelper
    {
        public static void ThrowArgumentNullException(string argumentName) => throw new ArgumentNullException(argumentName);
    }

    /// <summary>
    /// The runtime's tables: a handle for each selector or class name (handed out once, kept for the
    /// process) and, for each live handle, its managed peer.
    /// </summary>
    public static class Runtime
    {
        private static readonly Dictionary<string, IntPtr> Names = new();
        private static readonly Dictionary<IntPtr, WeakReference<NSObject>> Peers = new();
        private static long _lastHandle = 0x1000;

        internal static NativeHandle NameHandle(string name)
        {
            lock (Names)
            {
                if (!Names.TryGetValue(name, out var handle))
                    Names[name] = handle = NewHandle();
                return handle;
            }
        }

        /// <summary>The name a selector's or class's handle was handed out for ("sel:..." or "class:..."), or null.</summary>
        internal static string NameOf(NativeHandle handle)
        {
            lock (Names)
                return Names.FirstOrDefault(pair => pair.Value == handle).Key;
        }

        /// <summary>A fresh handle for a newly allocated object.</summary>
        internal static NativeHandle NewHandle() => new IntPtr(Interlocked.Increment(ref _lastHandle));

        internal static void RegisterPeer(NSObject peer)
        {
            lock (Peers)
                Peers[peer.Handle] = new WeakReference<NSObject>(peer);
        }

        internal static void UnregisterPeer(NativeHandle handle)
        {
            lock (Peers)
                Peers.Remove(handle);
        }

        /// <summary>
        /// The managed object of a handle, or null for nil or a handle no object has. A native object
        /// with none yet gets one, of the class registered under its class's name (made with its
        /// handle constructor).
        /// </summary>
        public static NSObject GetNSObject(NativeHandle handle)
        {
            if (handle == NativeHandle.Zero)
                return null;
            lock (Peers)
            {
                if (Peers.TryGetValue(handle, out var peer) && peer.TryGetTarget(out var target))
                    return target;
            }
            var type = LibObjC.ClassOf(handle) is { } name ? Registered(name) : null;
            return type is null ? null : (NSObject)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { handle }, null);
        }

        /// <summary>The managed class registered under an Objective-C class name, in the assemblies bound to this one.</summary>
        private static Type Registered(string name)
            => AppDomain.CurrentDomain.GetAssemblies().Where(a => a.GetReferencedAssemblies().Any(r => r.Name == typeof(Runtime).Assembly.GetName().Name))
                .SelectMany(a => a.GetTypes()).FirstOrDefault(t => t.GetCustomAttribute<RegisterAttribute>(false)?.Name == name);

        public static T GetNSObject<T>(NativeHandle handle) where T : NSObject => GetNSObject(handle) as T;

        /// <summary>
        /// Sends a message to a managed object as the Objective-C runtime does to a delegate: calls its method exported
        /// under the selector, if it has one. Returns whether it had one.
        /// </summary>
        public static bool Send(object target, string selector, params object[] arguments)
        {
            var method = target?.GetType().GetMethods(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .FirstOrDefault(m => m.GetCustomAttributes(typeof(ExportAttribute), true).OfType<ExportAttribute>().Any(e => e.Selector == selector));
            method?.Invoke(target, arguments);
            return method is not null;
        }
    }

    public class Selector
    {
        public Selector(string name)
        {
            Name = name;
            Handle = GetHandle(name);
        }

        public string Name { get; }

        public NativeHandle Handle { get; }

        public static NativeHandle GetHandle(string name) => Runtime.NameHandle("sel:" + name);
    }

    public class Class
    {
        public static NativeHandle GetHandle(string name) => Runtime.NameHandle("class:" + name);
    }

    /// <summary>
    /// The native side of an Objective-C class that stubs/iOS replaces, named as the class: its methods
    /// exported under a selector answer that message (its static ones, the message to the class).
    /// </summary>
    public abstract class NativeObject
    {
        internal NativeHandle _handle;

        /// <summary>The object's handle: its managed peer's, or, for one made on the native side, a fresh one.</summary>
        public NativeHandle Handle => _handle == NativeHandle.Zero ? LibObjC.Add(this, Runtime.NewHandle()) : _handle;
    }

    /// <summary>
    /// libobjc's message sends, which generated bindings call through their Messaging entry points.
    /// A message to an object or class that stubs/iOS replaces reaches its native side (the first
    /// message to an object the app allocated makes it); any other does nothing and answers the
    /// default. With no native classes here, a message to the superclass goes the same way.
    /// </summary>
    public static class LibObjC
    {
        private static readonly Dictionary<string, Type> Replaced = typeof(LibObjC).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(NativeObject))).ToDictionary(t => t.Name);
        private static readonly Dictionary<IntPtr, NativeObject> Objects = new();

        public static void objc_msgSend(IntPtr receiver, IntPtr selector, params object[] arguments) => Send(receiver, selector, arguments);

        public static T objc_msgSend<T>(IntPtr receiver, IntPtr selector, params object[] arguments) => Send(receiver, selector, arguments) is T answer ? answer : default;

        public static void objc_msgSendSuper(IntPtr superclass, IntPtr selector, params object[] arguments) => Send(superclass, selector, arguments);

        public static T objc_msgSendSuper<T>(IntPtr superclass, IntPtr selector, params object[] arguments) => objc_msgSend<T>(superclass, selector, arguments);

        /// <summary>The class name of the native object of a handle, or null where none is.</summary>
        internal static string ClassOf(NativeHandle handle)
        {
            lock (Objects)
                return Objects.TryGetValue(handle, out var native) ? native.GetType().Name : null;
        }

        internal static NativeHandle Add(NativeObject native, NativeHandle handle)
        {
            lock (Objects)
                Objects[handle] = native;
            return native._handle = handle;
        }

        private static object Send(IntPtr receiver, IntPtr selector, object[] arguments)
        {
            var (type, target) = Receiver(receiver);
            var name = Runtime.NameOf(selector)?["sel:".Length..];
            var method = type?.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                .FirstOrDefault(m => m.IsStatic == (target is null) && m.GetCustomAttribute<ExportAttribute>()?.Selector == name);
            return method?.Invoke(target, arguments);
        }

        /// <summary>The replaced class a message goes to, and the native object (null for a message to the class).</summary>
        private static (Type Type, NativeObject Target) Receiver(IntPtr receiver)
        {
            lock (Objects)
            {
                if (Objects.TryGetValue(receiver, out var native))
                    return (native.GetType(), native);
            }
            if (Runtime.NameOf(receiver) is { } name && name.StartsWith("class:"))
                return (Replaced.GetValueOrDefault(name["class:".Length..]), null);
            var peerClass = Runtime.NameOf(Runtime.GetNSObject(receiver)?.ClassHandle ?? NativeHandle.Zero);
            if (peerClass is null || !Replaced.TryGetValue(peerClass["class:".Length..], out var type))
                return (null, null);
            var created = (NativeObject)Activator.CreateInstance(type);
            Add(created, receiver);
            return (type, created);
        }
    }

    /// <summary>An Objective-C block: the function to invoke and the managed delegate it calls.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct BlockLiteral : IDisposable
    {
        private IntPtr _invoke;
        private IntPtr _context;

        public BlockLiteral(void* trampoline, object context, Type trampolineType, string trampolineMethod)
        {
            _invoke = (IntPtr)trampoline;
            _context = GCHandle.ToIntPtr(GCHandle.Alloc(context));
        }

        private object Target => _context == IntPtr.Zero ? null : GCHandle.FromIntPtr(_context).Target;

        /// <summary>The managed delegate of the block at the given address.</summary>
        public static T GetTarget<T>(IntPtr block) where T : class => block == IntPtr.Zero ? null : ((BlockLiteral*)block)->Target as T;

        public T GetDelegateForBlock<T>() where T : System.Delegate => Marshal.GetDelegateForFunctionPointer<T>(_invoke);

        public void Dispose()
        {
            if (_context == IntPtr.Zero)
                return;
            GCHandle.FromIntPtr(_context).Free();
            _context = IntPtr.Zero;
        }
    }

    /// <summary>The managed side of a block handed in by native code.</summary>
    public abstract unsafe class TrampolineBlockBase
    {
        protected TrampolineBlockBase(BlockLiteral* block)
        {
            BlockPointer = (IntPtr)block;
        }

        protected IntPtr BlockPointer { get; }

        /// <summary>The managed delegate a block was made from, when managed code made it.</summary>
        public static object GetExistingManagedDelegate(IntPtr block) => BlockLiteral.GetTarget<System.Delegate>(block);
    }

    /// <summary>A native object seen through a protocol interface.</summary>
    public abstract class BaseWrapper : NSObject
    {
        protected BaseWrapper(NativeHandle handle, bool owns) : base(handle, owns)
        {
        }
    }

    public enum ArgumentSemantic
    {
        None = -1,
        Assign = 0,
        Copy = 1,
        Retain = 2,
        Weak = 3,
        Strong = Retain,
        UnsafeUnretained = Assign,
    }

    [Flags]
    public enum BindingImplOptions
    {
        GeneratedCode = 1,
        Optimizable = 2,
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class BindingImplAttribute : Attribute
    {
        public BindingImplAttribute(BindingImplOptions options)
        {
            Options = options;
        }

        public BindingImplOptions Options { get; }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class BlockProxyAttribute : Attribute
    {
        public BlockProxyAttribute(Type type)
        {
            Type = type;
        }

        public Type Type { get; }
    }

    [AttributeUsage(AttributeTargets.Delegate)]
    public sealed class UserDelegateTypeAttribute : Attribute
    {
        public UserDelegateTypeAttribute(Type userDelegateType)
        {
            UserDelegateType = userDelegateType;
        }

        public Type UserDelegateType { get; }
    }

    [AttributeUsage(AttributeTargets.Constructor)]
    public sealed class DesignatedInitializerAttribute : Attribute
    {
    }
}
