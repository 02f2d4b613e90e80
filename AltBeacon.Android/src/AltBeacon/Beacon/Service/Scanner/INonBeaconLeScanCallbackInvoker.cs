/*
 * Wraps a Java NonBeaconLeScanCallback so managed code can call onNonBeaconLeScan with a Bluetooth
 * device, an int and a byte array. It also dispatches the same call arriving from Java to a
 * managed INonBeaconLeScanCallback. The constructor validates the handle's type and keeps a global
 * reference to the object's concrete class for method lookups and nonvirtual calls; Dispose
 * releases it. In both directions the byte array is copied across and copied back after the call,
 * so changes made by the callee reach the caller's array.
 */
using Android.Runtime;
using Java.Interop;
using System;
using Android.Bluetooth;

namespace AltBeacon.Beacon.Service.Scanner;

  /// <summary>
  /// Managed proxy for a Java object implementing NonBeaconLeScanCallback, which is handed scans that match no beacon layout.
  /// </summary>
  [global::Android.Runtime.Register("org/altbeacon/beacon/service/scanner/NonBeaconLeScanCallback", DoNotGenerateAcw=true)]
  internal class INonBeaconLeScanCallbackInvoker : global::Java.Lang.Object, global::AltBeacon.Beacon.Service.Scanner.INonBeaconLeScanCallback {

	/// <summary>
	/// Peer-member table keyed by the Java interface name; Validate uses its class handle, through
	/// java_class_ref, to check that incoming handles implement the interface.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("org/altbeacon/beacon/service/scanner/NonBeaconLeScanCallback", typeof (INonBeaconLeScanCallbackInvoker));

	static IntPtr java_class_ref {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members; }
	}

	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	protected override IntPtr ThresholdClass {
		get { return class_ref; }
	}

	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	protected override global::System.Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}

	/// <summary>
	/// Global reference to the wrapped object's concrete Java class, held from construction until
	/// Dispose zeroes it.
	/// </summary>
	IntPtr class_ref;

	public static INonBeaconLeScanCallback? GetObject (nint handle, JniHandleOwnership transfer)
	{
		return global::Java.Lang.Object.GetObject<INonBeaconLeScanCallback> (handle, transfer);
	}

	static nint Validate (nint handle)
	{
		// A handle whose Java object does not implement the callback interface is refused with
		// InvalidCastException that names its real class.
		if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
			throw new InvalidCastException (global::System.String.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
			                                                   JNIEnv.GetClassNameFromInstance (handle), "org.altbeacon.beacon.service.scanner.NonBeaconLeScanCallback"));
		return handle;
	}

	protected override void Dispose (bool disposing)
	{
		if (this.class_ref != IntPtr.Zero)
			JNIEnv.DeleteGlobalRef (this.class_ref);
		this.class_ref = IntPtr.Zero;
		base.Dispose (disposing);
	}

	public INonBeaconLeScanCallbackInvoker (nint handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
	{
		// The local class reference is promoted to a global one, so it stays valid after this JNI
		// frame, and the local reference is then freed.
		IntPtr local_ref = JNIEnv.GetObjectClass (this.Handle);
		this.class_ref = JNIEnv.NewGlobalRef (local_ref);
		JNIEnv.DeleteLocalRef (local_ref);
	}


	static Delegate? cb_onNonBeaconLeScan_Landroid_bluetooth_BluetoothDevice_IarrayB;
#pragma warning disable 0169
	static Delegate GetOnNonBeaconLeScan_Landroid_bluetooth_BluetoothDevice_IarrayBHandler ()
	{
		// Built once and cached; the delegate type matches the native entry point's parameters:
		// the environment, this, the device, the int and the array.
		if (cb_onNonBeaconLeScan_Landroid_bluetooth_BluetoothDevice_IarrayB == null)
			cb_onNonBeaconLeScan_Landroid_bluetooth_BluetoothDevice_IarrayB = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLIL_V) n_OnNonBeaconLeScan_Landroid_bluetooth_BluetoothDevice_IarrayB);
		return cb_onNonBeaconLeScan_Landroid_bluetooth_BluetoothDevice_IarrayB;
	}

	static void n_OnNonBeaconLeScan_Landroid_bluetooth_BluetoothDevice_IarrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, IntPtr native_p2)
	{
		global::AltBeacon.Beacon.Service.Scanner.INonBeaconLeScanCallback? __this = global::Java.Lang.Object.GetObject<global::AltBeacon.Beacon.Service.Scanner.INonBeaconLeScanCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		var p0 = global::Java.Lang.Object.GetObject<BluetoothDevice> (native_p0, JniHandleOwnership.DoNotTransfer);
		// The Java byte array is copied into a new managed array that the managed callee works on.
		var p2 = (byte[]?) JNIEnv.GetArray (native_p2, JniHandleOwnership.DoNotTransfer, typeof (byte));
		__this.OnNonBeaconLeScan (p0, p1, p2);
		// The bytes go back to the Java array, which the callee may have changed.
		if (p2 != null)
			JNIEnv.CopyArray (p2, native_p2);
	}
#pragma warning restore 0169

	IntPtr id_onNonBeaconLeScan_Landroid_bluetooth_BluetoothDevice_IarrayB;
	public unsafe void OnNonBeaconLeScan (BluetoothDevice? p0, int p1, byte[]? p2)
	{
		if (id_onNonBeaconLeScan_Landroid_bluetooth_BluetoothDevice_IarrayB == IntPtr.Zero)
			id_onNonBeaconLeScan_Landroid_bluetooth_BluetoothDevice_IarrayB = JNIEnv.GetMethodID (class_ref, "onNonBeaconLeScan", "(Landroid/bluetooth/BluetoothDevice;I[B)V");
		// NewArray makes a Java copy of p2 for the call, so the Java callee never touches the
		// managed array directly.
		IntPtr native_p2 = JNIEnv.NewArray (p2);
		JValue* __args = stackalloc JValue [3];
		__args [0] = new JValue (p0);
		__args [1] = new JValue (p1);
		__args [2] = new JValue (native_p2);
		// A virtual call when the object is exactly the invoker type; otherwise the method is
		// called nonvirtually on ThresholdClass.
		if (GetType () == ThresholdType)
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onNonBeaconLeScan_Landroid_bluetooth_BluetoothDevice_IarrayB, __args);
		else
			JNIEnv.CallNonvirtualVoidMethod  (((global::Java.Lang.Object) this).Handle, ThresholdClass, id_onNonBeaconLeScan_Landroid_bluetooth_BluetoothDevice_IarrayB, __args);
		// Any changes the Java callee made to the array are copied back into p2, and only then is
		// the local array reference freed.
		if (p2 != null) {
			JNIEnv.CopyArray (native_p2, p2);
			JNIEnv.DeleteLocalRef (native_p2);
		}
		// Keeps the device wrapper alive until the Java call is done, since only its handle went
		// into the arguments.
		GC.KeepAlive (p0);
	}

}
