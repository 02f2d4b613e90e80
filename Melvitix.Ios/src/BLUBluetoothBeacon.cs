/*
 * Exposes a Bluetooth beacon subclass with three read-only native properties: name, peripheral
 * identifier and transmission power. class_ptr and ClassHandle bind the managed type to the native
 * class of the same name. Every constructor and getter picks a direct send or a superclass send
 * from IsDirectBinding, which is true only when the runtime type is declared in the binding
 * assembly. Each getter sends its selector and converts the result: the name into a .NET string,
 * the identifier into an NSUuid wrapper, and the power as a native integer.
 */
using Foundation;
using ObjCRuntime;
using System;
using System.ComponentModel;
using CoreBluetooth;
using CoreFoundation;
using Messaging = ApiDefinition.Messaging;

namespace Melvitix.Ios {
	[Register ("BLUBluetoothBeacon", true)]
	public class BLUBluetoothBeacon : BLUBeacon {
		/// <summary>
		/// Resolved once when the type is initialized and shared by every instance through
		/// ClassHandle.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static readonly NativeHandle class_ptr = Class.GetHandle ("BLUBluetoothBeacon");

		public override NativeHandle ClassHandle {
			get { return class_ptr; }
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[Export ("init")]
		public BLUBluetoothBeacon () : base (NSObjectFlag.Empty)
		{
			// A subclass from another assembly takes the SuperHandle branch, so this type's own
			// native init runs rather than the subclass's override.
			IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
			if (IsDirectBinding) {
				InitializeHandle ((NativeHandle) Messaging.IntPtr_objc_msgSend (Handle, Selector.GetHandle ("init")), "init");
			} else {
				InitializeHandle ((NativeHandle) Messaging.IntPtr_objc_msgSendSuper (SuperHandle, Selector.GetHandle ("init")), "init");
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[DesignatedInitializer]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[Export ("initWithCoder:")]
		public BLUBluetoothBeacon (NSCoder coder) : base (NSObjectFlag.Empty)
		{
			// Designated initializer that decodes the beacon from an archive. A null coder fails
			// at coder.Handle before anything is sent.
			IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
			if (IsDirectBinding) {
				InitializeHandle ((NativeHandle) Messaging.IntPtr_objc_msgSend_IntPtr (Handle, Selector.GetHandle ("initWithCoder:"), coder.Handle), "initWithCoder:");
			} else {
				InitializeHandle ((NativeHandle) Messaging.IntPtr_objc_msgSendSuper_IntPtr (SuperHandle, Selector.GetHandle ("initWithCoder:"), coder.Handle), "initWithCoder:");
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected BLUBluetoothBeacon (NSObjectFlag t) : base (t)
		{
			// Records the send mode only, and a derived constructor must set up the handle itself.
			IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected internal BLUBluetoothBeacon (NativeHandle handle) : base (handle)
		{
			// Wraps an existing native beacon handle without sending init.
			IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string Name {
			[Export ("name")]
			get {
				if (IsDirectBinding)
					return CFString.FromHandle (Messaging.NativeHandle_objc_msgSend (Handle, Selector.GetHandle ("name")));
				return CFString.FromHandle (Messaging.NativeHandle_objc_msgSendSuper (SuperHandle, Selector.GetHandle ("name")));
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual NSUuid PeripheralIdentifier {
			[Export ("peripheralIdentifier")]
			get {
				// Holds the wrapper from whichever branch runs, so both paths share one return.
				NSUuid result;
				if (IsDirectBinding) {
					// GetNSObject reuses a managed wrapper that is still alive for the returned
					// handle or else creates one, and a nil handle yields null.
					result = Runtime.GetNSObject<NSUuid> (Messaging.NativeHandle_objc_msgSend (Handle, Selector.GetHandle ("peripheralIdentifier")));
				} else {
					result = Runtime.GetNSObject<NSUuid> (Messaging.NativeHandle_objc_msgSendSuper (SuperHandle, Selector.GetHandle ("peripheralIdentifier")));
				}
				return result;
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual nint TransmissionPower {
			[Export ("transmissionPower")]
			get {
				if (IsDirectBinding)
					return Messaging.IntPtr_objc_msgSend (Handle, Selector.GetHandle ("transmissionPower"));
				return Messaging.IntPtr_objc_msgSendSuper (SuperHandle, Selector.GetHandle ("transmissionPower"));
			}
		}
	}
}
