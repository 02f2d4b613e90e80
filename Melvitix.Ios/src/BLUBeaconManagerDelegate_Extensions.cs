/*
 * Lets managed code send each beacon manager delegate message to any object that implements
 * IBLUBeaconManagerDelegate, by using This.Handle and the matching selector. Each method first
 * turns its object arguments into native handles, and required arguments that are null throw
 * before anything is sent. It then converts each enum argument to the integer type that its
 * Messaging variant takes, and sends the message. DidRangeBeacons also builds a temporary native
 * array around the send and disposes it afterwards. None of the methods returns a value.
 */
using Foundation;
using ObjCRuntime;
using System;
using CoreBluetooth;
using CoreLocation;
using Messaging = ApiDefinition.Messaging;

namespace Melvitix.Ios {
	public static class BLUBeaconManagerDelegate_Extensions {
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public static void CentralManagerDidChangeState (this IBLUBeaconManagerDelegate This, BLUBeaconManager manager, CBManagerState state)
		{
			// GetNonNullHandle throws an ArgumentNullException naming manager if manager is null,
			// so no message is sent with a nil manager.
			var managerHandle = manager.GetNonNullHandle ("manager");
			// CBManagerState is widened to a signed native-sized integer, which is the form the
			// IntPtr send variant takes.
			Messaging.void_objc_msgSend_NativeHandle_IntPtr (This.Handle, Selector.GetHandle ("beaconManager:centralManagerDidChangeState:"), managerHandle, (IntPtr) state);
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public static void DidFailWithError (this IBLUBeaconManagerDelegate This, BLUBeaconManager manager, NSError? error)
		{
			var managerHandle = manager.GetNonNullHandle ("manager");
			// error is the only nullable object argument here: GetHandle gives a zero handle for
			// null, so the receiver gets nil instead of an exception being raised.
			var errorHandle = error.GetHandle ();
			Messaging.void_objc_msgSend_NativeHandle_NativeHandle (This.Handle, Selector.GetHandle ("beaconManager:didFailWithError:"), managerHandle, errorHandle);
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public static void DidFindBeacon (this IBLUBeaconManagerDelegate This, BLUBeaconManager manager, BLUBeacon beacon)
		{
			var managerHandle = manager.GetNonNullHandle ("manager");
			var beaconHandle = beacon.GetNonNullHandle ("beacon");
			// The manager handle is checked before the beacon handle, so a call with both
			// arguments null reports manager.
			Messaging.void_objc_msgSend_NativeHandle_NativeHandle (This.Handle, Selector.GetHandle ("beaconManager:didFindBeacon:"), managerHandle, beaconHandle);
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public static void DidLoseBeacon (this IBLUBeaconManagerDelegate This, BLUBeaconManager manager, BLUBeacon beacon)
		{
			var managerHandle = manager.GetNonNullHandle ("manager");
			var beaconHandle = beacon.GetNonNullHandle ("beacon");
			Messaging.void_objc_msgSend_NativeHandle_NativeHandle (This.Handle, Selector.GetHandle ("beaconManager:didLoseBeacon:"), managerHandle, beaconHandle);
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public static void Beacon (this IBLUBeaconManagerDelegate This, BLUBeaconManager manager, BLUBeacon beacon, BLUDistance distance)
		{
			var managerHandle = manager.GetNonNullHandle ("manager");
			var beaconHandle = beacon.GetNonNullHandle ("beacon");
			// BLUDistance passes through ulong into UIntPtr, an unsigned native-sized value,
			// unlike the signed IntPtr used for the state enums.
			Messaging.void_objc_msgSend_NativeHandle_NativeHandle_UIntPtr (This.Handle, Selector.GetHandle ("beaconManager:beacon:didChangeDistance:"), managerHandle, beaconHandle, (UIntPtr) (ulong) distance);
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public static void DidChangeAuthorizationStatus (this IBLUBeaconManagerDelegate This, BLUBeaconManager manager, CLAuthorizationStatus status)
		{
			var managerHandle = manager.GetNonNullHandle ("manager");
			// CLAuthorizationStatus is sent as a 32-bit unsigned value, so this method uses the
			// UInt32 send variant rather than a pointer-sized one.
			Messaging.void_objc_msgSend_NativeHandle_UInt32 (This.Handle, Selector.GetHandle ("beaconManager:didChangeAuthorizationStatus:"), managerHandle, (uint) status);
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public static void DidEnterRegion (this IBLUBeaconManagerDelegate This, BLUBeaconManager manager, CLBeaconRegion region)
		{
			var managerHandle = manager.GetNonNullHandle ("manager");
			var regionHandle = region.GetNonNullHandle ("region");
			Messaging.void_objc_msgSend_NativeHandle_NativeHandle (This.Handle, Selector.GetHandle ("beaconManager:didEnterRegion:"), managerHandle, regionHandle);
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public static void DidExitRegion (this IBLUBeaconManagerDelegate This, BLUBeaconManager manager, CLBeaconRegion region)
		{
			var managerHandle = manager.GetNonNullHandle ("manager");
			var regionHandle = region.GetNonNullHandle ("region");
			Messaging.void_objc_msgSend_NativeHandle_NativeHandle (This.Handle, Selector.GetHandle ("beaconManager:didExitRegion:"), managerHandle, regionHandle);
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public static void DidDetermineState (this IBLUBeaconManagerDelegate This, BLUBeaconManager manager, CLRegionState state, CLRegion region)
		{
			var managerHandle = manager.GetNonNullHandle ("manager");
			var regionHandle = region.GetNonNullHandle ("region");
			// The state value sits between the two handles, following the selector's argument
			// order of manager, state, region.
			Messaging.void_objc_msgSend_NativeHandle_IntPtr_NativeHandle (This.Handle, Selector.GetHandle ("beaconManager:didDetermineState:forRegion:"), managerHandle, (IntPtr) state, regionHandle);
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public static void DidStartMonitoringForRegion (this IBLUBeaconManagerDelegate This, BLUBeaconManager manager, CLBeaconRegion region)
		{
			var managerHandle = manager.GetNonNullHandle ("manager");
			var regionHandle = region.GetNonNullHandle ("region");
			Messaging.void_objc_msgSend_NativeHandle_NativeHandle (This.Handle, Selector.GetHandle ("beaconManager:didStartMonitoringForRegion:"), managerHandle, regionHandle);
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public static void DidRangeBeacons (this IBLUBeaconManagerDelegate This, BLUBeaconManager manager, BLUBeacon[] beacons, CLBeaconRegion region)
		{
			var managerHandle = manager.GetNonNullHandle ("manager");
			// The array is checked by hand because it has no handle of its own. This check runs
			// after the manager check and before the region check, so a call with null beacons and
			// a null region reports beacons.
			if (beacons is null)
				ThrowHelper.ThrowArgumentNullException (nameof (beacons));
			var regionHandle = region.GetNonNullHandle ("region");
			// Builds a new native array from the beacons' handles, and the receiver sees only this
			// array.
			var __nsarray_beacons = NSArray.FromNSObjects (beacons);
			Messaging.void_objc_msgSend_NativeHandle_NativeHandle_NativeHandle (This.Handle, Selector.GetHandle ("beaconManager:didRangeBeacons:inRegion:"), managerHandle, __nsarray_beacons.Handle, regionHandle);
			// Disposes the temporary array's managed wrapper right after the send. If the send
			// throws, this line does not run.
			__nsarray_beacons.Dispose ();
		}
	}
}
