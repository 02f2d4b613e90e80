/*
 * Wraps a Java BeaconSimulator so managed code can read its beacon list. It also serves getBeacons
 * calls from Java by asking a managed IBeaconSimulator. A managed read calls getBeacons on the
 * Java object and wraps the returned java.util.List. A call from Java converts the managed list
 * into a new Java list handle and returns it. The constructor validates the handle and holds a
 * global class reference, which Dispose releases.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.Collections.Generic;

namespace AltBeacon.Beacon.Simulator;

  /// <summary>
  /// Managed proxy for a Java object implementing BeaconSimulator, the source of made-up beacons for testing.
  /// </summary>
  [global::Android.Runtime.Register("org/altbeacon/beacon/simulator/BeaconSimulator", DoNotGenerateAcw=true)]
  internal class IBeaconSimulatorInvoker : global::Java.Lang.Object, global::AltBeacon.Beacon.Simulator.IBeaconSimulator {

	static readonly JniPeerMembers _members = new XAPeerMembers ("org/altbeacon/beacon/simulator/BeaconSimulator", typeof (IBeaconSimulatorInvoker));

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
	/// Global reference to the simulator object's concrete Java class, which method-ID lookup and
	/// ThresholdClass both use; Dispose zeroes it after release.
	/// </summary>
	IntPtr class_ref;

	public static IBeaconSimulator? GetObject (nint handle, JniHandleOwnership transfer)
	{
		return global::Java.Lang.Object.GetObject<IBeaconSimulator> (handle, transfer);
	}

	static nint Validate (nint handle)
	{
		// Refuses handles that are not BeaconSimulator instances, naming the actual Java class in
		// the exception.
		if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
			throw new InvalidCastException (global::System.String.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
			                                                   JNIEnv.GetClassNameFromInstance (handle), "org.altbeacon.beacon.simulator.BeaconSimulator"));
		return handle;
	}

	protected override void Dispose (bool disposing)
	{
		if (this.class_ref != IntPtr.Zero)
			JNIEnv.DeleteGlobalRef (this.class_ref);
		this.class_ref = IntPtr.Zero;
		base.Dispose (disposing);
	}

	public IBeaconSimulatorInvoker (nint handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
	{
		IntPtr local_ref = JNIEnv.GetObjectClass (this.Handle);
		this.class_ref = JNIEnv.NewGlobalRef (local_ref);
		JNIEnv.DeleteLocalRef (local_ref);
	}


	static Delegate? cb_getBeacons;
#pragma warning disable 0169
	static Delegate GetGetBeaconsHandler ()
	{
		// The delegate is created once and cached; its type describes a Java method that takes no
		// arguments and returns an object reference.
		if (cb_getBeacons == null)
			cb_getBeacons = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetBeacons);
		return cb_getBeacons;
	}

	static IntPtr n_GetBeacons (IntPtr jnienv, IntPtr native__this)
	{
		global::AltBeacon.Beacon.Simulator.IBeaconSimulator? __this = global::Java.Lang.Object.GetObject<global::AltBeacon.Beacon.Simulator.IBeaconSimulator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		// ToLocalJniHandle produces a fresh local reference to a Java list, which becomes the
		// return value passed back to the Java caller.
		return global::Android.Runtime.JavaList<global::AltBeacon.Beacon.Beacon>.ToLocalJniHandle (__this.Beacons);
	}
#pragma warning restore 0169

	IntPtr id_getBeacons;
	public unsafe IList<global::AltBeacon.Beacon.Beacon>? Beacons {
		get {
			// The getBeacons method ID is resolved against class_ref on first use and reused after
			// that.
			if (id_getBeacons == IntPtr.Zero)
			id_getBeacons = JNIEnv.GetMethodID (class_ref, "getBeacons", "()Ljava/util/List;");
			// Each read calls Java again and wraps the new list; TransferLocalRef gives the
			// wrapper ownership of the returned reference.
			return global::Android.Runtime.JavaList<global::AltBeacon.Beacon.Beacon>.FromJniHandle (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getBeacons), JniHandleOwnership.TransferLocalRef);
		}
	}

}
