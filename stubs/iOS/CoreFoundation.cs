// Stand-in for CoreFoundation (.NET for iOS): the CFString and CFArray helpers bindings use to pass
// strings and arrays by handle. A string handed over is an NSString kept until it is released.
using Foundation;
using ObjCRuntime;

namespace CoreFoundation
{
    public static class CFString
    {
        private static readonly Dictionary<IntPtr, NSString> Created = new();

        /// <summary>A handle for the string, kept alive until ReleaseNative; zero for null.</summary>
        public static NativeHandle CreateNative(string value)
        {
            if (value is null)
                return NativeHandle.Zero;
            var str = new NSString(value);
            lock (Created)
                Created[str.Handle] = str;
            return str.Handle;
        }

        public static void ReleaseNative(NativeHandle handle)
        {
            NSString str;
            lock (Created)
            {
                if (!Created.Remove(handle, out str))
                    return;
            }
            str.Dispose();
        }

        /// <summary>The string of a handle, or null for nil.</summary>
        public static string FromHandle(NativeHandle handle) => Runtime.GetNSObject<NSString>(handle);
    }

    public static class CFArray
    {
        /// <summary>The items of the array behind a handle, or null for nil.</summary>
        public static T[] ArrayFromHandle<T>(NativeHandle handle) where T : class, INativeObject
            => Runtime.GetNSObject<NSArray>(handle)?.Select(item => item as T).ToArray();
    }
}
