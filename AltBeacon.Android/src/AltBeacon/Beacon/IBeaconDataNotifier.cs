/*
 * Declares the managed side of Java's org.altbeacon.beacon.BeaconDataNotifier callback, which
 * receives a beacon, its data and a DataProviderException.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace AltBeacon.Beacon;

  [global::Android.Runtime.Register ("org/altbeacon/beacon/BeaconDataNotifier", "", "AltBeacon.Beacon.IBeaconDataNotifierInvoker")]
  public interface IBeaconDataNotifier : IJavaObject, IDisposable, IJavaPeerable {

	/// <summary>
	/// The nullable parameter types allow any of the three arguments to arrive as null.
	/// </summary>
	[global::Android.Runtime.Register ("beaconDataUpdate", "(Lorg/altbeacon/beacon/Beacon;Lorg/altbeacon/beacon/BeaconData;Lorg/altbeacon/beacon/client/DataProviderException;)V", "GetBeaconDataUpdate_Lorg_altbeacon_beacon_Beacon_Lorg_altbeacon_beacon_BeaconData_Lorg_altbeacon_beacon_client_DataProviderException_Handler:AltBeacon.Beacon.IBeaconDataNotifierInvoker, AltBeacon.Android")]
	void BeaconDataUpdate (global::AltBeacon.Beacon.Beacon? p0, global::AltBeacon.Beacon.IBeaconData? p1, global::AltBeacon.Beacon.Client.DataProviderException? p2);

}
