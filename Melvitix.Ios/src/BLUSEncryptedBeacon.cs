/*
 * Exposes a native Objective-C beacon class, its delegate protocol, an extension for one protocol
 * message and a wrapper for native protocol implementers to managed code. Each call, property read
 * or property write becomes an Objective-C message send on a native handle. Most beacon members
 * choose between sending to the object itself and sending to its superclass, based on
 * IsDirectBinding, which the constructors set. Completion callbacks become native blocks that live
 * only for the duration of the call. The encryption delegate is mirrored in a managed field so
 * that a delegate referenced only weakly by the native side stays reachable until disposal.
 */
using System;
using Foundation;
using ObjCRuntime;
using UIKit;
using CoreBluetooth;
using ApiDefinition;
namespace Melvitix.Ios
{
	/// <summary>
	/// Managed peer of the native BLUSEncryptedBeacon class; ClassHandle and class_ptr tie it to
	/// that class by name.
	/// </summary>
	[Register ("BLUSEncryptedBeacon", true)]
	public class BLUSEncryptedBeacon : BLUConfigurableBeacon {
		/// <summary>
		/// Strong managed reference to the delegate last read or written through
		/// WeakEncryptionDelegate; the native property is weak, so without this field nothing on
		/// the managed side would hold the delegate.
		/// </summary>
		object __mt_WeakEncryptionDelegate_var;

		[Export ("init")]
		public BLUSEncryptedBeacon () : base (NSObjectFlag.Empty)
		{
			// True only when the runtime type comes from the binding's own assembly; a subclass
			// from another assembly gets false, and then every message goes through
			// objc_msgSendSuper to the native superclass implementation.
			IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
			if (IsDirectBinding) {
				InitializeHandle (Messaging.IntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("init")), "init");
			} else {
				InitializeHandle (Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("init")), "init");
			}
		}

		[Export ("initWithCoder:")]
		[DesignatedInitializer]
		public BLUSEncryptedBeacon (NSCoder coder) : base (NSObjectFlag.Empty)
		{
			IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
			if (IsDirectBinding) {
				// coder.Handle is read before any send, so a null coder fails in C# and never
				// reaches the native initializer.
				InitializeHandle (Messaging.IntPtr_objc_msgSend_IntPtr (this.Handle, Selector.GetHandle ("initWithCoder:"), coder.Handle), "initWithCoder:");
			} else {
				InitializeHandle (Messaging.IntPtr_objc_msgSendSuper_IntPtr (this.SuperHandle, Selector.GetHandle ("initWithCoder:"), coder.Handle), "initWithCoder:");
			}
		}

		/// <summary>
		/// Creates no native object; derived constructors that pass NSObjectFlag.Empty use this and
		/// then call InitializeHandle themselves, as the two public constructors above do.
		/// </summary>
		protected BLUSEncryptedBeacon (NSObjectFlag t) : base (t)
		{
			IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
		}

		/// <summary>
		/// Wraps an already existing native object, which is how Runtime.GetNSObject surfaces
		/// instances the native side creates.
		/// </summary>
		protected internal BLUSEncryptedBeacon (NativeHandle handle) : base (handle)
		{
			IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
		}

		[Export ("enableBeaconSleepMode:completion:")]
		public virtual unsafe void EnableBeaconSleepMode (bool enable, [BlockProxy (typeof (Trampolines.NIDActionArity1V0))] Action<NSError> completion)
		{
			// A null completion is allowed here: the block pointer stays null, the native method
			// receives nil and no callback runs.
			var block = Trampolines.SDActionArity1V0.CreateNullableBlock (completion);
			try {
				BlockLiteral* __block_ptr = null;
				if (completion is not null)
					__block_ptr = &block;
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_bool_NativeHandle (this.Handle, Selector.GetHandle ("enableBeaconSleepMode:completion:"), enable, (ObjCRuntime.NativeHandle) (IntPtr) __block_ptr);
				} else {
					Messaging.void_objc_msgSendSuper_bool_NativeHandle (this.SuperHandle, Selector.GetHandle ("enableBeaconSleepMode:completion:"), enable, (ObjCRuntime.NativeHandle) (IntPtr) __block_ptr);
				}
			} finally {
				// The block lives on the stack and is valid only during the send, so it is
				// disposed whether the send returns or throws.
				block.Dispose ();
			}
		}

		[Export ("setBeaconSleepTimeout:completion:")]
		public virtual unsafe void SetBeaconSleepTimeout (double timeInterval, [BlockProxy (typeof (Trampolines.NIDActionArity1V0))] Action<NSError> completion)
		{
			// Same nullable-completion pattern as EnableBeaconSleepMode; timeInterval is passed to
			// the native side unchanged as a double.
			var block = Trampolines.SDActionArity1V0.CreateNullableBlock (completion);
			try {
				BlockLiteral* __block_ptr = null;
				if (completion is not null)
					__block_ptr = &block;
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_Double_NativeHandle (this.Handle, Selector.GetHandle ("setBeaconSleepTimeout:completion:"), timeInterval, (ObjCRuntime.NativeHandle) (IntPtr) __block_ptr);
				} else {
					Messaging.void_objc_msgSendSuper_Double_NativeHandle (this.SuperHandle, Selector.GetHandle ("setBeaconSleepTimeout:completion:"), timeInterval, (ObjCRuntime.NativeHandle) (IntPtr) __block_ptr);
				}
			} finally {
				block.Dispose ();
			}
		}

		[Export ("setDeviceTime:completion:")]
		public virtual unsafe void SetDeviceTime (double timeInterval, [BlockProxy (typeof (Trampolines.NIDActionArity2V0))] Action<bool, NSError> completion)
		{
			// Unlike the two methods above, this completion is mandatory: a null completion throws
			// ArgumentNullException before any block is built or message sent.
			if (completion is null)
				ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (completion));
			var block = Trampolines.SDActionArity2V0.CreateBlock (completion);
			try {
				var __block_ptr = &block;
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_Double_NativeHandle (this.Handle, Selector.GetHandle ("setDeviceTime:completion:"), timeInterval, (ObjCRuntime.NativeHandle) (IntPtr) __block_ptr);
				} else {
					Messaging.void_objc_msgSendSuper_Double_NativeHandle (this.SuperHandle, Selector.GetHandle ("setDeviceTime:completion:"), timeInterval, (ObjCRuntime.NativeHandle) (IntPtr) __block_ptr);
				}
			} finally {
				block.Dispose ();
			}
		}

		/// <summary>
		/// Read-only; each read sends a fresh message, and a nil native result comes back as null.
		/// </summary>
		public virtual BLUBattery Battery {
			[Export ("battery")]
			get {
				BLUBattery ret;
				if (IsDirectBinding) {
					ret = Runtime.GetNSObject<BLUBattery> (Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("battery")));
				} else {
					ret = Runtime.GetNSObject<BLUBattery> (Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("battery")));
				}
				return ret;
			}
		}

		public virtual NSData ChecksumKey {
			// The native property uses copy semantics, so later changes to the caller's NSData
			// object do not reach the stored value.
			[Export ("checksumKey", ArgumentSemantic.Copy)]
			get {
				NSData ret;
				if (IsDirectBinding) {
					ret = Runtime.GetNSObject<NSData> (Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("checksumKey")));
				} else {
					ret = Runtime.GetNSObject<NSData> (Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("checksumKey")));
				}
				return ret;
			}
			[Export ("setChecksumKey:", ArgumentSemantic.Copy)]
			set {
				// GetNonNullHandle throws ArgumentNullException for null, so this property cannot
				// be cleared from managed code.
				var nonnullValue = value.GetNonNullHandle (nameof (value));
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("setChecksumKey:"), nonnullValue);
				} else {
					Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("setChecksumKey:"), nonnullValue);
				}
			}
		}

		public virtual bool Decoded {
			[Export ("isDecoded")]
			get {
				// Read live on every access with no caching; Decoded and Decoding can change
				// between reads.
				if (IsDirectBinding)
					return Messaging.bool_objc_msgSend (this.Handle, Selector.GetHandle ("isDecoded"));
				else
					return Messaging.bool_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("isDecoded"));
			}
		}

		public virtual bool Decoding {
			[Export ("isDecoding")]
			get {
				if (IsDirectBinding)
					return Messaging.bool_objc_msgSend (this.Handle, Selector.GetHandle ("isDecoding"));
				else
					return Messaging.bool_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("isDecoding"));
			}
		}

		public virtual BLUDevice Device {
			[Export ("device")]
			get {
				BLUDevice ret;
				if (IsDirectBinding) {
					ret = Runtime.GetNSObject<BLUDevice> (Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("device")));
				} else {
					ret = Runtime.GetNSObject<BLUDevice> (Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("device")));
				}
				return ret;
			}
		}

		public BLUSEncryptedBeaconDelegate EncryptionDelegate {
			// Returns null when the native delegate is absent or is some NSObject that is not a
			// BLUSEncryptedBeaconDelegate.
			get { return WeakEncryptionDelegate as BLUSEncryptedBeaconDelegate; }
			set {
				var v = value as NSObject;
				if (value is not null && v is null)
					throw new ArgumentException ("The object passed of type " + value.GetType () + " does not derive from NSObject");
				// Routed through WeakEncryptionDelegate so the managed field that keeps the
				// delegate alive is updated too; assigning null clears it.
				WeakEncryptionDelegate = v;
			}
		}

		public virtual NSNumber Identifier {
			[Export ("identifier")]
			get {
				NSNumber ret;
				if (IsDirectBinding) {
					ret = Runtime.GetNSObject<NSNumber> (Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("identifier")));
				} else {
					ret = Runtime.GetNSObject<NSNumber> (Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("identifier")));
				}
				return ret;
			}
		}

		public virtual NSData PrivateKey {
			[Export ("privateKey", ArgumentSemantic.Copy)]
			get {
				NSData ret;
				if (IsDirectBinding) {
					ret = Runtime.GetNSObject<NSData> (Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("privateKey")));
				} else {
					ret = Runtime.GetNSObject<NSData> (Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("privateKey")));
				}
				return ret;
			}
			[Export ("setPrivateKey:", ArgumentSemantic.Copy)]
			set {
				// Same non-null rule as ChecksumKey: null throws before any message is sent.
				var nonnullValue = value.GetNonNullHandle (nameof (value));
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("setPrivateKey:"), nonnullValue);
				} else {
					Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("setPrivateKey:"), nonnullValue);
				}
			}
		}

		public virtual NSNumber RotationInterval {
			// Retain rather than Copy semantics, so the native object keeps the same NSNumber
			// instance it was given.
			[Export ("rotationInterval", ArgumentSemantic.Retain)]
			get {
				NSNumber ret;
				if (IsDirectBinding) {
					ret = Runtime.GetNSObject<NSNumber> (Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("rotationInterval")));
				} else {
					ret = Runtime.GetNSObject<NSNumber> (Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("rotationInterval")));
				}
				return ret;
			}
			[Export ("setRotationInterval:", ArgumentSemantic.Retain)]
			set {
				// A null interval throws ArgumentNullException; only a non-null NSNumber is
				// forwarded.
				var nonnullValue = value.GetNonNullHandle (nameof (value));
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("setRotationInterval:"), nonnullValue);
				} else {
					Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("setRotationInterval:"), nonnullValue);
				}
			}
		}

		public virtual NSData RotationKey {
			[Export ("rotationKey", ArgumentSemantic.Copy)]
			get {
				NSData ret;
				if (IsDirectBinding) {
					ret = Runtime.GetNSObject<NSData> (Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("rotationKey")));
				} else {
					ret = Runtime.GetNSObject<NSData> (Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("rotationKey")));
				}
				return ret;
			}
			[Export ("setRotationKey:", ArgumentSemantic.Copy)]
			set {
				// Same non-null rule as the other key setters.
				var nonnullValue = value.GetNonNullHandle (nameof (value));
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("setRotationKey:"), nonnullValue);
				} else {
					Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("setRotationKey:"), nonnullValue);
				}
			}
		}

		/// <summary>
		/// Read-only like Battery; a nil native result comes back as null.
		/// </summary>
		public virtual BLUTemperature Temperature {
			[Export ("temperature")]
			get {
				BLUTemperature ret;
				if (IsDirectBinding) {
					ret = Runtime.GetNSObject<BLUTemperature> (Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("temperature")));
				} else {
					ret = Runtime.GetNSObject<BLUTemperature> (Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("temperature")));
				}
				return ret;
			}
		}

		public virtual NSObject WeakEncryptionDelegate {
			[Export ("encryptionDelegate", ArgumentSemantic.Weak)]
			get {
				NSObject __ret;
				if (IsDirectBinding) {
					// The untyped Runtime.GetNSObject returns whatever managed peer matches the
					// native object, which is why EncryptionDelegate has to cast the result.
					__ret = Runtime.GetNSObject (Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("encryptionDelegate")));
				} else {
					__ret = Runtime.GetNSObject (Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("encryptionDelegate")));
				}
				MarkDirty ();
				// Each read refreshes the cached field from the native value, so the strong
				// reference follows the native side, including becoming null after the native
				// delegate is cleared.
				__mt_WeakEncryptionDelegate_var = __ret;
				return __ret;
			}
			[Export ("setEncryptionDelegate:", ArgumentSemantic.Weak)]
			set {
				// GetHandle, unlike GetNonNullHandle, yields a zero handle for null, so assigning
				// null here sends nil and clears the delegate.
				NativeHandle valueNativeHandle = value.GetHandle ();
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("setEncryptionDelegate:"), valueNativeHandle);
				} else {
					Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("setEncryptionDelegate:"), valueNativeHandle);
				}
				MarkDirty ();
				// Cached after the send, so if the send throws, the field keeps the previous
				// delegate.
				__mt_WeakEncryptionDelegate_var = value;
			}
		}

		protected override void Dispose (bool disposing)
		{
			base.Dispose (disposing);
			// The cached delegate is released only after base disposal has dropped the native
			// handle; while a handle remains, the reference is kept.
			if (Handle == IntPtr.Zero) {
				__mt_WeakEncryptionDelegate_var = null;
			}
		}

		/// <summary>
		/// Looked up once per type, in the static initializer, by native class name.
		/// </summary>
		static readonly NativeHandle class_ptr = Class.GetHandle ("BLUSEncryptedBeacon");
		public override NativeHandle ClassHandle { get { return class_ptr; } }
	}

	/// <summary>
	/// Lets callers invoke the peripheral-identifier change message on any protocol implementer,
	/// including a wrapped native one.
	/// </summary>
	public static class BLUSEncryptedBeaconDelegate_Extensions {
		public static void SEncryptedBeacon (this IBLUSEncryptedBeaconDelegate This, BLUSEncryptedBeacon sEncryptedBeacon, NSUuid oldPeripheralIdentifier, NSUuid peripheralIdentifier)
		{
			// All three arguments are required; the first null one throws ArgumentNullException
			// and nothing is sent.
			var nonnull_sEncryptedBeacon = sEncryptedBeacon.GetNonNullHandle (nameof (sEncryptedBeacon));
			var nonnull_oldPeripheralIdentifier = oldPeripheralIdentifier.GetNonNullHandle (nameof (oldPeripheralIdentifier));
			var nonnull_peripheralIdentifier = peripheralIdentifier.GetNonNullHandle (nameof (peripheralIdentifier));
			Messaging.void_objc_msgSend_NativeHandle_NativeHandle_NativeHandle (This.Handle, Selector.GetHandle ("sEncryptedBeacon:didChangeFromPeripheralIdentifier:toPeripheralIdentifier:"), nonnull_sEncryptedBeacon, nonnull_oldPeripheralIdentifier, nonnull_peripheralIdentifier);
		}
	}

	/// <summary>
	/// Forwards the protocol to an existing native object; it always sends directly to its own
	/// handle with no superclass branch, and owns is passed through to BaseWrapper.
	/// </summary>
	internal sealed class BLUSEncryptedBeaconDelegateWrapper : BaseWrapper, IBLUSEncryptedBeaconDelegate {
		[Preserve (Conditional=true)]
		public BLUSEncryptedBeaconDelegateWrapper (NativeHandle handle, bool owns)
			: base (handle, owns)
		{
		}

		[Export ("sEncryptedBeaconDidDecodeAdvertisement:")]
		public void SEncryptedBeaconDidDecodeAdvertisement (BLUSEncryptedBeacon sEncryptedBeacon)
		{
			// A null beacon throws ArgumentNullException before the message is sent.
			var nonnull_sEncryptedBeacon = sEncryptedBeacon.GetNonNullHandle (nameof (sEncryptedBeacon));
			Messaging.void_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("sEncryptedBeaconDidDecodeAdvertisement:"), nonnull_sEncryptedBeacon);
		}

		[Export ("sEncryptedBeacon:didFailToDecodeAdvertisementWithError:")]
		public void SEncryptedBeacon (BLUSEncryptedBeacon sEncryptedBeacon, NSError error)
		{
			var nonnull_sEncryptedBeacon = sEncryptedBeacon.GetNonNullHandle (nameof (sEncryptedBeacon));
			// The error must be non-null as well; a failure notification without an error object
			// cannot be forwarded.
			var nonnull_error = error.GetNonNullHandle (nameof (error));
			Messaging.void_objc_msgSend_NativeHandle_NativeHandle (this.Handle, Selector.GetHandle ("sEncryptedBeacon:didFailToDecodeAdvertisementWithError:"), nonnull_sEncryptedBeacon, nonnull_error);
		}
	}

	/// <summary>
	/// Abstract model for managed implementers of the delegate protocol; subclasses override only
	/// the messages they handle.
	/// </summary>
	[Protocol]
	[Register ("ApiDefinition__Melvitix_Ios_BLUSEncryptedBeaconDelegate", false)]
	[Model]
	public abstract class BLUSEncryptedBeaconDelegate : NSObject, IBLUSEncryptedBeaconDelegate {
		[Export ("init")]
		protected BLUSEncryptedBeaconDelegate () : base (NSObjectFlag.Empty)
		{
			// Always false, because a managed subclass of this model is registered as its own
			// native class, so init has to reach the superclass implementation.
			IsDirectBinding = false;
			InitializeHandle (Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("init")), "init");
		}

		/// <summary>
		/// Handle-less constructor for subclasses, with the same IsDirectBinding rule.
		/// </summary>
		protected BLUSEncryptedBeaconDelegate (NSObjectFlag t) : base (t)
		{
			IsDirectBinding = false;
		}

		/// <summary>
		/// Wraps an existing native handle and keeps IsDirectBinding false, like the other
		/// constructors.
		/// </summary>
		protected internal BLUSEncryptedBeaconDelegate (NativeHandle handle) : base (handle)
		{
			IsDirectBinding = false;
		}

		[Export ("sEncryptedBeacon:didFailToDecodeAdvertisementWithError:")]
		public virtual void SEncryptedBeacon (BLUSEncryptedBeacon sEncryptedBeacon, NSError error)
		{
			// Overrides must not call this base method; doing so throws at run time.
			throw new You_Should_Not_Call_base_In_This_Method ();
		}

		[Export ("sEncryptedBeacon:didChangeFromPeripheralIdentifier:toPeripheralIdentifier:")]
		public virtual void SEncryptedBeacon (BLUSEncryptedBeacon sEncryptedBeacon, NSUuid oldPeripheralIdentifier, NSUuid peripheralIdentifier)
		{
			// Same rule: an override handling the identifier change must not call base.
			throw new You_Should_Not_Call_base_In_This_Method ();
		}

		[Export ("sEncryptedBeaconDidDecodeAdvertisement:")]
		public virtual void SEncryptedBeaconDidDecodeAdvertisement (BLUSEncryptedBeacon sEncryptedBeacon)
		{
			// Same rule for the successful-decode notification.
			throw new You_Should_Not_Call_base_In_This_Method ();
		}
	}
}
