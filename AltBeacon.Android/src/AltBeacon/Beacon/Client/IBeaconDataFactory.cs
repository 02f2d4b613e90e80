/*
 * Exposes the Java BeaconDataFactory interface to .NET, so managed code can implement or call its
 * single method through the JNI bridge.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace AltBeacon.Beacon.Client
{
	[Register("org/altbeacon/beacon/client/BeaconDataFactory", "", "AltBeacon.Beacon.Client.IBeaconDataFactoryInvoker")]
	public interface IBeaconDataFactory : IJavaObject, IDisposable, IJavaPeerable
	{
		/// <summary>
		/// The JNI signature takes a Beacon and a BeaconDataNotifier and returns void (V).
		/// </summary>
		[Register("requestBeaconData", "(Lorg/altbeacon/beacon/Beacon;Lorg/altbeacon/beacon/BeaconDataNotifier;)V", "GetRequestBeaconData_Lorg_altbeacon_beacon_Beacon_Lorg_altbeacon_beacon_BeaconDataNotifier_Handler:AltBeacon.Beacon.Client.IBeaconDataFactoryInvoker, AltBeacon.Android")]
		void RequestBeaconData(Beacon p0, IBeaconDataNotifier p1);
	}
}
