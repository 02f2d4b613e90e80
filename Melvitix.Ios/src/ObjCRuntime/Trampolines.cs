/*
 * Bridges native blocks and managed delegates in both directions for six callback shapes: one
 * taking an NSError, one taking a float, and four taking a flag or object followed by an NSError.
 * Each shape has three parts. A Cdecl delegate type describes the block's native function, a
 * static class gives native code an entry point into a managed delegate stored in a block, and a
 * sealed class wraps a native block as a managed Action. Incoming handles become managed objects
 * through Runtime.GetNSObject, and outgoing objects become handles through GetHandle. A bool
 * crosses the boundary as a byte.
 */
using System;
using Foundation;
using System.Runtime.InteropServices;
using ObjCRuntime;

namespace ObjCRuntime {
	[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
	internal static partial class Trampolines {
		/// <summary>
		/// Native signature of the block function: the block pointer comes first, then the NSError
		/// handle. UserDelegateType ties this signature to the Action type that managed callers
		/// see.
		/// </summary>
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		[UserDelegateType (typeof (System.Action<Foundation.NSError>))]
		internal unsafe delegate void DActionArity1V0 (IntPtr block, /* NSError* */ NativeHandle obj);
		static internal partial class SDActionArity1V0 {
			/// <summary>
			/// With Conditional set, the linker keeps this entry point only when its containing
			/// class is kept.
			/// </summary>
			[Preserve (Conditional = true)]
			[UnmanagedCallersOnly]
			internal static void Invoke (IntPtr block, /* NSError* */ NativeHandle obj)
			{
				// Recovers the managed delegate stored in the block. If there is none, the call
				// does nothing.
				var del = BlockLiteral.GetTarget<System.Action<Foundation.NSError>> (block);
				if (del is not null) {
					// Wraps the native handle as an NSError. The ! only silences the nullable
					// warning, so if the lookup yields null, that null still reaches the delegate.
					var arg0 = Runtime.GetNSObject<Foundation.NSError> (obj)!;
					del (arg0);
				}
			}

			/// <summary>
			/// Builds a block from a managed callback for passing to native APIs. A null callback
			/// returns a default BlockLiteral instead of reaching CreateBlock.
			/// </summary>
			internal static BlockLiteral CreateNullableBlock (System.Action<Foundation.NSError> callback)
			{
				if (callback is null)
					return default;
				return CreateBlock (callback);
			}
		}

		/// <summary>
		/// Wraps a block that arrived from native code so managed code can call it as an
		/// Action&lt;NSError&gt;.
		/// </summary>
		internal sealed class NIDActionArity1V0 : TrampolineBlockBase {
			/// <summary>
			/// Delegate over the block's native function pointer. It is set once in the constructor
			/// and used by every call to Invoke.
			/// </summary>
			unsafe DActionArity1V0 invoker;

			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			public unsafe NIDActionArity1V0 (BlockLiteral* block) : base (block)
			{
				// Reads the function pointer out of the block and marshals it as the Cdecl
				// delegate type declared above.
				this.invoker = block->GetDelegateForBlock<DActionArity1V0> ();
			}

			[Preserve (Conditional = true)]
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			public unsafe static System.Action<Foundation.NSError> Create (IntPtr block)
			{
				if (block == IntPtr.Zero)
					return null;
				var del = (System.Action<Foundation.NSError>) TrampolineBlockBase.GetExistingManagedDelegate (block);
				return del ?? new System.Action<Foundation.NSError> (new NIDActionArity1V0 ((BlockLiteral *) block).Invoke);
			}

			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			private void Invoke (Foundation.NSError obj)
			{
				// GetHandle gives a zero handle for a null error instead of throwing, so the
				// native block can still be called without an error.
				var __obj = obj.GetHandle ();
				// The block pointer goes first because the native block function expects its own
				// block as the first argument.
				this.invoker (BlockPointer, /* NSError* */ __obj);
			}

		}
		/// <summary>
		/// The same bridging for a block that takes one float. The value crosses as a Single with
		/// no conversion, so no object lookup is needed.
		/// </summary>
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		[UserDelegateType (typeof (System.Action<Single>))]
		internal unsafe delegate void DActionArity1V1 (IntPtr block, Single obj);
		static internal partial class SDActionArity1V1 {
			[Preserve (Conditional = true)]
			[UnmanagedCallersOnly]
			internal static void Invoke (IntPtr block, Single obj)
			{
				var del = BlockLiteral.GetTarget<System.Action<Single>> (block);
				if (del is not null) {
					del (obj);
				}
			}

			/// <summary>
			/// Like the NSError variant, a null callback short-circuits to default.
			/// </summary>
			internal static BlockLiteral CreateNullableBlock (System.Action<Single> callback)
			{
				if (callback is null)
					return default;
				return CreateBlock (callback);
			}
		}

		internal sealed class NIDActionArity1V1 : TrampolineBlockBase {
			unsafe DActionArity1V1 invoker;

			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			public unsafe NIDActionArity1V1 (BlockLiteral* block) : base (block)
			{
				this.invoker = block->GetDelegateForBlock<DActionArity1V1> ();
			}

			[Preserve (Conditional = true)]
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			public unsafe static System.Action<Single> Create (IntPtr block)
			{
				if (block == IntPtr.Zero)
					return null;
				var del = (System.Action<Single>) TrampolineBlockBase.GetExistingManagedDelegate (block);
				// Returns the delegate the block already holds if there is one; only a purely
				// native block gets a new NIDActionArity1V1 wrapper.
				return del ?? new System.Action<Single> (new NIDActionArity1V1 ((BlockLiteral *) block).Invoke);
			}

			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			private void Invoke (Single obj)
			{
				// The float passes straight through, with only the block pointer added in front.
				this.invoker (BlockPointer, obj);
			}

		}
		/// <summary>
		/// Callback taking a flag and an error. The flag crosses as a Byte rather than a bool, so
		/// both directions must convert it explicitly.
		/// </summary>
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		[UserDelegateType (typeof (System.Action<bool, Foundation.NSError>))]
		internal unsafe delegate void DActionArity2V0 (IntPtr block, Byte arg1, /* NSError* */ NativeHandle arg2);
		static internal partial class SDActionArity2V0 {
			[Preserve (Conditional = true)]
			[UnmanagedCallersOnly]
			internal static void Invoke (IntPtr block, Byte arg1, /* NSError* */ NativeHandle arg2)
			{
				var del = BlockLiteral.GetTarget<System.Action<bool, Foundation.NSError>> (block);
				if (del is not null) {
					// Any nonzero byte counts as true: 1 and 2 both give true, and only 0 gives
					// false.
					var arg0 = arg1 != 0;
					// The error is wrapped on its own, so a zero error handle can pair with either
					// flag value.
					var arg1_ = Runtime.GetNSObject<Foundation.NSError> (arg2)!;
					del (arg0, arg1_);
				}
			}

			internal static BlockLiteral CreateNullableBlock (System.Action<bool, Foundation.NSError> callback)
			{
				if (callback is null)
					return default;
				return CreateBlock (callback);
			}
		}

		internal sealed class NIDActionArity2V0 : TrampolineBlockBase {
			unsafe DActionArity2V0 invoker;

			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			public unsafe NIDActionArity2V0 (BlockLiteral* block) : base (block)
			{
				this.invoker = block->GetDelegateForBlock<DActionArity2V0> ();
			}

			[Preserve (Conditional = true)]
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			public unsafe static System.Action<bool, Foundation.NSError> Create (IntPtr block)
			{
				if (block == IntPtr.Zero)
					return null;
				var del = (System.Action<bool, Foundation.NSError>) TrampolineBlockBase.GetExistingManagedDelegate (block);
				return del ?? new System.Action<bool, Foundation.NSError> (new NIDActionArity2V0 ((BlockLiteral *) block).Invoke);
			}

			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			private void Invoke (bool arg1, Foundation.NSError arg2)
			{
				// Encodes true as 1 and false as 0, the inverse of the decoding in
				// SDActionArity2V0.Invoke.
				byte __arg1 = arg1 ? (byte) 1 : (byte) 0;
				var __arg2 = arg2.GetHandle ();
				this.invoker (BlockPointer, __arg1, /* NSError* */ __arg2);
			}

		}
		/// <summary>
		/// Callback delivering a BLUBeaconConfiguration handle and an NSError handle, both object
		/// pointers.
		/// </summary>
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		[UserDelegateType (typeof (System.Action<Melvitix.Ios.BLUBeaconConfiguration, Foundation.NSError>))]
		internal unsafe delegate void DActionArity2V1 (IntPtr block, /* BLUBeaconConfiguration* */ NativeHandle arg1, /* NSError* */ NativeHandle arg2);
		static internal partial class SDActionArity2V1 {
			[Preserve (Conditional = true)]
			[UnmanagedCallersOnly]
			internal static void Invoke (IntPtr block, /* BLUBeaconConfiguration* */ NativeHandle arg1, /* NSError* */ NativeHandle arg2)
			{
				var del = BlockLiteral.GetTarget<System.Action<Melvitix.Ios.BLUBeaconConfiguration, Foundation.NSError>> (block);
				if (del is not null) {
					// Each handle is wrapped separately. Either argument may reach the delegate as
					// null if its lookup yields none.
					var arg0 = Runtime.GetNSObject<Melvitix.Ios.BLUBeaconConfiguration> (arg1)!;
					var arg1_ = Runtime.GetNSObject<Foundation.NSError> (arg2)!;
					del (arg0, arg1_);
				}
			}

			internal static BlockLiteral CreateNullableBlock (System.Action<Melvitix.Ios.BLUBeaconConfiguration, Foundation.NSError> callback)
			{
				if (callback is null)
					return default;
				return CreateBlock (callback);
			}
		}

		internal sealed class NIDActionArity2V1 : TrampolineBlockBase {
			unsafe DActionArity2V1 invoker;

			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			public unsafe NIDActionArity2V1 (BlockLiteral* block) : base (block)
			{
				this.invoker = block->GetDelegateForBlock<DActionArity2V1> ();
			}

			[Preserve (Conditional = true)]
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			public unsafe static System.Action<Melvitix.Ios.BLUBeaconConfiguration, Foundation.NSError> Create (IntPtr block)
			{
				if (block == IntPtr.Zero)
					return null;
				var del = (System.Action<Melvitix.Ios.BLUBeaconConfiguration, Foundation.NSError>) TrampolineBlockBase.GetExistingManagedDelegate (block);
				// Reuses a managed delegate already held by the block; otherwise it wraps the
				// block's native function.
				return del ?? new System.Action<Melvitix.Ios.BLUBeaconConfiguration, Foundation.NSError> (new NIDActionArity2V1 ((BlockLiteral *) block).Invoke);
			}

			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			private void Invoke (Melvitix.Ios.BLUBeaconConfiguration arg1, Foundation.NSError arg2)
			{
				// Both arguments go through GetHandle, so either one may be null when the native
				// block is called.
				var __arg1 = arg1.GetHandle ();
				var __arg2 = arg2.GetHandle ();
				this.invoker (BlockPointer, /* BLUBeaconConfiguration* */ __arg1, /* NSError* */ __arg2);
			}

		}
		/// <summary>
		/// The same two-object bridging, with a BLUContentManager as the first value.
		/// </summary>
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		[UserDelegateType (typeof (System.Action<Melvitix.Ios.BLUContentManager, Foundation.NSError>))]
		internal unsafe delegate void DActionArity2V2 (IntPtr block, /* BLUContentManager* */ NativeHandle arg1, /* NSError* */ NativeHandle arg2);
		static internal partial class SDActionArity2V2 {
			[Preserve (Conditional = true)]
			[UnmanagedCallersOnly]
			internal static void Invoke (IntPtr block, /* BLUContentManager* */ NativeHandle arg1, /* NSError* */ NativeHandle arg2)
			{
				var del = BlockLiteral.GetTarget<System.Action<Melvitix.Ios.BLUContentManager, Foundation.NSError>> (block);
				if (del is not null) {
					// The manager is wrapped as its managed binding type before the error, keeping
					// the order of the native arguments.
					var arg0 = Runtime.GetNSObject<Melvitix.Ios.BLUContentManager> (arg1)!;
					var arg1_ = Runtime.GetNSObject<Foundation.NSError> (arg2)!;
					del (arg0, arg1_);
				}
			}

			internal static BlockLiteral CreateNullableBlock (System.Action<Melvitix.Ios.BLUContentManager, Foundation.NSError> callback)
			{
				if (callback is null)
					return default;
				return CreateBlock (callback);
			}
		}

		internal sealed class NIDActionArity2V2 : TrampolineBlockBase {
			unsafe DActionArity2V2 invoker;

			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			public unsafe NIDActionArity2V2 (BlockLiteral* block) : base (block)
			{
				this.invoker = block->GetDelegateForBlock<DActionArity2V2> ();
			}

			[Preserve (Conditional = true)]
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			public unsafe static System.Action<Melvitix.Ios.BLUContentManager, Foundation.NSError> Create (IntPtr block)
			{
				if (block == IntPtr.Zero)
					return null;
				var del = (System.Action<Melvitix.Ios.BLUContentManager, Foundation.NSError>) TrampolineBlockBase.GetExistingManagedDelegate (block);
				// A zero pointer still returns null before any cast or lookup is attempted.
				return del ?? new System.Action<Melvitix.Ios.BLUContentManager, Foundation.NSError> (new NIDActionArity2V2 ((BlockLiteral *) block).Invoke);
			}

			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			private void Invoke (Melvitix.Ios.BLUContentManager arg1, Foundation.NSError arg2)
			{
				// A null manager becomes a zero handle instead of throwing.
				var __arg1 = arg1.GetHandle ();
				var __arg2 = arg2.GetHandle ();
				this.invoker (BlockPointer, /* BLUContentManager* */ __arg1, /* NSError* */ __arg2);
			}

		}
		/// <summary>
		/// Callback delivering a BLUAccelerometerData object and an NSError.
		/// </summary>
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		[UserDelegateType (typeof (System.Action<Melvitix.Ios.BLUAccelerometerData, Foundation.NSError>))]
		internal unsafe delegate void DActionArity2V3 (IntPtr block, /* BLUAccelerometerData* */ NativeHandle arg1, /* NSError* */ NativeHandle arg2);
		static internal partial class SDActionArity2V3 {
			[Preserve (Conditional = true)]
			[UnmanagedCallersOnly]
			internal static void Invoke (IntPtr block, /* BLUAccelerometerData* */ NativeHandle arg1, /* NSError* */ NativeHandle arg2)
			{
				var del = BlockLiteral.GetTarget<System.Action<Melvitix.Ios.BLUAccelerometerData, Foundation.NSError>> (block);
				if (del is not null) {
					// The data handle is wrapped as the BLUAccelerometerData binding, so its
					// nullable NSNumber properties can be read from C#.
					var arg0 = Runtime.GetNSObject<Melvitix.Ios.BLUAccelerometerData> (arg1)!;
					var arg1_ = Runtime.GetNSObject<Foundation.NSError> (arg2)!;
					del (arg0, arg1_);
				}
			}

			/// <summary>
			/// As in the other static classes, a null callback returns default before CreateBlock
			/// is reached.
			/// </summary>
			internal static BlockLiteral CreateNullableBlock (System.Action<Melvitix.Ios.BLUAccelerometerData, Foundation.NSError> callback)
			{
				if (callback is null)
					return default;
				return CreateBlock (callback);
			}
		}

		internal sealed class NIDActionArity2V3 : TrampolineBlockBase {
			unsafe DActionArity2V3 invoker;

			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			public unsafe NIDActionArity2V3 (BlockLiteral* block) : base (block)
			{
				this.invoker = block->GetDelegateForBlock<DActionArity2V3> ();
			}

			[Preserve (Conditional = true)]
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			public unsafe static System.Action<Melvitix.Ios.BLUAccelerometerData, Foundation.NSError> Create (IntPtr block)
			{
				if (block == IntPtr.Zero)
					return null;
				var del = (System.Action<Melvitix.Ios.BLUAccelerometerData, Foundation.NSError>) TrampolineBlockBase.GetExistingManagedDelegate (block);
				// Reuses a managed delegate already held by the block; otherwise it builds a
				// wrapper whose Invoke forwards to the native function.
				return del ?? new System.Action<Melvitix.Ios.BLUAccelerometerData, Foundation.NSError> (new NIDActionArity2V3 ((BlockLiteral *) block).Invoke);
			}

			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			private void Invoke (Melvitix.Ios.BLUAccelerometerData arg1, Foundation.NSError arg2)
			{
				var __arg1 = arg1.GetHandle ();
				var __arg2 = arg2.GetHandle ();
				// Argument order matches the native signature: block pointer, data handle, then
				// error handle.
				this.invoker (BlockPointer, /* BLUAccelerometerData* */ __arg1, /* NSError* */ __arg2);
			}

		}
	}
}
