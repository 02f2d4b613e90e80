/*
 * Binds the Java MonitorNotifier callback interface, which reports entering a region, exiting it,
 * and a state determined for it.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace AltBeacon.Beacon
{
	[Register("org/altbeacon/beacon/MonitorNotifier", "", "AltBeacon.Beacon.IMonitorNotifierInvoker")]
	public interface IMonitorNotifier : IJavaObject, IDisposable, IJavaPeerable
	{
		/// <summary>
		/// The state arrives as a raw Java int p0, not an enum; the signature is int, Region, void.
		/// </summary>
		[Register("didDetermineStateForRegion", "(ILorg/altbeacon/beacon/Region;)V", "GetDidDetermineStateForRegion_ILorg_altbeacon_beacon_Region_Handler:AltBeacon.Beacon.IMonitorNotifierInvoker, AltBeacon.Android")]
		void DidDetermineStateForRegion(int p0, Region p1);

		[Register("didEnterRegion", "(Lorg/altbeacon/beacon/Region;)V", "GetDidEnterRegion_Lorg_altbeacon_beacon_Region_Handler:AltBeacon.Beacon.IMonitorNotifierInvoker, AltBeacon.Android")]
		void DidEnterRegion(Region p0);

		[Register("didExitRegion", "(Lorg/altbeacon/beacon/Region;)V", "GetDidExitRegion_Lorg_altbeacon_beacon_Region_Handler:AltBeacon.Beacon.IMonitorNotifierInvoker, AltBeacon.Android")]
		void DidExitRegion(Region p0);
	}
}
