// The part of the generated Trampolines that the first commit lacks: each block shape's CreateBlock,
// which wraps a managed callback in a block literal around its Invoke trampoline.
using System;
using Foundation;
using ObjCRuntime;

namespace ObjCRuntime {
	static partial class Trampolines {
		static partial class SDActionArity1V0 {
			internal static unsafe BlockLiteral CreateBlock (System.Action<Foundation.NSError> callback)
			{
				delegate* unmanaged<IntPtr, NativeHandle, void> trampoline = &Invoke;
				return new BlockLiteral (trampoline, callback, typeof (SDActionArity1V0), nameof (Invoke));
			}
		}

		static partial class SDActionArity1V1 {
			internal static unsafe BlockLiteral CreateBlock (System.Action<Single> callback)
			{
				delegate* unmanaged<IntPtr, Single, void> trampoline = &Invoke;
				return new BlockLiteral (trampoline, callback, typeof (SDActionArity1V1), nameof (Invoke));
			}
		}

		static partial class SDActionArity2V0 {
			internal static unsafe BlockLiteral CreateBlock (System.Action<bool, Foundation.NSError> callback)
			{
				delegate* unmanaged<IntPtr, Byte, NativeHandle, void> trampoline = &Invoke;
				return new BlockLiteral (trampoline, callback, typeof (SDActionArity2V0), nameof (Invoke));
			}
		}

		static partial class SDActionArity2V1 {
			internal static unsafe BlockLiteral CreateBlock (System.Action<Melvitix.Ios.BLUBeaconConfiguration, Foundation.NSError> callback)
			{
				delegate* unmanaged<IntPtr, NativeHandle, NativeHandle, void> trampoline = &Invoke;
				return new BlockLiteral (trampoline, callback, typeof (SDActionArity2V1), nameof (Invoke));
			}
		}

		static partial class SDActionArity2V2 {
			internal static unsafe BlockLiteral CreateBlock (System.Action<Melvitix.Ios.BLUContentManager, Foundation.NSError> callback)
			{
				delegate* unmanaged<IntPtr, NativeHandle, NativeHandle, void> trampoline = &Invoke;
				return new BlockLiteral (trampoline, callback, typeof (SDActionArity2V2), nameof (Invoke));
			}
		}

		static partial class SDActionArity2V3 {
			internal static unsafe BlockLiteral CreateBlock (System.Action<Melvitix.Ios.BLUAccelerometerData, Foundation.NSError> callback)
			{
				delegate* unmanaged<IntPtr, NativeHandle, NativeHandle, void> trampoline = &Invoke;
				return new BlockLiteral (trampoline, callback, typeof (SDActionArity2V3), nameof (Invoke));
			}
		}
	}
}
