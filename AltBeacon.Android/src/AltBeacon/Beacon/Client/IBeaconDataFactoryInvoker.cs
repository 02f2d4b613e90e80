/*
 * Wraps a Java object implementing BeaconDataFactory so managed code can call requestBeaconData on
 * it, and lets Java reach a managed implementation through n_RequestBeaconData. The constructor
 * first validates the handle, then keeps a global reference to the object's concrete class in
 * class_ref. RequestBeaconData looks up its method ID from that class once and caches it per
 * instance. Dispose releases the class reference.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace AltBeacon.Beacon.Client;

  /// <summary>
  /// Managed proxy for a Java object implementing BeaconDataFactory, which answers through the notifier it is given.
  /// </summary>
  [global::Android.Runtime.Register("org/altbeacon/beacon/client/BeaconDataFactory", DoNotGenerateAcw=true)]
  internal class IBeaconDataFactoryInvoker : global::Java.Lang.Object, global::AltBeacon.Beacon.Client.IBeaconDataFactory {

	static readonly JniPeerMembers _members = new XAPeerMembers ("org/altbeacon/beacon/client/BeaconDataFactory", typeof (IBeaconDataFactoryInvoker));

	/// <summary>
	/// The interface's own class, used only by Validate; method IDs come from class_ref, the
	/// concrete class.
	/// </summary>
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
	/// Global reference to the wrapped object's concrete class; zero before the constructor body
	/// runs and after Dispose.
	/// </summary>
	IntPtr class_ref;

	public static IBeaconDataFactory? GetObject (nint handle, JniHandleOwnership transfer)
	{
		return global::Java.Lang.Object.GetObject<IBeaconDataFactory> (handle, transfer);
	}

	static nint Validate (nint handle)
	{
		// Runs as the base constructor's argument, so a handle of the wrong type throws
		// InvalidCastException before any peer is bound to it.
		if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
			throw new InvalidCastException (global::System.String.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
			                                                   JNIEnv.GetClassNameFromInstance (handle), "org.altbeacon.beacon.client.BeaconDataFactory"));
		return handle;
	}

	protected override void Dispose (bool disposing)
	{
		// Zeroing after the delete makes a second Dispose skip the delete instead of freeing the
		// same reference twice.
		if (this.class_ref != IntPtr.Zero)
			JNIEnv.DeleteGlobalRef (this.class_ref);
		this.class_ref = IntPtr.Zero;
		base.Dispose (disposing);
	}

	public IBeaconDataFactoryInvoker (nint handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
	{
		// GetObjectClass returns a local reference, valid only within the current JNI frame, so it
		// is promoted to a global one and the local copy released at once.
		IntPtr local_ref = JNIEnv.GetObjectClass (this.Handle);
		this.class_ref = JNIEnv.NewGlobalRef (local_ref);
		JNIEnv.DeleteLocalRef (local_ref);
	}


	static Delegate? cb_requestBeaconData_Lorg_altbeacon_beacon_Beacon_Lorg_altbeacon_beacon_BeaconDataNotifier_;
#pragma warning disable 0169
	static Delegate GetRequestBeaconData_Lorg_altbeacon_beacon_Beacon_Lorg_altbeacon_beacon_BeaconDataNotifier_Handler ()
	{
		if (cb_requestBeaconData_Lorg_altbeacon_beacon_Beacon_Lorg_altbeacon_beacon_BeaconDataNotifier_ == null)
			cb_requestBeaconData_Lorg_altbeacon_beacon_Beacon_Lorg_altbeacon_beacon_BeaconDataNotifier_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_RequestBeaconData_Lorg_altbeacon_beacon_Beacon_Lorg_altbeacon_beacon_BeaconDataNotifier_);
		return cb_requestBeaconData_Lorg_altbeacon_beacon_Beacon_Lorg_altbeacon_beacon_BeaconDataNotifier_;
	}

	/// <summary>
	/// Called from Java. Both arguments are borrowed references, so they are wrapped with
	/// DoNotTransfer before being handed to the managed implementation.
	/// </summary>
	static void n_RequestBeaconData_Lorg_altbeacon_beacon_Beacon_Lorg_altbeacon_beacon_BeaconDataNotifier_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
	{
		global::AltBeacon.Beacon.Client.IBeaconDataFactory? __this = global::Java.Lang.Object.GetObject<global::AltBeacon.Beacon.Client.IBeaconDataFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		var p0 = (global::AltBeacon.Beacon.Beacon?) global::Java.Lang.Object.GetObject<global::AltBeacon.Beacon.Beacon> (native_p0, JniHandleOwnership.DoNotTransfer);
		var p1 = (global::AltBeacon.Beacon.IBeaconDataNotifier?) global::Java.Lang.Object.GetObject<global::AltBeacon.Beacon.IBeaconDataNotifier> (native_p1, JniHandleOwnership.DoNotTransfer);
		__this.RequestBeaconData (p0, p1);
	}
#pragma warning restore 0169

	IntPtr id_requestBeaconData_Lorg_altbeacon_beacon_Beacon_Lorg_altbeacon_beacon_BeaconDataNotifier_;
	public unsafe void RequestBeaconData (global::AltBeacon.Beacon.Beacon? p0, global::AltBeacon.Beacon.IBeaconDataNotifier? p1)
	{
		// Zero means not yet looked up; the ID is fetched once per instance from class_ref.
		if (id_requestBeaconData_Lorg_altbeacon_beacon_Beacon_Lorg_altbeacon_beacon_BeaconDataNotifier_ == IntPtr.Zero)
			id_requestBeaconData_Lorg_altbeacon_beacon_Beacon_Lorg_altbeacon_beacon_BeaconDataNotifier_ = JNIEnv.GetMethodID (class_ref, "requestBeaconData", "(Lorg/altbeacon/beacon/Beacon;Lorg/altbeacon/beacon/BeaconDataNotifier;)V");
		JValue* __args = stackalloc JValue [2];
		__args [0] = new JValue (p0);
		__args [1] = new JValue (p1);
		// If this object is exactly the invoker type, the call dispatches virtually. For a managed
		// subclass, it calls the method as found on ThresholdClass without virtual dispatch.
		if (GetType () == ThresholdType)
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_requestBeaconData_Lorg_altbeacon_beacon_Beacon_Lorg_altbeacon_beacon_BeaconDataNotifier_, __args);
		else
			JNIEnv.CallNonvirtualVoidMethod  (((global::Java.Lang.Object) this).Handle, ThresholdClass, id_requestBeaconData_Lorg_altbeacon_beacon_Beacon_Lorg_altbeacon_beacon_BeaconDataNotifier_, __args);
		// The JValue array holds only raw handles, so the wrappers are kept alive until the JNI
		// call has returned.
		GC.KeepAlive (p0);
		GC.KeepAlive (p1);
	}

}
