/*
 * Wraps a Java RangeNotifier object so managed code can call didRangeBeaconsInRegion on it. It
 * also routes calls arriving from Java back into a managed IRangeNotifier. The constructor checks
 * the handle's Java type and keeps a global reference to the object's runtime class, which
 * ThresholdClass, the method-ID lookup and Dispose all use. Calls from Java enter through the
 * static n_ method, whose delegate the handler getter builds once. Calls from managed code go
 * through DidRangeBeaconsInRegion.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.Collections.Generic;

namespace AltBeacon.Beacon;

  /// <summary>
  /// Managed proxy for a Java object implementing RangeNotifier, so managed callers can pass ranged beacons on to it.
  /// </summary>
  [global::Android.Runtime.Register("org/altbeacon/beacon/RangeNotifier", DoNotGenerateAcw=true)]
  internal class IRangeNotifierInvoker : global::Java.Lang.Object, global::AltBeacon.Beacon.IRangeNotifier {

	/// <summary>
	/// Peer-member table keyed by the Java interface name; java_class_ref reads the interface's
	/// class handle from it, and Validate checks incoming handles against that handle.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("org/altbeacon/beacon/RangeNotifier", typeof (IRangeNotifierInvoker));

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
	/// Global reference to the wrapped object's concrete Java class, not the interface; it is set
	/// in the constructor and released and zeroed in Dispose.
	/// </summary>
	IntPtr class_ref;

	public static IRangeNotifier? GetObject (nint handle, JniHandleOwnership transfer)
	{
		return global::Java.Lang.Object.GetObject<IRangeNotifier> (handle, transfer);
	}

	static nint Validate (nint handle)
	{
		// Rejects handles whose Java object does not implement RangeNotifier, so a wrong cast
		// fails here with the actual Java class name instead of at the first method call.
		if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
			throw new InvalidCastException (global::System.String.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
			                                                   JNIEnv.GetClassNameFromInstance (handle), "org.altbeacon.beacon.RangeNotifier"));
		return handle;
	}

	protected override void Dispose (bool disposing)
	{
		if (this.class_ref != IntPtr.Zero)
			JNIEnv.DeleteGlobalRef (this.class_ref);
		// Zeroing after release makes a second Dispose skip DeleteGlobalRef instead of freeing the
		// same reference twice.
		this.class_ref = IntPtr.Zero;
		base.Dispose (disposing);
	}

	public IRangeNotifierInvoker (nint handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
	{
		// GetObjectClass returns a local reference that is only valid in the current JNI frame, so
		// it is promoted to a global one and the local is freed at once.
		IntPtr local_ref = JNIEnv.GetObjectClass (this.Handle);
		this.class_ref = JNIEnv.NewGlobalRef (local_ref);
		JNIEnv.DeleteLocalRef (local_ref);
	}


	static Delegate? cb_didRangeBeaconsInRegion_Ljava_util_Collection_Lorg_altbeacon_beacon_Region_;
#pragma warning disable 0169
	static Delegate GetDidRangeBeaconsInRegion_Ljava_util_Collection_Lorg_altbeacon_beacon_Region_Handler ()
	{
		// The delegate is created on first request and held in a static field, so later Java calls
		// reuse it and it stays reachable while Java can still invoke it.
		if (cb_didRangeBeaconsInRegion_Ljava_util_Collection_Lorg_altbeacon_beacon_Region_ == null)
			cb_didRangeBeaconsInRegion_Ljava_util_Collection_Lorg_altbeacon_beacon_Region_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_DidRangeBeaconsInRegion_Ljava_util_Collection_Lorg_altbeacon_beacon_Region_);
		return cb_didRangeBeaconsInRegion_Ljava_util_Collection_Lorg_altbeacon_beacon_Region_;
	}

	static void n_DidRangeBeaconsInRegion_Ljava_util_Collection_Lorg_altbeacon_beacon_Region_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
	{
		// Every handle is wrapped with DoNotTransfer because the references belong to the Java
		// caller and must not be released here.
		global::AltBeacon.Beacon.IRangeNotifier? __this = global::Java.Lang.Object.GetObject<global::AltBeacon.Beacon.IRangeNotifier> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		var p0 = global::Android.Runtime.JavaCollection<global::AltBeacon.Beacon.Beacon>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
		var p1 = (global::AltBeacon.Beacon.Region?) global::Java.Lang.Object.GetObject<global::AltBeacon.Beacon.Region> (native_p1, JniHandleOwnership.DoNotTransfer);
		__this.DidRangeBeaconsInRegion (p0, p1);
	}
#pragma warning restore 0169

	/// <summary>
	/// Method ID, looked up on the first call against class_ref and cached per instance; zero means
	/// it has not been resolved yet.
	/// </summary>
	IntPtr id_didRangeBeaconsInRegion_Ljava_util_Collection_Lorg_altbeacon_beacon_Region_;
	public unsafe void DidRangeBeaconsInRegion (ICollection<global::AltBeacon.Beacon.Beacon>? p0, global::AltBeacon.Beacon.Region? p1)
	{
		if (id_didRangeBeaconsInRegion_Ljava_util_Collection_Lorg_altbeacon_beacon_Region_ == IntPtr.Zero)
			id_didRangeBeaconsInRegion_Ljava_util_Collection_Lorg_altbeacon_beacon_Region_ = JNIEnv.GetMethodID (class_ref, "didRangeBeaconsInRegion", "(Ljava/util/Collection;Lorg/altbeacon/beacon/Region;)V");
		// The managed collection becomes a new local Java collection reference, which is freed
		// after the call; p1 is already a Java object and passes its own handle.
		IntPtr native_p0 = global::Android.Runtime.JavaCollection<global::AltBeacon.Beacon.Beacon>.ToLocalJniHandle (p0);
		JValue* __args = stackalloc JValue [2];
		__args [0] = new JValue (native_p0);
		__args [1] = new JValue (p1);
		// When this object is exactly the invoker type, a virtual call lets Java dispatch to the
		// object's own implementation; otherwise the method is called nonvirtually on
		// ThresholdClass.
		if (GetType () == ThresholdType)
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_didRangeBeaconsInRegion_Ljava_util_Collection_Lorg_altbeacon_beacon_Region_, __args);
		else
			JNIEnv.CallNonvirtualVoidMethod  (((global::Java.Lang.Object) this).Handle, ThresholdClass, id_didRangeBeaconsInRegion_Ljava_util_Collection_Lorg_altbeacon_beacon_Region_, __args);
		JNIEnv.DeleteLocalRef (native_p0);
		// Keeps p1 reachable until the Java call has returned, since only its handle was placed in
		// the argument buffer.
		GC.KeepAlive (p1);
	}

}
