/*
 * Wraps a native Objective-C beacon manager class so managed code can drive it: every property and
 * method sends the matching Objective-C selector to the native object and converts the reply into
 * managed types such as NSSet, arrays, enums or bool. Each instance member first checks
 * IsDirectBinding, which the constructors set. It then messages the instance handle directly, or,
 * for a managed subclass from another assembly, messages the superclass implementation. The
 * delegate is held weakly on the native side, so the wrapper also keeps its own managed reference
 * to it and clears that reference on Dispose. Construction goes through one of the init selectors,
 * which receive the delegate, and optionally a delegate queue and options, before the object can
 * scan, range or monitor.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using Melvitix.Ios;
using CoreBluetooth;
using CoreFoundation;
using CoreGraphics;
using CoreLocation;
using ObjCRuntime;
using Foundation;
using UIKit;

namespace Melvitix.Ios;

/// <summary>
/// The true argument marks this as a wrapper around an existing native class, so the runtime binds
/// to that class rather than generating a new one.
/// </summary>
[Register("BLUBeaconManager", true)]
public class BLUBeaconManager : NSObject
{
	[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
	private static readonly NativeHandle class_ptr = Class.GetHandle("BLUBeaconManager");

	[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
	private object __mt_WeakDelegate_var;

	public override NativeHandle ClassHandle => class_ptr;

	[Export("allBeacons")]
	[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
	public virtual NSSet<BLUBeacon> AllBeacons
	{
		get
		{
			NSSet<BLUBeacon> result;
			// True only when the runtime type is this binding class's own assembly; a subclass
			// defined elsewhere takes the else branch so the message reaches the base native
			// implementation instead of looping back into managed overrides.
			if (IsDirectBinding)
			{
				result = Runtime.GetNSObject<NSSet<BLUBeacon>>(ApiDefinition.Messaging.NativeHandle_objc_msgSend(base.Handle, Selector.GetHandle("allBeacons")));
			}
			else
			{
				result = Runtime.GetNSObject<NSSet<BLUBeacon>>(ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper(base.SuperHandle, Selector.GetHandle("allBeacons")));
			}
			return result;
		}
	}

	[Export("appliedFilters")]
	[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
	public virtual NSSet<BLUBeaconFilter> AppliedFilters
	{
		get
		{
			NSSet<BLUBeaconFilter> result;
			if (IsDirectBinding)
			{
				result = Runtime.GetNSObject<NSSet<BLUBeaconFilter>>(ApiDefinition.Messaging.NativeHandle_objc_msgSend(base.Handle, Selector.GetHandle("appliedFilters")));
			}
			else
			{
				result = Runtime.GetNSObject<NSSet<BLUBeaconFilter>>(ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper(base.SuperHandle, Selector.GetHandle("appliedFilters")));
			}
			return result;
		}
	}

	[Export("authorizationStatus")]
	[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
	public static CLAuthorizationStatus AuthorizationStatus => (CLAuthorizationStatus)ApiDefinition.Messaging.UInt32_objc_msgSend(class_ptr, Selector.GetHandle("authorizationStatus"));

	[Export("centralManagerState")]
	[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
	public virtual CBManagerState CentralManagerState
	{
		get
		{
			// The native reply is read as a pointer-sized integer and cast to CBManagerState; both
			// the direct and the super path use that same conversion.
			CBManagerState result = ((!IsDirectBinding) ? ((CBManagerState)ApiDefinition.Messaging.IntPtr_objc_msgSendSuper(base.SuperHandle, Selector.GetHandle("centralManagerState"))) : ((CBManagerState)ApiDefinition.Messaging.IntPtr_objc_msgSend(base.Handle, Selector.GetHandle("centralManagerState"))));
			return result;
		}
	}

	[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
	public BLUBeaconManagerDelegate Delegate
	{
		get
		{
			return WeakDelegate as BLUBeaconManagerDelegate;
		}
		set
		{
			NSObject nSObject = value;
			// Throws only when a non-null value converts to a null NSObject; assigning null itself
			// is allowed and clears the delegate.
			if (value != null && nSObject == null)
			{
				throw new ArgumentException("The object passed of type " + value.GetType().ToString() + " does not derive from NSObject");
			}
			WeakDelegate = nSObject;
		}
	}

	[Export("delegateQueue")]
	[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
	public virtual NSOperationQueue DelegateQueue
	{
		get
		{
			NSOperationQueue result;
			if (IsDirectBinding)
			{
				result = Runtime.GetNSObject<NSOperationQueue>(ApiDefinition.Messaging.NativeHandle_objc_msgSend(base.Handle, Selector.GetHandle("delegateQueue")));
			}
			else
			{
				result = Runtime.GetNSObject<NSOperationQueue>(ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper(base.SuperHandle, Selector.GetHandle("delegateQueue")));
			}
			return result;
		}
	}

	[Export("foundBeacons")]
	[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
	public virtual NSSet<BLUBeacon> FoundBeacons
	{
		get
		{
			NSSet<BLUBeacon> result;
			if (IsDirectBinding)
			{
				result = Runtime.GetNSObject<NSSet<BLUBeacon>>(ApiDefinition.Messaging.NativeHandle_objc_msgSend(base.Handle, Selector.GetHandle("foundBeacons")));
			}
			else
			{
				result = Runtime.GetNSObject<NSSet<BLUBeacon>>(ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper(base.SuperHandle, Selector.GetHandle("foundBeacons")));
			}
			return result;
		}
	}

	[Export("monitoredRegions")]
	[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
	public virtual NSSet<CLBeaconRegion> MonitoredRegions
	{
		get
		{
			NSSet<CLBeaconRegion> result;
			if (IsDirectBinding)
			{
				result = Runtime.GetNSObject<NSSet<CLBeaconRegion>>(ApiDefinition.Messaging.NativeHandle_objc_msgSend(base.Handle, Selector.GetHandle("monitoredRegions")));
			}
			else
			{
				result = Runtime.GetNSObject<NSSet<CLBeaconRegion>>(ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper(base.SuperHandle, Selector.GetHandle("monitoredRegions")));
			}
			return result;
		}
	}

	[Export("rangedRegions")]
	[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
	public virtual NSSet<CLBeaconRegion> RangedRegions
	{
		get
		{
			NSSet<CLBeaconRegion> result;
			if (IsDirectBinding)
			{
				result = Runtime.GetNSObject<NSSet<CLBeaconRegion>>(ApiDefinition.Messaging.NativeHandle_objc_msgSend(base.Handle, Selector.GetHandle("rangedRegions")));
			}
			else
			{
				result = Runtime.GetNSObject<NSSet<CLBeaconRegion>>(ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper(base.SuperHandle, Selector.GetHandle("rangedRegions")));
			}
			return result;
		}
	}

	[Export("isScanning")]
	[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
	public virtual bool Scanning
	{
		get
		{
			if (IsDirectBinding)
			{
				return ApiDefinition.Messaging.bool_objc_msgSend(base.Handle, Selector.GetHandle("isScanning"));
			}
			return ApiDefinition.Messaging.bool_objc_msgSendSuper(base.SuperHandle, Selector.GetHandle("isScanning"));
		}
	}

	[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
	public virtual NSObject WeakDelegate
	{
		[Export("delegate", ArgumentSemantic.Weak)]
		get
		{
			NSObject nSObject;
			if (IsDirectBinding)
			{
				nSObject = Runtime.GetNSObject(ApiDefinition.Messaging.NativeHandle_objc_msgSend(base.Handle, Selector.GetHandle("delegate")));
			}
			else
			{
				nSObject = Runtime.GetNSObject(ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper(base.SuperHandle, Selector.GetHandle("delegate")));
			}
			// MarkDirty tells the runtime that the wrapper now holds managed state, so the wrapper
			// and its cached field outlive a period with no managed references.
			MarkDirty();
			// Refreshing the cached field on every read keeps it in step with delegates set
			// natively rather than through this setter.
			__mt_WeakDelegate_var = nSObject;
			return nSObject;
		}
		[Export("setDelegate:", ArgumentSemantic.Weak)]
		set
		{
			// A null value yields a zero handle, which clears the native delegate.
			NativeHandle h = value.GetHandle();
			if (IsDirectBinding)
			{
				ApiDefinition.Messaging.void_objc_msgSend_NativeHandle(base.Handle, Selector.GetHandle("setDelegate:"), h);
			}
			else
			{
				ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle(base.SuperHandle, Selector.GetHandle("setDelegate:"), h);
			}
			MarkDirty();
			// Without this managed reference, a delegate held only by the weak native property
			// could be collected while still assigned.
			__mt_WeakDelegate_var = value;
		}
	}

	[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	protected BLUBeaconManager(NSObjectFlag t)
		: base(t)
	{
		// Compares the runtime type's assembly, not this class's, so a managed subclass from
		// another assembly gets false and all messages go to SuperHandle.
		IsDirectBinding = base.GetType().Assembly == ApiDefinition.Messaging.this_assembly;
	}

	[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	protected internal BLUBeaconManager(NativeHandle handle)
		: base(handle)
	{
		IsDirectBinding = base.GetType().Assembly == ApiDefinition.Messaging.this_assembly;
	}

	[Export("initWithDelegate:")]
	[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
	public BLUBeaconManager(BLUBeaconManagerDelegate @delegate)
		: base(NSObjectFlag.Empty)
	{
		// The handle is read before any native call; a null delegate is sent as a zero handle
		// rather than rejected.
		NativeHandle h = @delegate.GetHandle();
		IsDirectBinding = base.GetType().Assembly == ApiDefinition.Messaging.this_assembly;
		if (IsDirectBinding)
		{
			// InitializeHandle binds the object returned by the native init to this wrapper, and
			// the selector name identifies the failing initializer if that binding fails.
			base.InitializeHandle(ApiDefinition.Messaging.NativeHandle_objc_msgSend_NativeHandle(base.Handle, Selector.GetHandle("initWithDelegate:"), h), "initWithDelegate:");
		}
		else
		{
			base.InitializeHandle(ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper_NativeHandle(base.SuperHandle, Selector.GetHandle("initWithDelegate:"), h), "initWithDelegate:");
		}
	}

	[DesignatedInitializer]
	[Export("initWithDelegate:delegateQueue:options:")]
	[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
	public BLUBeaconManager(BLUBeaconManagerDelegate @delegate, NSOperationQueue delegateQueue, NSDictionary options)
		: base(NSObjectFlag.Empty)
	{
		NativeHandle h = @delegate.GetHandle();
		NativeHandle h2 = delegateQueue.GetHandle();
		// Each of the three arguments may be null and is then passed as a zero handle; only the
		// instance-method members below reject nulls.
		NativeHandle h3 = options.GetHandle();
		IsDirectBinding = base.GetType().Assembly == ApiDefinition.Messaging.this_assembly;
		if (IsDirectBinding)
		{
			base.InitializeHandle(ApiDefinition.Messaging.NativeHandle_objc_msgSend_NativeHandle_NativeHandle_NativeHandle(base.Handle, Selector.GetHandle("initWithDelegate:delegateQueue:options:"), h, h2, h3), "initWithDelegate:delegateQueue:options:");
		}
		else
		{
			base.InitializeHandle(ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper_NativeHandle_NativeHandle_NativeHandle(base.SuperHandle, Selector.GetHandle("initWithDelegate:delegateQueue:options:"), h, h2, h3), "initWithDelegate:delegateQueue:options:");
		}
	}

	[Export("addFilter:")]
	[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
	public virtual void AddFilter(BLUBeaconFilter filter)
	{
		// GetNonNullHandle throws ArgumentNullException naming filter when null, so nothing is
		// sent to the native object in that case.
		NativeHandle handle = filter.GetNonNullHandle("filter");
		if (IsDirectBinding)
		{
			ApiDefinition.Messaging.void_objc_msgSend_NativeHandle(base.Handle, Selector.GetHandle("addFilter:"), handle);
		}
		else
		{
			ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle(base.SuperHandle, Selector.GetHandle("addFilter:"), handle);
		}
	}

	[Export("associatedBeaconsForBeacon:")]
	[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
	public virtual BLUBeacon[] AssociatedBeaconsForBeacon(BLUBeacon beacon)
	{
		NativeHandle handle = beacon.GetNonNullHandle("beacon");
		// The native reply is an array handle that CFArray.ArrayFromHandle converts to a managed
		// BLUBeacon array; the ternary is the same direct/super split as elsewhere.
		return (!IsDirectBinding) ? CFArray.ArrayFromHandle<BLUBeacon>(ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper_NativeHandle(base.SuperHandle, Selector.GetHandle("associatedBeaconsForBeacon:"), handle)) : CFArray.ArrayFromHandle<BLUBeacon>(ApiDefinition.Messaging.NativeHandle_objc_msgSend_NativeHandle(base.Handle, Selector.GetHandle("associatedBeaconsForBeacon:"), handle));
	}

	[Export("removeAllFilters")]
	[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
	public virtual void RemoveAllFilters()
	{
		if (IsDirectBinding)
		{
			ApiDefinition.Messaging.void_objc_msgSend(base.Handle, Selector.GetHandle("removeAllFilters"));
		}
		else
		{
			ApiDefinition.Messaging.void_objc_msgSendSuper(base.SuperHandle, Selector.GetHandle("removeAllFilters"));
		}
	}

	[Export("removeFilter:")]
	[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
	public virtual void RemoveFilter(BLUBeaconFilter filter)
	{
		// A null filter throws before any message is sent, as in AddFilter.
		NativeHandle handle = filter.GetNonNullHandle("filter");
		if (IsDirectBinding)
		{
			ApiDefinition.Messaging.void_objc_msgSend_NativeHandle(base.Handle, Selector.GetHandle("removeFilter:"), handle);
		}
		else
		{
			ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle(base.SuperHandle, Selector.GetHandle("removeFilter:"), handle);
		}
	}

	[Export("requestAlwaysAuthorization")]
	[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
	public virtual void RequestAlwaysAuthorization()
	{
		if (IsDirectBinding)
		{
			ApiDefinition.Messaging.void_objc_msgSend(base.Handle, Selector.GetHandle("requestAlwaysAuthorization"));
		}
		else
		{
			ApiDefinition.Messaging.void_objc_msgSendSuper(base.SuperHandle, Selector.GetHandle("requestAlwaysAuthorization"));
		}
	}

	[Export("requestStateForRegion:")]
	[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
	public virtual void RequestStateForRegion(CLBeaconRegion region)
	{
		// Passes one region to the native requestStateForRegion:; a null region throws
		// ArgumentNullException first.
		NativeHandle handle = region.GetNonNullHandle("region");
		if (IsDirectBinding)
		{
			ApiDefinition.Messaging.void_objc_msgSend_NativeHandle(base.Handle, Selector.GetHandle("requestStateForRegion:"), handle);
		}
		else
		{
			ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle(base.SuperHandle, Selector.GetHandle("requestStateForRegion:"), handle);
		}
	}

	[Export("requestWhenInUseAuthorization")]
	[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
	public virtual void RequestWhenInUseAuthorization()
	{
		if (IsDirectBinding)
		{
			ApiDefinition.Messaging.void_objc_msgSend(base.Handle, Selector.GetHandle("requestWhenInUseAuthorization"));
		}
		else
		{
			ApiDefinition.Messaging.void_objc_msgSendSuper(base.SuperHandle, Selector.GetHandle("requestWhenInUseAuthorization"));
		}
	}

	[Export("startMonitoringForRegion:")]
	[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
	public virtual void StartMonitoringForRegion(CLBeaconRegion region)
	{
		// Starts native monitoring for the region; the regions being monitored can be read back
		// through MonitoredRegions.
		NativeHandle handle = region.GetNonNullHandle("region");
		if (IsDirectBinding)
		{
			ApiDefinition.Messaging.void_objc_msgSend_NativeHandle(base.Handle, Selector.GetHandle("startMonitoringForRegion:"), handle);
		}
		else
		{
			ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle(base.SuperHandle, Selector.GetHandle("startMonitoringForRegion:"), handle);
		}
	}

	[Export("startRangingBeaconsInRegion:")]
	[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
	public virtual void StartRangingBeaconsInRegion(CLBeaconRegion region)
	{
		// Starts native ranging for the region; the regions being ranged can be read back through
		// RangedRegions.
		NativeHandle handle = region.GetNonNullHandle("region");
		if (IsDirectBinding)
		{
			ApiDefinition.Messaging.void_objc_msgSend_NativeHandle(base.Handle, Selector.GetHandle("startRangingBeaconsInRegion:"), handle);
		}
		else
		{
			ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle(base.SuperHandle, Selector.GetHandle("startRangingBeaconsInRegion:"), handle);
		}
	}

	[Export("startScanningForBeacons")]
	[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
	public virtual void StartScanningForBeacons()
	{
		if (IsDirectBinding)
		{
			ApiDefinition.Messaging.void_objc_msgSend(base.Handle, Selector.GetHandle("startScanningForBeacons"));
		}
		else
		{
			ApiDefinition.Messaging.void_objc_msgSendSuper(base.SuperHandle, Selector.GetHandle("startScanningForBeacons"));
		}
	}

	[Export("startScanningForBeaconsWithInterval:")]
	[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
	public virtual void StartScanningForBeaconsWithInterval(double interval)
	{
		if (IsDirectBinding)
		{
			// The double is passed unchanged to the native selector; no range check or unit
			// conversion happens on the managed side.
			ApiDefinition.Messaging.void_objc_msgSend_Double(base.Handle, Selector.GetHandle("startScanningForBeaconsWithInterval:"), interval);
		}
		else
		{
			ApiDefinition.Messaging.void_objc_msgSendSuper_Double(base.SuperHandle, Selector.GetHandle("startScanningForBeaconsWithInterval:"), interval);
		}
	}

	[Export("stopMonitoringForRegion:")]
	[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
	public virtual void StopMonitoringForRegion(CLBeaconRegion region)
	{
		// Stops monitoring a region; like the start method, a null region throws instead of being
		// sent.
		NativeHandle handle = region.GetNonNullHandle("region");
		if (IsDirectBinding)
		{
			ApiDefinition.Messaging.void_objc_msgSend_NativeHandle(base.Handle, Selector.GetHandle("stopMonitoringForRegion:"), handle);
		}
		else
		{
			ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle(base.SuperHandle, Selector.GetHandle("stopMonitoringForRegion:"), handle);
		}
	}

	[Export("stopRangingBeaconsInRegion:")]
	[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
	public virtual void StopRangingBeaconsInRegion(CLBeaconRegion region)
	{
		// Stops ranging a region, rejecting null the same way as StartRangingBeaconsInRegion.
		NativeHandle handle = region.GetNonNullHandle("region");
		if (IsDirectBinding)
		{
			ApiDefinition.Messaging.void_objc_msgSend_NativeHandle(base.Handle, Selector.GetHandle("stopRangingBeaconsInRegion:"), handle);
		}
		else
		{
			ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle(base.SuperHandle, Selector.GetHandle("stopRangingBeaconsInRegion:"), handle);
		}
	}

	[Export("stopScanning")]
	[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
	public virtual void StopScanning()
	{
		// Counterpart of both StartScanning methods; it takes no arguments and does not report
		// whether scanning was active.
		if (IsDirectBinding)
		{
			ApiDefinition.Messaging.void_objc_msgSend(base.Handle, Selector.GetHandle("stopScanning"));
		}
		else
		{
			ApiDefinition.Messaging.void_objc_msgSendSuper(base.SuperHandle, Selector.GetHandle("stopScanning"));
		}
	}

	[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
	protected override void Dispose(bool disposing)
	{
		// The base disposal runs first so that the handle check below sees the state after
		// release.
		base.Dispose(disposing);
		// Only once the native handle is gone is the cached delegate dropped, letting it be
		// collected; a dispose that leaves the handle set keeps the reference.
		if (base.Handle == IntPtr.Zero)
		{
			__mt_WeakDelegate_var = null;
		}
	}
}
