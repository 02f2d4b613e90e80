using System;
using System.ComponentModel;

using Foundation;
using ObjCRuntime;

#nullable enable

namespace Melvitix.Ios {
	[Register ("BLUBeaconEncryptionSettings", true)]
	public unsafe class BLUBeaconEncryptionSettings : NSObject, INSCoding, INativeObject, IDisposable, INSCopying, INSSecureCoding {
		public override NativeHandle ClassHandle { get { return class_ptr; } }

		[BindingImpl (BindingImplOptions.Optimizable)]
		static readonly NativeHandle class_ptr = Class.GetHandle ("BLUBeaconEncryptionSettings");

		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[BindingImpl (BindingImplOptions.Optimizable)]
		[Export ("init")]
		public BLUBeaconEncryptionSettings () : base (NSObjectFlag.Empty)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
			if (IsDirectBinding) {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("init")), "init");
			} else {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("init")), "init");
			}
		}

		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[BindingImpl (BindingImplOptions.Optimizable)]
		[DesignatedInitializer]
		[Export ("initWithCoder:")]
		public BLUBeaconEncryptionSettings (NSCoder coder) : base (NSObjectFlag.Empty)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
			if (IsDirectBinding) {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend_IntPtr (this.Handle, Selector.GetHandle ("initWithCoder:"), coder.Handle), "initWithCoder:");
			} else {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper_IntPtr (this.SuperHandle, Selector.GetHandle ("initWithCoder:"), coder.Handle), "initWithCoder:");
			}
		}

		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[BindingImpl (BindingImplOptions.Optimizable)]
		protected BLUBeaconEncryptionSettings (NSObjectFlag t) : base (t)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}

		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[BindingImpl (BindingImplOptions.Optimizable)]
		protected internal BLUBeaconEncryptionSettings (NativeHandle handle) : base (handle)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}

		[BindingImpl (BindingImplOptions.Optimizable)]
		[Export ("copyWithZone:")]
		[Preserve (Conditional = true)]
		public virtual NSObject Copy (NSZone zone)
		{
			if (zone is null)
				throw new ArgumentNullException (nameof (zone));
			return IsDirectBinding ? Runtime.GetNSObject (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("copyWithZone:"), zone.Handle)) : Runtime.GetNSObject (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("copyWithZone:"), zone.Handle));
		}

		[Export ("defaultEncryptionSettings")]
		[BindingImpl (BindingImplOptions.Optimizable)]
		public static BLUBeaconEncryptionSettings? DefaultEncryptionSettings ()
		{
			return Runtime.GetNSObject<BLUBeaconEncryptionSettings> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (class_ptr, Selector.GetHandle ("defaultEncryptionSettings")));
		}

		[BindingImpl (BindingImplOptions.Optimizable)]
		[Export ("encodeWithCoder:")]
		[Preserve (Conditional = true)]
		public virtual void EncodeTo (NSCoder encoder)
		{
			if (encoder is null)
				throw new ArgumentNullException (nameof (encoder));
			if (IsDirectBinding) {
				global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("encodeWithCoder:"), encoder.Handle);
			} else {
				global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("encodeWithCoder:"), encoder.Handle);
			}
		}

		[Export ("encryptionSettingsWithEncryptionSyncMode:rotationInterval:")]
		[BindingImpl (BindingImplOptions.Optimizable)]
		public static BLUBeaconEncryptionSettings EncryptionSettingsWithEncryptionSyncMode (BLUBeaconEncryptionSyncMode encryptionSyncMode, double rotationInterval)
		{
			return Runtime.GetNSObject<BLUBeaconEncryptionSettings> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend_IntPtr_Double (class_ptr, Selector.GetHandle ("encryptionSettingsWithEncryptionSyncMode:rotationInterval:"), (nint) encryptionSyncMode, rotationInterval))!;
		}

		[BindingImpl (BindingImplOptions.Optimizable)]
		public virtual BLUBeaconEncryptionSyncMode EncryptionSyncMode {
			[Export ("encryptionSyncMode", ArgumentSemantic.Assign)]
			get {
				BLUBeaconEncryptionSyncMode ret;
				ret = IsDirectBinding ? (BLUBeaconEncryptionSyncMode) (long) global::ApiDefinition.Messaging.IntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("encryptionSyncMode")) : (BLUBeaconEncryptionSyncMode) (long) global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("encryptionSyncMode"));
				return ret;
			}
			[Export ("setEncryptionSyncMode:", ArgumentSemantic.Assign)]
			set {
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_IntPtr (this.Handle, Selector.GetHandle ("setEncryptionSyncMode:"), (nint) (long) value);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_IntPtr (this.SuperHandle, Selector.GetHandle ("setEncryptionSyncMode:"), (nint) (long) value);
				}
			}
		}

		[BindingImpl (BindingImplOptions.Optimizable)]
		public virtual BLUIBeaconEncryptionSettings? IBeaconEncryptionSettings {
			[Export ("iBeaconEncryptionSettings", ArgumentSemantic.Retain)]
			get {
				BLUIBeaconEncryptionSettings? ret;
				ret = IsDirectBinding ? Runtime.GetNSObject<BLUIBeaconEncryptionSettings> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("iBeaconEncryptionSettings"))) : Runtime.GetNSObject<BLUIBeaconEncryptionSettings> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("iBeaconEncryptionSettings")));
				return ret;
			}
			[Export ("setIBeaconEncryptionSettings:", ArgumentSemantic.Retain)]
			set {
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("setIBeaconEncryptionSettings:"), value.GetNonNullHandle (nameof (value)));
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("setIBeaconEncryptionSettings:"), value.GetNonNullHandle (nameof (value)));
				}
			}
		}

		[BindingImpl (BindingImplOptions.Optimizable)]
		public virtual double RotationInterval {
			[Export ("rotationInterval")]
			get {
				return IsDirectBinding ? global::ApiDefinition.Messaging.Double_objc_msgSend (this.Handle, Selector.GetHandle ("rotationInterval")) : global::ApiDefinition.Messaging.Double_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("rotationInterval"));
			}
			[Export ("setRotationInterval:")]
			set {
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_Double (this.Handle, Selector.GetHandle ("setRotationInterval:"), value);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_Double (this.SuperHandle, Selector.GetHandle ("setRotationInterval:"), value);
				}
			}
		}

		[BindingImpl (BindingImplOptions.Optimizable)]
		public virtual BLUSBeaconEncryptionSettings? SBeaconEncryptionSettings {
			[Export ("sBeaconEncryptionSettings", ArgumentSemantic.Retain)]
			get {
				BLUSBeaconEncryptionSettings? ret;
				ret = IsDirectBinding ? Runtime.GetNSObject<BLUSBeaconEncryptionSettings> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("sBeaconEncryptionSettings"))) : Runtime.GetNSObject<BLUSBeaconEncryptionSettings> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("sBeaconEncryptionSettings")));
				return ret;
			}
			[Export ("setSBeaconEncryptionSettings:", ArgumentSemantic.Retain)]
			set {
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("setSBeaconEncryptionSettings:"), value.GetNonNullHandle (nameof (value)));
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("setSBeaconEncryptionSettings:"), value.GetNonNullHandle (nameof (value)));
				}
			}
		}
	}
}
