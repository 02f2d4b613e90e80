/*
 * Exposes the native BLUConfigurableBeacon class to C#: each constructor, method and property
 * forwards to the Objective-C selector named in its Export attribute. IsDirectBinding, set in
 * every constructor, picks the route for each call: objc_msgSend on this.Handle, or
 * objc_msgSendSuper on SuperHandle when the instance is a managed subclass from another assembly,
 * so calls reach the superclass implementation rather than the subclass's own export. Password
 * strings and callbacks become native NSString handles and block literals that live only for the
 * native call. The delegate property caches the managed delegate in a field, because the native
 * side holds it only weakly.
 */
#nullable enable
#pragma warning disable APL0003
#pragma warning disable BI1234
using System;
using System.ComponentModel;
using System.Runtime.Versioning;
using CoreFoundation;
using Foundation;
using ObjCRuntime;
namespace Melvitix.Ios {
	/// <summary>
	/// Binds to the existing native class of this name rather than registering a new Objective-C
	/// class.
	/// </summary>
	[Register ("BLUConfigurableBeacon", true)]
	public class BLUConfigurableBeacon : BLUBluetoothBeacon {
		[BindingImpl (BindingImplOptions.Optimizable)]
		static readonly NativeHandle class_ptr = Class.GetHandle ("BLUConfigurableBeacon");
		public override NativeHandle ClassHandle { get { return class_ptr; } }

		[BindingImpl (BindingImplOptions.Optimizable)]
		object? __mt_WeakDelegate_var;

		[BindingImpl (BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[Export ("init")]
		public BLUConfigurableBeacon () : base (NSObjectFlag.Empty)
		{
			// True only when the runtime type is declared in this assembly. For example, a plain
			// BLUConfigurableBeacon gives true, and an app subclass declared in another assembly
			// gives false.
			IsDirectBinding = GetType ().Assembly == System.Reflection.Assembly.GetExecutingAssembly ();
			if (IsDirectBinding) {
				// Sends init to the freshly allocated native object, and InitializeHandle adopts
				// the returned pointer as this wrapper's Handle.
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("init")), "init");
			} else {
				// A foreign subclass runs the superclass init through SuperHandle, which keeps the
				// call from dispatching back into an override of init.
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("init")), "init");
			}
		}

		[BindingImpl (BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[Export ("initWithCoder:")]
		[DesignatedInitializer]
		public BLUConfigurableBeacon (NSCoder coder) : base (NSObjectFlag.Empty)
		{
			IsDirectBinding = GetType ().Assembly == System.Reflection.Assembly.GetExecutingAssembly ();
			if (IsDirectBinding) {
				// Passes the coder's native handle to initWithCoder:, so the native object is
				// restored from archived state instead of default init.
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend_IntPtr (this.Handle, global::ObjCRuntime.Selector.GetHandle ("initWithCoder:"), coder.Handle), "initWithCoder:");
			} else {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper_IntPtr (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("initWithCoder:"), coder.Handle), "initWithCoder:");
			}
		}

		[BindingImpl (BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected BLUConfigurableBeacon (NSObjectFlag t) : base (t)
		{
			IsDirectBinding = GetType ().Assembly == System.Reflection.Assembly.GetExecutingAssembly ();
		}

		[BindingImpl (BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected internal BLUConfigurableBeacon (NativeHandle handle) : base (handle)
		{
			IsDirectBinding = GetType ().Assembly == System.Reflection.Assembly.GetExecutingAssembly ();
		}

		/// <summary>
		/// Every void action below follows the same pattern: one selector, no result, and the route
		/// chosen by IsDirectBinding.
		/// </summary>
		[Export ("connect")]
		[BindingImpl (BindingImplOptions.Optimizable)]
		public virtual void Connect ()
		{
			if (IsDirectBinding) {
				global::ApiDefinition.Messaging.void_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("connect"));
			} else {
				global::ApiDefinition.Messaging.void_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("connect"));
			}
		}

		[Export ("connectWithPassword:timeoutInterval:retryCount:")]
		[BindingImpl (BindingImplOptions.Optimizable)]
		public virtual NSError ConnectWithPassword (string password, double timeoutInterval, nuint retryCount)
		{
			// The NSString is created here and is owned by this method. It is released once the
			// native call returns.
			var nsstring_password = CFString.CreateNative (password);
			NSError ret;
			if (IsDirectBinding) {
				// The native return value is a pointer, and Runtime.GetNSObject maps it to an
				// NSError wrapper. The non-null assertion only silences the nullability check; it
				// performs no test at run time.
				ret = Runtime.GetNSObject<NSError> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend_NativeHandle_Double_UIntPtr (this.Handle, global::ObjCRuntime.Selector.GetHandle ("connectWithPassword:timeoutInterval:retryCount:"), nsstring_password, timeoutInterval, retryCount))!;
			} else {
				ret = Runtime.GetNSObject<NSError> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper_NativeHandle_Double_UIntPtr (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("connectWithPassword:timeoutInterval:retryCount:"), nsstring_password, timeoutInterval, retryCount))!;
			}
			// The release happens after the message, because the native method reads the string
			// during the call.
			CFString.ReleaseNative (nsstring_password);
			return ret;
		}

		[Export ("disconnect")]
		[BindingImpl (BindingImplOptions.Optimizable)]
		public virtual void Disconnect ()
		{
			if (IsDirectBinding) {
				global::ApiDefinition.Messaging.void_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("disconnect"));
			} else {
				global::ApiDefinition.Messaging.void_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("disconnect"));
			}
		}

		[Export ("enableBeaconSpeaker:andLED:")]
		[BindingImpl (BindingImplOptions.Optimizable)]
		public virtual void EnableBeaconSpeaker (bool enableSpeaker, bool enableLED)
		{
			if (IsDirectBinding) {
				global::ApiDefinition.Messaging.void_objc_msgSend_bool_bool (this.Handle, global::ObjCRuntime.Selector.GetHandle ("enableBeaconSpeaker:andLED:"), enableSpeaker, enableLED);
			} else {
				global::ApiDefinition.Messaging.void_objc_msgSendSuper_bool_bool (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("enableBeaconSpeaker:andLED:"), enableSpeaker, enableLED);
			}
		}

		[Export ("forceConnectWithPassword:timeoutInterval:retryCount:")]
		[BindingImpl (BindingImplOptions.Optimizable)]
		public virtual void ForceConnectWithPassword (string password, double timeoutInterval, nuint retryCount)
		{
			// Same marshalling as ConnectWithPassword, but nothing is returned, so the outcome
			// must be observed through other means such as ConnectionState or the delegate.
			var nsstring_password = CFString.CreateNative (password);
			if (IsDirectBinding) {
				global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle_Double_UIntPtr (this.Handle, global::ObjCRuntime.Selector.GetHandle ("forceConnectWithPassword:timeoutInterval:retryCount:"), nsstring_password, timeoutInterval, retryCount);
			} else {
				global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle_Double_UIntPtr (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("forceConnectWithPassword:timeoutInterval:retryCount:"), nsstring_password, timeoutInterval, retryCount);
			}
			CFString.ReleaseNative (nsstring_password);
		}

		[Export ("forceDisconnect")]
		[BindingImpl (BindingImplOptions.Optimizable)]
		public virtual void ForceDisconnect ()
		{
			if (IsDirectBinding) {
				global::ApiDefinition.Messaging.void_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("forceDisconnect"));
			} else {
				global::ApiDefinition.Messaging.void_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("forceDisconnect"));
			}
		}

		[Export ("requiresLoaderImageForFirmwareImage:")]
		[BindingImpl (BindingImplOptions.Optimizable)]
		public virtual bool RequiresLoaderImageForFirmwareImage (BLUFirmwareImage firmwareImage)
		{
			// Rejects null before any message is sent. Passing a zero handle to the native method
			// would otherwise go unnoticed.
			if (firmwareImage is null)
				throw new ArgumentNullException (nameof (firmwareImage));
			if (IsDirectBinding) {
				return global::ApiDefinition.Messaging.bool_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("requiresLoaderImageForFirmwareImage:"), firmwareImage.Handle);
			} else {
				return global::ApiDefinition.Messaging.bool_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("requiresLoaderImageForFirmwareImage:"), firmwareImage.Handle);
			}
		}

		[Export ("restoreDefaultSettingsWithCompletion:")]
		[BindingImpl (BindingImplOptions.Optimizable)]
		public virtual unsafe void RestoreDefaultSettingsWithCompletion ([BlockProxy (typeof (ObjCRuntime.Trampolines.NIDActionArity2V0))] Action<bool, NSError>? completion)
		{
			// The block literal lives in this stack frame. A null completion still yields a block
			// value, but the native side gets a null pointer instead of the block's address.
			var block_completion = ObjCRuntime.Trampolines.SDActionArity2V0.CreateNullableBlock (completion);
			BlockLiteral *block_ptr_completion;
			if (completion is not null) {
				block_ptr_completion = &block_completion;
			} else {
				block_ptr_completion = (BlockLiteral *)IntPtr.Zero;
			}
			try {
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("restoreDefaultSettingsWithCompletion:"), (IntPtr) block_ptr_completion);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("restoreDefaultSettingsWithCompletion:"), (IntPtr) block_ptr_completion);
				}
			} finally {
				// Runs whether or not the native call throws, releasing the managed side of the
				// block literal that was set up for this call.
				block_completion.Dispose ();
			}
		}

		[Export ("setConfiguration:options:completion:")]
		[BindingImpl (BindingImplOptions.Optimizable)]
		public virtual unsafe void SetConfiguration (BLUBeaconConfiguration configuration, BLUBeaconConfigurationOptions options, [BlockProxy (typeof (ObjCRuntime.Trampolines.NIDActionArity2V1))] Action<BLUBeaconConfiguration, NSError>? completion)
		{
			// Configuration is required, whereas the completion may be null.
			if (configuration is null)
				throw new ArgumentNullException (nameof (configuration));
			var block_completion = ObjCRuntime.Trampolines.SDActionArity2V1.CreateNullableBlock (completion);
			BlockLiteral *block_ptr_completion;
			if (completion is not null) {
				block_ptr_completion = &block_completion;
			} else {
				block_ptr_completion = (BlockLiteral *)IntPtr.Zero;
			}
			try {
				if (IsDirectBinding) {
					// The options enum is widened through ulong to nuint to match the native
					// unsigned-integer parameter width.
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle_UIntPtr_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setConfiguration:options:completion:"), configuration.Handle, (nuint) (ulong) options, (IntPtr) block_ptr_completion);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle_UIntPtr_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setConfiguration:options:completion:"), configuration.Handle, (nuint) (ulong) options, (IntPtr) block_ptr_completion);
				}
			} finally {
				block_completion.Dispose ();
			}
		}

		[Export ("setNewBeaconPassword:completion:")]
		[BindingImpl (BindingImplOptions.Optimizable)]
		public virtual unsafe void SetNewBeaconPassword (string password, [BlockProxy (typeof (ObjCRuntime.Trampolines.NIDActionArity1V0))] Action<NSError>? completion)
		{
			// Both the native string and the block are created before the try block, and both are
			// released in its finally block. The string is therefore freed even when the message
			// throws.
			var nsstring_password = CFString.CreateNative (password);
			var block_completion = ObjCRuntime.Trampolines.SDActionArity1V0.CreateNullableBlock (completion);
			BlockLiteral *block_ptr_completion;
			if (completion is not null) {
				block_ptr_completion = &block_completion;
			} else {
				block_ptr_completion = (BlockLiteral *)IntPtr.Zero;
			}
			try {
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setNewBeaconPassword:completion:"), nsstring_password, (IntPtr) block_ptr_completion);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setNewBeaconPassword:completion:"), nsstring_password, (IntPtr) block_ptr_completion);
				}
			} finally {
				CFString.ReleaseNative (nsstring_password);
				block_completion.Dispose ();
			}
		}

		[Export ("updateFirmwareWithImage:progress:completion:")]
		[BindingImpl (BindingImplOptions.Optimizable)]
		public virtual unsafe void UpdateFirmwareWithImage (BLUFirmwareImage firmwareImage, [BlockProxy (typeof (ObjCRuntime.Trampolines.NIDActionArity1V1))] Action<float>? progress, [BlockProxy (typeof (ObjCRuntime.Trampolines.NIDActionArity2V0))] Action<bool, NSError>? completion)
		{
			if (firmwareImage is null)
				throw new ArgumentNullException (nameof (firmwareImage));
			// The progress and completion blocks are built independently, so either callback may
			// be omitted without affecting the other.
			var block_progress = ObjCRuntime.Trampolines.SDActionArity1V1.CreateNullableBlock (progress);
			BlockLiteral *block_ptr_progress;
			if (progress is not null) {
				block_ptr_progress = &block_progress;
			} else {
				block_ptr_progress = (BlockLiteral *)IntPtr.Zero;
			}
			var block_completion = ObjCRuntime.Trampolines.SDActionArity2V0.CreateNullableBlock (completion);
			BlockLiteral *block_ptr_completion;
			if (completion is not null) {
				block_ptr_completion = &block_completion;
			} else {
				block_ptr_completion = (BlockLiteral *)IntPtr.Zero;
			}
			try {
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle_NativeHandle_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("updateFirmwareWithImage:progress:completion:"), firmwareImage.Handle, (IntPtr) block_ptr_progress, (IntPtr) block_ptr_completion);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle_NativeHandle_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("updateFirmwareWithImage:progress:completion:"), firmwareImage.Handle, (IntPtr) block_ptr_progress, (IntPtr) block_ptr_completion);
				}
			} finally {
				// Both blocks are disposed together after the native call, whichever of them was
				// actually passed.
				block_progress.Dispose ();
				block_completion.Dispose ();
			}
		}

		[BindingImpl (BindingImplOptions.Optimizable)]
		public virtual BLUBattery Battery {
			[Export ("battery")]
			get {
				if (IsDirectBinding) {
					// The non-null assertion reflects the property's non-nullable type. No check
					// is performed here.
					return Runtime.GetNSObject<BLUBattery> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("battery")))!;
				} else {
					return Runtime.GetNSObject<BLUBattery> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("battery")))!;
				}
			}
		}

		[BindingImpl (BindingImplOptions.Optimizable)]
		public virtual BLUBeaconConfiguration? Configuration {
			[Export ("configuration")]
			get {
				if (IsDirectBinding) {
					return Runtime.GetNSObject<BLUBeaconConfiguration> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("configuration")));
				} else {
					return Runtime.GetNSObject<BLUBeaconConfiguration> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("configuration")));
				}
			}
		}

		[BindingImpl (BindingImplOptions.Optimizable)]
		public virtual BLUConfigurableBeaconConnectionState ConnectionState {
			[Export ("connectionState")]
			get {
				if (IsDirectBinding) {
					// The native unsigned integer is narrowed through ulong into the managed enum.
					// A value outside the declared members still converts without error.
					return (BLUConfigurableBeaconConnectionState) (ulong) global::ApiDefinition.Messaging.UIntPtr_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("connectionState"));
				} else {
					return (BLUConfigurableBeaconConnectionState) (ulong) global::ApiDefinition.Messaging.UIntPtr_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("connectionState"));
				}
			}
		}

		[BindingImpl (BindingImplOptions.Optimizable)]
		public BLUConfigurableBeaconDelegate? Delegate {
			// Typed view of WeakDelegate. It yields null when the delegate is some other NSObject
			// that does not derive from BLUConfigurableBeaconDelegate.
			get { return WeakDelegate as BLUConfigurableBeaconDelegate; }
			set { WeakDelegate = value; }
		}

		[BindingImpl (BindingImplOptions.Optimizable)]
		public virtual BLUDevice Device {
			[Export ("device")]
			get {
				if (IsDirectBinding) {
					return Runtime.GetNSObject<BLUDevice> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("device")))!;
				} else {
					return Runtime.GetNSObject<BLUDevice> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("device")))!;
				}
			}
		}

		[BindingImpl (BindingImplOptions.Optimizable)]
		public virtual NSObject? WeakDelegate {
			[Export ("delegate", ArgumentSemantic.Weak)]
			get {
				NSObject? ret;
				if (IsDirectBinding) {
					ret = Runtime.GetNSObject(global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("delegate")));
				} else {
					ret = Runtime.GetNSObject(global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("delegate")));
				}
				// MarkDirty flags this wrapper as holding managed state, so the runtime keeps it
				// alive together with the cached reference.
				MarkDirty ();
				__mt_WeakDelegate_var = ret;
				return ret;
			}
			[Export ("setDelegate:", ArgumentSemantic.Weak)]
			set {
				if (IsDirectBinding) {
					// A null value gives a zero handle, which clears the native delegate.
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setDelegate:"), value.GetHandle ());
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setDelegate:"), value.GetHandle ());
				}
				MarkDirty ();
				// Caching the assigned value keeps the managed delegate reachable while native
				// code holds it only weakly.
				__mt_WeakDelegate_var = value;
			}
		}

		[BindingImpl (BindingImplOptions.Optimizable)]
		protected override void Dispose (bool disposing)
		{
			base.Dispose (disposing);
			// Drops the cached delegate only once the native handle is gone, so a disposal that
			// leaves the handle in place keeps the delegate alive.
			if (this.Handle == IntPtr.Zero) {
				__mt_WeakDelegate_var = null;
			}
		}

	}
}
