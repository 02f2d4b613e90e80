/*
 * Binds the Java NonBeaconLeScanCallback interface, whose single method receives a
 * BluetoothDevice, an int and a byte array.
 */
using System;
using Android.Bluetooth;
using Android.Runtime;
using Java.Interop;

namespace AltBeacon.Beacon.Service.Scanner
{
	[Register("org/altbeacon/beacon/service/scanner/NonBeaconLeScanCallback", "", "AltBeacon.Beacon.Service.Scanner.INonBeaconLeScanCallbackInvoker")]
	public interface INonBeaconLeScanCallback : IJavaObject, IDisposable, IJavaPeerable
	{
		/// <summary>
		/// In the JNI signature [B is a Java byte array, surfaced here as byte[] p2.
		/// </summary>
		[Register("onNonBeaconLeScan", "(Landroid/bluetooth/BluetoothDevice;I[B)V", "GetOnNonBeaconLeScan_Landroid_bluetooth_BluetoothDevice_IarrayBHandler:AltBeacon.Beacon.Service.Scanner.INonBeaconLeScanCallbackInvoker, AltBeacon.Android")]
		void OnNonBeaconLeScan(BluetoothDevice p0, int p1, byte[] p2);
	}
}
