/*
 * Wraps a Java object that implements org.altbeacon.beacon.distance.DistanceCalculator so managed
 * code can call calculateDistance through JNI, and gives Java a route into a managed
 * implementation through n_CalculateDistance_ID. Construction checks the handle's Java type and
 * then holds a global reference to the object's own class in class_ref. CalculateDistance looks up
 * its method ID against that class on the first call and caches it in the instance. Dispose
 * releases the class reference.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace AltBeacon.Beacon.Distance;

  [global::Android.Runtime.Register("org/altbeacon/beacon/distance/DistanceCalculator", DoNotGenerateAcw=true)]
  internal class IDistanceCalculatorInvoker : global::Java.Lang.Object, global::AltBeacon.Beacon.Distance.IDistanceCalculator {

	/// <summary>
	/// Peer members keyed by the Java interface name. java_class_ref reads the interface class from
	/// them, and Validate uses it for the instance check.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("org/altbeacon/beacon/distance/DistanceCalculator", typeof (IDistanceCalculatorInvoker));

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

	IntPtr class_ref;

	public static IDistanceCalculator? GetObject (nint handle, JniHandleOwnership transfer)
	{
		return global::Java.Lang.Object.GetObject<IDistanceCalculator> (handle, transfer);
	}

	static nint Validate (nint handle)
	{
		if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
			throw new InvalidCastException (global::System.String.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
			                                                   JNIEnv.GetClassNameFromInstance (handle), "org.altbeacon.beacon.distance.DistanceCalculator"));
		return handle;
	}

	protected override void Dispose (bool disposing)
	{
		if (this.class_ref != IntPtr.Zero)
			JNIEnv.DeleteGlobalRef (this.class_ref);
		this.class_ref = IntPtr.Zero;
		base.Dispose (disposing);
	}

	/// <summary>
	/// Validate runs inside the base-constructor argument, so a handle to an object that is not a
	/// DistanceCalculator throws InvalidCastException before any wrapper exists. The class
	/// reference comes from the object itself, not the interface. It is promoted to a global
	/// reference so it outlives the current JNI frame, and the local reference is deleted straight
	/// away.
	/// </summary>
	public IDistanceCalculatorInvoker (nint handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
	{
		IntPtr local_ref = JNIEnv.GetObjectClass (this.Handle);
		this.class_ref = JNIEnv.NewGlobalRef (local_ref);
		JNIEnv.DeleteLocalRef (local_ref);
	}


	static Delegate? cb_calculateDistance_ID;
#pragma warning disable 0169
	static Delegate GetCalculateDistance_IDHandler ()
	{
		if (cb_calculateDistance_ID == null)
			cb_calculateDistance_ID = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPID_D) n_CalculateDistance_ID);
		return cb_calculateDistance_ID;
	}

	/// <summary>
	/// Java calls this when it invokes calculateDistance on a managed implementation. The handle is
	/// looked up with DoNotTransfer because the reference still belongs to the Java caller.
	/// </summary>
	static double n_CalculateDistance_ID (IntPtr jnienv, IntPtr native__this, int p0, double p1)
	{
		global::AltBeacon.Beacon.Distance.IDistanceCalculator? __this = global::Java.Lang.Object.GetObject<global::AltBeacon.Beacon.Distance.IDistanceCalculator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		return __this.CalculateDistance (p0, p1);
	}
#pragma warning restore 0169

	IntPtr id_calculateDistance_ID;
	/// <summary>
	/// The signature (ID)D matches the int and double arguments and the double result. Both values
	/// go into a two-slot stack buffer, and the call is always virtual, so it dispatches to
	/// whatever the Java object implements.
	/// </summary>
	public unsafe double CalculateDistance (int p0, double p1)
	{
		if (id_calculateDistance_ID == IntPtr.Zero)
			id_calculateDistance_ID = JNIEnv.GetMethodID (class_ref, "calculateDistance", "(ID)D");
		JValue* __args = stackalloc JValue [2];
		__args [0] = new JValue (p0);
		__args [1] = new JValue (p1);
		return JNIEnv.CallDoubleMethod  (((global::Java.Lang.Object) this).Handle, id_calculateDistance_ID, __args);
	}

}
