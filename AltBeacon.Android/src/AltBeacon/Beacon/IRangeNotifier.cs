/*
 * Binds the Java RangeNotifier callback, which hands over the beacons ranged in a region.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace AltBeacon.Beacon
{
	[Register("org/altbeacon/beacon/RangeNotifier", "", "AltBeacon.Beacon.IRangeNotifierInvoker")]
	public interface IRangeNotifier : IJavaObject, IDisposable, IJavaPeerable
	{
		/// <summary>
		/// Java declares a raw java.util.Collection here; the binding exposes it as
		/// ICollection&lt;Beacon&gt;.
		/// </summary>
		[Register("didRangeBeaconsInRegion", "(Ljava/util/Collection;Lorg/altbeacon/beacon/Region;)V", "GetDidRangeBeaconsInRegion_Ljava_util_Collection_Lorg_altbeacon_beacon_Region_Handler:AltBeacon.Beacon.IRangeNotifierInvoker, AltBeacon.Android")]
		void DidRangeBeaconsInRegion(ICollection<Beacon> p0, Region p1);
	}
}
