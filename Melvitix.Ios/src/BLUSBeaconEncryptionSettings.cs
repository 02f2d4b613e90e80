/*
 * Exposes the native BLUSBeaconEncryptionSettings class to .NET: three NSData keys and an enabled
 * flag, together with the archiving and copying protocols. Instances come from init, from
 * initWithCoder:, or from the static factories, which send their message straight to the class
 * object held in class_ptr. Instance members consult IsDirectBinding to choose between
 * objc_msgSend on Handle and objc_msgSendSuper on SuperHandle. The static members skip that check
 * because they always address the class itself. Keys pass through as native NSData objects, and
 * setters and factories reject null arguments before any message is sent.
 */
using System.ComponentModel;
using System.Runtime.Versioning;
using ApiDefinition;
using Foundation;
using ObjCRuntime;
using UIKit;

namespace Melvitix.Ios {
	[Register ("BLUSBeaconEncryptionSettings", true)]
	public unsafe class BLUSBeaconEncryptionSettings : NSObject, INSCoding, INSCopying, INSSecureCoding {
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[Export ("initWithCoder:")]
		[DesignatedInitializer]
		public BLUSBeaconEncryptionSettings (NSCoder coder) : base (NSObjectFlag.Empty)
		{
			// Set first because every instance member below branches on it. It is false for
			// managed subclasses declared in other assemblies, which then reach the superclass
			// implementation.
			IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
			
			if (IsDirectBinding) {
				// Creates the native object from an archive written by EncodeTo. coder is
				// dereferenced without a null check.
				InitializeHandle (Messaging.IntPtr_objc_msgSend_IntPtr (this.Handle, Selector.GetHandle ("initWithCoder:"), coder.Handle), "initWithCoder:");
			} else {
				InitializeHandle (Messaging.IntPtr_objc_msgSendSuper_IntPtr (this.SuperHandle, Selector.GetHandle ("initWithCoder:"), coder.Handle), "initWithCoder:");
			}
		}
		
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected BLUSBeaconEncryptionSettings (NSObjectFlag t) : base (t)
		{
			// Sets only the flag, so creating the native object is left to the subclass
			// constructor that chains here.
			IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
		}
		
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected internal BLUSBeaconEncryptionSettings (NativeHandle handle) : base (handle)
		{
			// Adopts an existing native object without sending any init message.
			IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
		}
		
		// -(NSData * _Nullable)publicKey __attribute__((visibility("default"))) __attribute__((objc_method_family(none)));
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual NSData PublicKey {
			// Copy semantics mean the native side keeps its own copy of the key data. A nil reply
			// reads back as null.
			[Export ("publicKey", ArgumentSemantic.Copy)]
			get {
				NSData ret;
				if (IsDirectBinding) {
					ret = Runtime.GetNSObject<NSData> (Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("publicKey")));
				} else {
					ret = Runtime.GetNSObject<NSData> (Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("publicKey")));
				}
				return ret;
			}
			[Export ("setPublicKey:", ArgumentSemantic.Copy)]
			set {
				// GetNonNullHandle throws ArgumentNullException for a null value, so this setter
				// always sends a real NSData object.
				var value__handle__ = value.GetNonNullHandle ("value");
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("setPublicKey:"), value__handle__);
				} else {
					Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("setPublicKey:"), value__handle__);
				}
			}
		}
		
		// -(NSData * _Nullable)rotationKey __attribute__((visibility("default"))) __attribute__((objc_method_family(none)));
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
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
				// Same null rule as PublicKey's setter; only the selector differs.
				var value__handle__ = value.GetNonNullHandle ("value");
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("setRotationKey:"), value__handle__);
				} else {
					Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("setRotationKey:"), value__handle__);
				}
			}
		}
		
		// -(NSData * _Nullable)checksumKey __attribute__((visibility("default"))) __attribute__((objc_method_family(none)));
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual NSData ChecksumKey {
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
				// Same null rule as the other key setters: a null value is rejected before the
				// send.
				var value__handle__ = value.GetNonNullHandle ("value");
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("setChecksumKey:"), value__handle__);
				} else {
					Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("setChecksumKey:"), value__handle__);
				}
			}
		}
		
		// -(BOOL)isEnabled __attribute__((visibility("default"))) __attribute__((objc_method_family(none)));
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual bool Enabled {
			[Export ("isEnabled")]
			get {
				if (IsDirectBinding) {
					// The getter uses the selector isEnabled, while the setter below uses
					// setEnabled:, so the two halves of the property map to differently named
					// selectors.
					return Messaging.bool_objc_msgSend (this.Handle, Selector.GetHandle ("isEnabled"));
				} else {
					return Messaging.bool_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("isEnabled"));
				}
			}
			[Export ("setEnabled:")]
			set {
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_bool (this.Handle, Selector.GetHandle ("setEnabled:"), value);
				} else {
					Messaging.void_objc_msgSendSuper_bool (this.SuperHandle, Selector.GetHandle ("setEnabled:"), value);
				}
			}
		}
		
		// +(NSDictionary * _Nonnull)randomKeysForSBeaconEncryption __attribute__((objc_method_family(none)));
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public static NSDictionary RandomKeysForSBeaconEncryption {
			[Export ("randomKeysForSBeaconEncryption")]
			get {
				// A class-level call: it goes straight to class_ptr with no super path. Each read
				// sends a new message rather than returning a cached dictionary.
				return Runtime.GetNSObject<NSDictionary> (Messaging.NativeHandle_objc_msgSend (class_ptr, Selector.GetHandle ("randomKeysForSBeaconEncryption")));
			}
		}
		
		// +(NSDictionary * _Nonnull)defaultKeysForSBeaconEncryption __attribute__((objc_method_family(none)));
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public static NSDictionary DefaultKeysForSBeaconEncryption {
			[Export ("defaultKeysForSBeaconEncryption")]
			get {
				// Also sent to the class object. The dictionary is converted to a managed wrapper
				// but not validated or cached here.
				return Runtime.GetNSObject<NSDictionary> (Messaging.NativeHandle_objc_msgSend (class_ptr, Selector.GetHandle ("defaultKeysForSBeaconEncryption")));
			}
		}
		
		// -(instancetype _Nonnull)init __attribute__((objc_designated_initializer));
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[Export ("init")]
		public BLUSBeaconEncryptionSettings () : base (NSObjectFlag.Empty)
		{
			IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
			
			if (IsDirectBinding) {
				// Starts a native object with the default state that plain init produces.
				InitializeHandle (Messaging.IntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("init")), "init");
			} else {
				InitializeHandle (Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("init")), "init");
			}
		}
		
		// +(instancetype _Nonnull)encryptionSettingsWithPublicKey:(NSData * _Nullable)publicKey rotationKey:(NSData * _Nullable)rotationKey checksumKey:(NSData * _Nullable)checksumKey __attribute__((warn_unused_result("")));
		[Export ("encryptionSettingsWithPublicKey:rotationKey:checksumKey:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public static BLUSBeaconEncryptionSettings EncryptionSettingsWithPublicKey (NSData publicKey, NSData rotationKey, NSData checksumKey)
		{
			// The three keys are checked in parameter order, so the first null one is named in the
			// exception, and all three must be non-null here.
			var publicKey__handle__ = publicKey.GetNonNullHandle ("publicKey");
			var rotationKey__handle__ = rotationKey.GetNonNullHandle ("rotationKey");
			var checksumKey__handle__ = checksumKey.GetNonNullHandle ("checksumKey");
			// The factory returns an already initialized native object. GetNSObject wraps it,
			// reusing an existing wrapper when the handle is already known.
			return Runtime.GetNSObject<BLUSBeaconEncryptionSettings> (Messaging.NativeHandle_objc_msgSend_NativeHandle_NativeHandle_NativeHandle (class_ptr, Selector.GetHandle ("encryptionSettingsWithPublicKey:rotationKey:checksumKey:"), publicKey__handle__, rotationKey__handle__, checksumKey__handle__));
		}
		
		// +(instancetype _Nonnull)defaultSettings __attribute__((warn_unused_result("")));
		[Export ("defaultSettings")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public static BLUSBeaconEncryptionSettings DefaultSettings ()
		{
			// A class-level factory like DisabledSettings below, sharing the same send pattern and
			// differing only in the selector.
			return Runtime.GetNSObject<BLUSBeaconEncryptionSettings> (Messaging.NativeHandle_objc_msgSend (class_ptr, Selector.GetHandle ("defaultSettings")));
		}
		
		// +(instancetype _Nonnull)disabledSettings __attribute__((warn_unused_result("")));
		[Export ("disabledSettings")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public static BLUSBeaconEncryptionSettings DisabledSettings ()
		{
			return Runtime.GetNSObject<BLUSBeaconEncryptionSettings> (Messaging.NativeHandle_objc_msgSend (class_ptr, Selector.GetHandle ("disabledSettings")));
		}
		
		[Preserve (Conditional = true)]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[Export ("encodeWithCoder:")]
		public virtual void EncodeTo (NSCoder encoder)
		{
			// Writes the native state into encoder so the coder constructor can rebuild it. A null
			// encoder throws before the send.
			var encoder__handle__ = encoder.GetNonNullHandle ("encoder");
			if (IsDirectBinding) {
				Messaging.void_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("encodeWithCoder:"), encoder__handle__);
			} else {
				Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("encodeWithCoder:"), encoder__handle__);
			}
		}
		
		[Preserve (Conditional = true)]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[Export ("copyWithZone:")]
		public virtual NSObject Copy (NSZone zone)
		{
			// The returned handle is discarded; this call exists only to throw if zone is null,
			// and zone.Handle is then read directly.
			zone.GetNonNullHandle ("zone");
			if (IsDirectBinding) {
				// The copy comes back as a plain NSObject, so callers cast it to
				// BLUSBeaconEncryptionSettings themselves.
				return Runtime.GetNSObject (Messaging.NativeHandle_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("copyWithZone:"), zone.Handle));
			} else {
				return Runtime.GetNSObject (Messaging.NativeHandle_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("copyWithZone:"), zone.Handle));
			}
		}

		/// <summary>
		/// Looked up by name once, during type initialization. The static members above use it as
		/// the message receiver, and ClassHandle exposes it to the base class.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static readonly NativeHandle class_ptr = Class.GetHandle ("BLUSBeaconEncryptionSettings");
		public override NativeHandle ClassHandle { get { return class_ptr; } }
	}
}
