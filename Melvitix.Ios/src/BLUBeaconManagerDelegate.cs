/*
 * Maps the beacon manager's Objective-C delegate protocol onto .NET so that managed code can
 * receive the manager's callbacks. BLUBeaconManagerDelegate is a model class in which each virtual
 * method carries the selector that the native side sends. A subclass overrides only the callbacks
 * it needs, and the runtime routes each native message to the matching override.
 * BLUBeaconManagerDelegateWrapper gives a managed face to a native object that already conforms to
 * the protocol. Every constructor here sets IsDirectBinding to false, so messages go through the
 * superclass path rather than straight to the object.
 */
using Foundation;
using ObjCRuntime;
using System.ComponentModel;
using System.Diagnostics;
using CoreBluetooth;
using CoreLocation;
using Messaging = ApiDefinition.Messaging;

namespace Melvitix.Ios {
	/// <summary>
	/// Wraps a native object that already implements the protocol. It adds no members of its own
	/// and passes the handle and the owns flag straight to BaseWrapper.
	/// </summary>
	internal sealed class BLUBeaconManagerDelegateWrapper : BaseWrapper, IBLUBeaconManagerDelegate {
		/// <summary>
		/// Conditional preservation keeps this constructor whenever the type itself survives
		/// linking. Nothing in the shown code calls it directly.
		/// </summary>
		[Preserve (Conditional = true)]
		public BLUBeaconManagerDelegateWrapper (NativeHandle handle, bool owns)
			: base (handle, owns)
		{
		}
	}

	/// <summary>
	/// Registered under its own native class name as a class defined from managed code. Model makes
	/// the runtime expose only the methods a subclass overrides, so the native manager sees a
	/// callback that was not overridden as unimplemented.
	/// </summary>
	[Protocol]
	[Register ("ApiDefinition__Melvitix_Ios_BLUBeaconManagerDelegate", false)]
	[Model]
	public class BLUBeaconManagerDelegate : NSObject, IBLUBeaconManagerDelegate {
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[Export ("init")]
		public BLUBeaconManagerDelegate () : base (NSObjectFlag.Empty)
		{
			IsDirectBinding = false;
			// The init message goes to the superclass implementation through SuperHandle, and the
			// handle it returns becomes this object's native handle.
			InitializeHandle ((NativeHandle) Messaging.IntPtr_objc_msgSendSuper (SuperHandle, Selector.GetHandle ("init")), "init");
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected BLUBeaconManagerDelegate (NSObjectFlag t) : base (t)
		{
			// Creates no native object. It only records the non-direct send mode, leaving handle
			// setup to the caller.
			IsDirectBinding = false;
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected internal BLUBeaconManagerDelegate (NativeHandle handle) : base (handle)
		{
			// Adopts an existing native handle instead of sending init.
			IsDirectBinding = false;
		}

		[Export ("beaconManager:beacon:didChangeDistance:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual void Beacon (BLUBeaconManager manager, BLUBeacon beacon, BLUDistance distance)
		{
			// Every callback in this class throws in its base form, so an override must do its own
			// work and must not call base.
			throw new You_Should_Not_Call_base_In_This_Method ();
		}

		[Export ("beaconManager:centralManagerDidChangeState:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual void CentralManagerDidChangeState (BLUBeaconManager manager, CBManagerState state)
		{
			throw new You_Should_Not_Call_base_In_This_Method ();
		}

		[Export ("beaconManager:didChangeAuthorizationStatus:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual void DidChangeAuthorizationStatus (BLUBeaconManager manager, CLAuthorizationStatus status)
		{
			throw new You_Should_Not_Call_base_In_This_Method ();
		}

		[Export ("beaconManager:didDetermineState:forRegion:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual void DidDetermineState (BLUBeaconManager manager, CLRegionState state, CLRegion region)
		{
			throw new You_Should_Not_Call_base_In_This_Method ();
		}

		[Export ("beaconManager:didEnterRegion:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual void DidEnterRegion (BLUBeaconManager manager, CLBeaconRegion region)
		{
			throw new You_Should_Not_Call_base_In_This_Method ();
		}

		[Export ("beaconManager:didExitRegion:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual void DidExitRegion (BLUBeaconManager manager, CLBeaconRegion region)
		{
			throw new You_Should_Not_Call_base_In_This_Method ();
		}

		[Export ("beaconManager:didFailWithError:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual void DidFailWithError (BLUBeaconManager manager, NSError error)
		{
			throw new You_Should_Not_Call_base_In_This_Method ();
		}

		[Export ("beaconManager:didFindBeacon:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual void DidFindBeacon (BLUBeaconManager manager, BLUBeacon beacon)
		{
			throw new You_Should_Not_Call_base_In_This_Method ();
		}

		[Export ("beaconManager:didLoseBeacon:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual void DidLoseBeacon (BLUBeaconManager manager, BLUBeacon beacon)
		{
			throw new You_Should_Not_Call_base_In_This_Method ();
		}

		[Export ("beaconManager:didRangeBeacons:inRegion:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual void DidRangeBeacons (BLUBeaconManager manager, BLUBeacon[] beacons, CLBeaconRegion region)
		{
			// beacons is the managed array form of the native array argument, and region is the
			// beacon region that was ranged.
			throw new You_Should_Not_Call_base_In_This_Method ();
		}

		[Export ("beaconManager:didStartMonitoringForRegion:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual void DidStartMonitoringForRegion (BLUBeaconManager manager, CLBeaconRegion region)
		{
			throw new You_Should_Not_Call_base_In_This_Method ();
		}
	}
}
