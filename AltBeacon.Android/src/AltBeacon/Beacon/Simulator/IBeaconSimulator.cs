/*
 * Binds the Java BeaconSimulator interface, exposing getBeacons as a read-only Beacons property.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace AltBeacon.Beacon.Simulator
{
	[Register("org/altbeacon/beacon/simulator/BeaconSimulator", "", "AltBeacon.Beacon.Simulator.IBeaconSimulatorInvoker")]
	public interface IBeaconSimulator : IJavaObject, IDisposable, IJavaPeerable
	{
		IList<Beacon> Beacons
		{
			// Java returns a java.util.List, surfaced here as IList<Beacon>.
			[Register("getBeacons", "()Ljava/util/List;", "GetGetBeaconsHandler:AltBeacon.Beacon.Simulator.IBeaconSimulatorInvoker, AltBeacon.Android")]
			get;
		}
	}
}
