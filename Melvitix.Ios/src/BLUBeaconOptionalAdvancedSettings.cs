/*
 * Exposes a native settings subclass that adds one read-write boolean, Available. class_ptr and
 * ClassHandle tie the managed type to the native class of the same name. Each constructor sets
 * IsDirectBinding, and each accessor checks it. For this exact type, messages go straight to the
 * object through Handle. For a managed subclass declared in another assembly, they go to the
 * superclass implementation through SuperHandle, so the subclass's own overrides are not entered
 * again.
 */
using Foundation;
using ObjCRuntime;
using System.ComponentModel;
using Messaging = ApiDefinition.Messaging;

namespace Melvitix.Ios {
	[Register ("BLUBeaconOptionalAdvancedSettings", true)]
	public class BLUBeaconOptionalAdvancedSettings : BLUBeaconAdvancedSettings {
		/// <summary>
		/// Looked up once when the type is initialized, then returned by every ClassHandle call.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static readonly NativeHandle class_ptr = Class.GetHandle ("BLUBeaconOptionalAdvancedSettings");

		public override NativeHandle ClassHandle {
			get { return class_ptr; }
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[Export ("init")]
		public BLUBeaconOptionalAdvancedSettings () : base (NSObjectFlag.Empty)
		{
			// Compares the runtime type's assembly with this one, so a subclass declared in
			// another assembly gets false and takes the SuperHandle branch.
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
		public BLUBeaconOptionalAdvancedSettings (NSCoder coder) : base (NSObjectFlag.Empty)
		{
			IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
			if (IsDirectBinding) {
				InitializeHandle ((NativeHandle) Messaging.IntPtr_objc_msgSend_IntPtr (Handle, Selector.GetHandle ("initWithCoder:"), coder.Handle), "initWithCoder:");
			} else {
				InitializeHandle ((NativeHandle) Messaging.IntPtr_objc_msgSendSuper_IntPtr (SuperHandle, Selector.GetHandle ("initWithCoder:"), coder.Handle), "initWithCoder:");
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected BLUBeaconOptionalAdvancedSettings (NSObjectFlag t) : base (t)
		{
			IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected internal BLUBeaconOptionalAdvancedSettings (NativeHandle handle) : base (handle)
		{
			IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual bool Available {
			[Export ("available")]
			get {
				// Reads the native available value, using the same direct or super choice as the
				// constructors.
				if (IsDirectBinding)
					return Messaging.bool_objc_msgSend (Handle, Selector.GetHandle ("available"));
				return Messaging.bool_objc_msgSendSuper (SuperHandle, Selector.GetHandle ("available"));
			}
			[Export ("setAvailable:")]
			set {
				// Writes through setAvailable:, so the value lives only in the native object and
				// no managed copy is kept.
				if (IsDirectBinding)
					Messaging.void_objc_msgSend_bool (Handle, Selector.GetHandle ("setAvailable:"), value);
				else
					Messaging.void_objc_msgSendSuper_bool (SuperHandle, Selector.GetHandle ("setAvailable:"), value);
			}
		}
	}
}
