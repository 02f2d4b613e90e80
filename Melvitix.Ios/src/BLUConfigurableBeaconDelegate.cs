/*
 * Defines the managed side of the beacon delegate protocol. An abstract model class is subclassed
 * by apps to receive connect, disconnect, state and configuration callbacks. Extension methods
 * send those selectors to any IBLUConfigurableBeaconDelegate's native handle, and an internal
 * wrapper presents a native protocol object as that interface. The three ConfigurableBeacon
 * overloads are distinguished only by their last parameter type, and each maps to its own
 * selector.
 */
#nullable enable
#pragma warning disable APL0003
#pragma warning disable BI1234
using System;
using System.ComponentModel;
using System.Runtime.Versioning;
using Foundation;
using ObjCRuntime;
namespace Melvitix.Ios {
	/// <summary>
	/// Registers a new Objective-C class, marked as a model for the protocol, whose exported
	/// methods are the overrides an app supplies.
	/// </summary>
	[Register ("ApiDefinition__Melvitix_Ios_BLUConfigurableBeaconDelegate", false)]
	[Model]
	[Protocol]
	public abstract unsafe class BLUConfigurableBeaconDelegate : NSObject, IBLUConfigurableBeaconDelegate {
		[BindingImpl (BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[Export ("init")]
		protected BLUConfigurableBeaconDelegate () : base (NSObjectFlag.Empty)
		{
			// Always false, because instances are app subclasses. The base init is therefore
			// reached through SuperHandle.
			IsDirectBinding = false;
			InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("init")), "init");
		}

		[BindingImpl (BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected BLUConfigurableBeaconDelegate (NSObjectFlag t) : base (t)
		{
			IsDirectBinding = false;
		}

		[BindingImpl (BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected internal BLUConfigurableBeaconDelegate (NativeHandle handle) : base (handle)
		{
			IsDirectBinding = false;
		}

		[Export ("configurableBeacon:didChangeState:")]
		[BindingImpl (BindingImplOptions.Optimizable)]
		public virtual void ConfigurableBeacon (BLUConfigurableBeacon configurableBeacon, BLUConfigurableBeaconConnectionState state)
		{
			// Reaching the base implementation throws, so an override must not call base.
			throw new You_Should_Not_Call_base_In_This_Method ();
		}

		[Export ("configurableBeacon:didDisconnectWithError:")]
		[BindingImpl (BindingImplOptions.Optimizable)]
		public virtual void ConfigurableBeacon (BLUConfigurableBeacon configurableBeacon, NSError? error)
		{
			throw new You_Should_Not_Call_base_In_This_Method ();
		}

		[Export ("configurableBeacon:didChangeConfiguration:")]
		[BindingImpl (BindingImplOptions.Optimizable)]
		public virtual void ConfigurableBeacon (BLUConfigurableBeacon configurableBeacon, BLUBeaconConfiguration configuration)
		{
			throw new You_Should_Not_Call_base_In_This_Method ();
		}

		[Export ("configurableBeaconDidConnect:")]
		[BindingImpl (BindingImplOptions.Optimizable)]
		public virtual void ConfigurableBeaconDidConnect (BLUConfigurableBeacon configurableBeacon)
		{
			throw new You_Should_Not_Call_base_In_This_Method ();
		}

	}

	/// <summary>
	/// Each extension sends the selector straight to the target's native handle, which works for
	/// managed subclasses and wrapped native objects alike.
	/// </summary>
	public static class BLUConfigurableBeaconDelegate_Extensions {
		[BindingImpl (BindingImplOptions.Optimizable)]
		public static void ConfigurableBeacon (this IBLUConfigurableBeaconDelegate This, BLUConfigurableBeacon configurableBeacon, BLUConfigurableBeaconConnectionState state)
		{
			// GetNonNullHandle throws an ArgumentNullException naming the parameter when the
			// beacon is null, before any message is sent.
			global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle_UIntPtr (This.Handle, global::ObjCRuntime.Selector.GetHandle ("configurableBeacon:didChangeState:"), configurableBeacon.GetNonNullHandle (nameof (configurableBeacon)), (nuint) (ulong) state);
		}

		[BindingImpl (BindingImplOptions.Optimizable)]
		public static void ConfigurableBeacon (this IBLUConfigurableBeaconDelegate This, BLUConfigurableBeacon configurableBeacon, NSError? error)
		{
			// A null error is sent as a zero handle, meaning a disconnect with no error.
			global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle_NativeHandle (This.Handle, global::ObjCRuntime.Selector.GetHandle ("configurableBeacon:didDisconnectWithError:"), configurableBeacon.GetNonNullHandle (nameof (configurableBeacon)), error.GetHandle ());
		}

		[BindingImpl (BindingImplOptions.Optimizable)]
		public static void ConfigurableBeacon (this IBLUConfigurableBeaconDelegate This, BLUConfigurableBeacon configurableBeacon, BLUBeaconConfiguration configuration)
		{
			global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle_NativeHandle (This.Handle, global::ObjCRuntime.Selector.GetHandle ("configurableBeacon:didChangeConfiguration:"), configurableBeacon.GetNonNullHandle (nameof (configurableBeacon)), configuration.GetNonNullHandle (nameof (configuration)));
		}

	}

	internal sealed class BLUConfigurableBeaconDelegateWrapper : BaseWrapper, IBLUConfigurableBeaconDelegate {
		/// <summary>
		/// The owns flag passed to BaseWrapper determines whether this wrapper takes ownership of
		/// the native reference.
		/// </summary>
		[Preserve (Conditional = true)]
		public BLUConfigurableBeaconDelegateWrapper (NativeHandle handle, bool owns) : base (handle, owns)
		{
		}

		[Export ("configurableBeaconDidConnect:")]
		[BindingImpl (BindingImplOptions.Optimizable)]
		public void ConfigurableBeaconDidConnect (BLUConfigurableBeacon configurableBeacon)
		{
			// Sends configurableBeaconDidConnect: directly to the wrapped native object, with no
			// managed override involved.
			global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("configurableBeaconDidConnect:"), configurableBeacon.GetNonNullHandle (nameof (configurableBeacon)));
		}
	}
}
