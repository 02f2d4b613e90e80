/*
 * Exposes the native BLUSBeacon class to .NET: every member forwards to the native object as an
 * Objective-C message and converts the reply into managed types. Each constructor sets
 * IsDirectBinding before anything else, and every other member reads that flag to choose between
 * sending to Handle with objc_msgSend and sending to SuperHandle with objc_msgSendSuper. The
 * device operations hand their results back through callbacks rather than return values. They wrap
 * a managed delegate in a block literal that exists only for the duration of the send. ClassHandle
 * reports the native class that was resolved once by name in the static field class_ptr.
 */
using System;
using System.ComponentModel;
using System.Runtime.Versioning;
using ApiDefinition;
using Foundation;
using ObjCRuntime;
using UIKit;

namespace Melvitix.Ios {
	[Register ("BLUSBeacon", true)]
	public unsafe class BLUSBeacon : BLUConfigurableBeacon {
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[Export ("initWithCoder:")]
		[DesignatedInitializer]
		public BLUSBeacon (NSCoder coder) : base (NSObjectFlag.Empty)
		{
			// True only when the object's runtime type is declared in the same assembly as
			// Messaging, meaning it is this class itself. A managed subclass from another assembly
			// gets false, so its calls use the superclass implementation instead of re-entering
			// its own exported overrides.
			IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
			
			if (IsDirectBinding) {
				// The base constructor received NSObjectFlag.Empty, so no native object exists
				// yet. initWithCoder: builds it from the archive, and InitializeHandle stores the
				// returned handle. coder must not be null, because its Handle is read with no
				// check.
				InitializeHandle (Messaging.IntPtr_objc_msgSend_IntPtr (this.Handle, Selector.GetHandle ("initWithCoder:"), coder.Handle), "initWithCoder:");
			} else {
				InitializeHandle (Messaging.IntPtr_objc_msgSendSuper_IntPtr (this.SuperHandle, Selector.GetHandle ("initWithCoder:"), coder.Handle), "initWithCoder:");
			}
		}
		
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[Export ("init")]
		public BLUSBeacon () : base (NSObjectFlag.Empty)
		{
			IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
			
			if (IsDirectBinding) {
				// Same pattern as the coder constructor, but the native object starts from plain
				// init with no archived state.
				InitializeHandle (Messaging.IntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("init")), "init");
			} else {
				InitializeHandle (Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("init")), "init");
			}
		}
		
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected BLUSBeacon (NSObjectFlag t) : base (t)
		{
			// Only the flag is set here and no init message is sent, so the caller is responsible
			// for creating and attaching the native object.
			IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
		}
		
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected internal BLUSBeacon (NativeHandle handle) : base (handle)
		{
			// Wraps an existing native object: the handle is adopted as given and no init message
			// is sent.
			IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
		}
		
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual NSNumber Identifier {
			[Export ("identifier")]
			get {
				NSNumber ret;
				if (IsDirectBinding) {
					// A nil reply from the native object comes back as null rather than as an
					// empty NSNumber.
					ret = Runtime.GetNSObject<NSNumber> (Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("identifier")));
				} else {
					ret = Runtime.GetNSObject<NSNumber> (Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("identifier")));
				}
				return ret;
			}
		}

		// -(void)startReadingAccelerometerDataWithBlock:(void (^ _Nonnull)(BLUAccelerometerData * _Nullable, NSError * _Nullable))readBlock;
		[Export ("startReadingAccelerometerDataWithBlock:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual void StartReadingAccelerometerDataWithBlock ([BlockProxy (typeof (Trampolines.NIDActionArity2V3))] Action<BLUAccelerometerData,NSError> readBlock)
		{
			// readBlock is required: a null delegate throws here, before any block or native call
			// is made.
			if (readBlock == null)
				throw new ArgumentNullException ("readBlock");
			// The literal is a stack value, and its address is what gets passed below as the block
			// argument.
			BlockLiteral block_readBlock = Trampolines.SDActionArity2V3.CreateBlock (readBlock);
			try {
				BlockLiteral* block_ptr_readBlock = &block_readBlock;
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_NativeHandle (this.Handle, Selector.GetHandle ("startReadingAccelerometerDataWithBlock:"), (NativeHandle) (IntPtr) block_ptr_readBlock);
				} else {
					Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, Selector.GetHandle ("startReadingAccelerometerDataWithBlock:"), (NativeHandle) (IntPtr) block_ptr_readBlock);
				}
			} finally {
				// Runs even if the send throws, so the literal's reference to the delegate is
				// always released. The address passed natively is only valid while the send is in
				// progress.
				block_readBlock.Dispose ();
			}
		}

		// -(void)enableBeaconSleepMode:(BOOL)enable completion:(void (^ _Nullable)(NSError * _Nullable))completion;
		[Export ("enableBeaconSleepMode:completion:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual void EnableBeaconSleepMode (bool enable, [BlockProxy (typeof (Trampolines.NIDActionArity1V0))] Action<NSError> completion)
		{
			// completion is optional here. CreateNullableBlock tolerates null, and the pointer
			// stays null in that case, so the native method receives a nil block and no callback
			// is made.
			BlockLiteral block_completion = Trampolines.SDActionArity1V0.CreateNullableBlock (completion);
			try {
				BlockLiteral* block_ptr_completion = null;
				if (completion != null)
					block_ptr_completion = &block_completion;
				if (IsDirectBinding) {
					// enable is passed directly as the BOOL argument. The only reply is the
					// optional completion with an NSError.
					Messaging.void_objc_msgSend_bool_NativeHandle (this.Handle, Selector.GetHandle ("enableBeaconSleepMode:completion:"), enable, (NativeHandle) (IntPtr) block_ptr_completion);
				} else {
					Messaging.void_objc_msgSendSuper_bool_NativeHandle (this.SuperHandle, Selector.GetHandle ("enableBeaconSleepMode:completion:"), enable, (NativeHandle) (IntPtr) block_ptr_completion);
				}
			} finally {
				block_completion.Dispose ();
			}
		}
		
		// -(void)setAccelerometerSettings:(BLUAccelerometerSettings * _Nonnull)settings completion:(void (^ _Nonnull)(BOOL, NSError * _Nullable))completion;
		[Export ("setAccelerometerSettings:completion:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual void SetAccelerometerSettings (BLUAccelerometerSettings settings, [BlockProxy (typeof (Trampolines.NIDActionArity2V0))] Action<bool,NSError> completion)
		{
			// settings is checked before completion. If both are null, the ArgumentNullException
			// therefore names settings.
			var settings__handle__ = settings.GetNonNullHandle ("settings");
			if (completion == null)
				throw new ArgumentNullException ("completion");
			BlockLiteral block_completion = Trampolines.SDActionArity2V0.CreateBlock (completion);
			try {
				BlockLiteral* block_ptr_completion = &block_completion;
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_NativeHandle_NativeHandle (this.Handle, Selector.GetHandle ("setAccelerometerSettings:completion:"), settings__handle__, (NativeHandle) (IntPtr) block_ptr_completion);
				} else {
					Messaging.void_objc_msgSendSuper_NativeHandle_NativeHandle (this.SuperHandle, Selector.GetHandle ("setAccelerometerSettings:completion:"), settings__handle__, (NativeHandle) (IntPtr) block_ptr_completion);
				}
			} finally {
				block_completion.Dispose ();
			}
		}
		
		// -(void)setBeaconSleepTimeout:(NSTimeInterval)timeInterval completion:(void (^ _Nullable)(NSError * _Nullable))completion;
		[Export ("setBeaconSleepTimeout:completion:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual void SetBeaconSleepTimeout (double timeInterval, [BlockProxy (typeof (Trampolines.NIDActionArity1V0))] Action<NSError> completion)
		{
			// Same nullable-completion handling as EnableBeaconSleepMode. timeInterval is passed
			// unchanged as an NSTimeInterval, which is a double count of seconds.
			BlockLiteral block_completion = Trampolines.SDActionArity1V0.CreateNullableBlock (completion);
			try {
				BlockLiteral* block_ptr_completion = null;
				if (completion != null)
					block_ptr_completion = &block_completion;
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_Double_NativeHandle (this.Handle, Selector.GetHandle ("setBeaconSleepTimeout:completion:"), timeInterval, (NativeHandle) (IntPtr) block_ptr_completion);
				} else {
					Messaging.void_objc_msgSendSuper_Double_NativeHandle (this.SuperHandle, Selector.GetHandle ("setBeaconSleepTimeout:completion:"), timeInterval, (NativeHandle) (IntPtr) block_ptr_completion);
				}
			} finally {
				block_completion.Dispose ();
			}
		}
		
		// -(void)setDeviceTime:(NSTimeInterval)timeInterval completion:(void (^ _Nonnull)(BOOL, NSError * _Nullable))completion;
		[Export ("setDeviceTime:completion:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual void SetDeviceTime (double timeInterval, [BlockProxy (typeof (Trampolines.NIDActionArity2V0))] Action<bool,NSError> completion)
		{
			// Unlike SetBeaconSleepTimeout, the completion here is mandatory, and the send passes
			// a Double argument. The block-handling steps otherwise match
			// SetAccelerometerSettings.
			if (completion == null)
				throw new ArgumentNullException ("completion");
			BlockLiteral block_completion = Trampolines.SDActionArity2V0.CreateBlock (completion);
			try {
				BlockLiteral* block_ptr_completion = &block_completion;
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_Double_NativeHandle (this.Handle, Selector.GetHandle ("setDeviceTime:completion:"), timeInterval, (NativeHandle) (IntPtr) block_ptr_completion);
				} else {
					Messaging.void_objc_msgSendSuper_Double_NativeHandle (this.SuperHandle, Selector.GetHandle ("setDeviceTime:completion:"), timeInterval, (NativeHandle) (IntPtr) block_ptr_completion);
				}
			} finally {
				block_completion.Dispose ();
			}
		}
		
		// -(void)setLightSensorSensivity:(BLULightSensorSensivity)sensivity completion:(void (^ _Nonnull)(BOOL, NSError * _Nullable))completion;
		[Export ("setLightSensorSensivity:completion:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual void SetLightSensorSensivity (BLULightSensorSensivity sensivity, [BlockProxy (typeof (Trampolines.NIDActionArity2V0))] Action<bool,NSError> completion)
		{
			if (completion == null)
				throw new ArgumentNullException ("completion");
			BlockLiteral block_completion = Trampolines.SDActionArity2V0.CreateBlock (completion);
			try {
				BlockLiteral* block_ptr_completion = &block_completion;
				if (IsDirectBinding) {
					// The enum is narrowed to a byte to match this send's argument width. For
					// example, a member with value 2 is sent as the byte 2; any value above 255
					// would lose its high bits.
					Messaging.void_objc_msgSend_byte_NativeHandle (this.Handle, Selector.GetHandle ("setLightSensorSensivity:completion:"), (byte) sensivity, (NativeHandle) (IntPtr) block_ptr_completion);
				} else {
					Messaging.void_objc_msgSendSuper_byte_NativeHandle (this.SuperHandle, Selector.GetHandle ("setLightSensorSensivity:completion:"), (byte) sensivity, (NativeHandle) (IntPtr) block_ptr_completion);
				}
			} finally {
				block_completion.Dispose ();
			}
		}
		
		// @property (readonly, nonatomic) NSTimeInterval beaconTime;
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual double BeaconTime {
			[Export ("beaconTime")]
			get {
				if (IsDirectBinding) {
					// The double reply is returned as is, with no object wrapping, so this getter
					// allocates nothing.
					return Messaging.Double_objc_msgSend (this.Handle, Selector.GetHandle ("beaconTime"));
				} else {
					return Messaging.Double_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("beaconTime"));
				}
			}
		}
		
		// @property (readonly, copy, nonatomic) BLUTemperature * _Nonnull temperature;
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual BLUTemperature Temperature {
			[Export ("temperature")]
			get {
				BLUTemperature ret;
				if (IsDirectBinding) {
					// GetNSObject returns the managed wrapper for the native temperature object,
					// reusing an existing wrapper for the same handle when there is one.
					ret = Runtime.GetNSObject<BLUTemperature> (Messaging.NativeHandle_objc_msgSend (this.Handle, Selector.GetHandle ("temperature")));
				} else {
					ret = Runtime.GetNSObject<BLUTemperature> (Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("temperature")));
				}
				return ret;
			}
		}
		
		/// <summary>
		/// Resolved once, when the type is initialized, by looking up the native class name.
		/// ClassHandle returns it so the base class binds instances to this native class.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static readonly NativeHandle class_ptr = Class.GetHandle ("BLUSBeacon");
		public override NativeHandle ClassHandle { get { return class_ptr; } }
	}
}
