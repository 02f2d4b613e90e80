/*
 * Lets managed code call beaconDataUpdate on a Java object that implements
 * org.altbeacon.beacon.BeaconDataNotifier. It also lets Java deliver that callback to a managed
 * IBeaconDataNotifier through the static n_BeaconDataUpdate callback. Construction checks the
 * handle against the interface class and holds a global reference to the object's own class. The
 * one method looks up its ID from that class on the first call and caches it. Dispose deletes the
 * global reference, which the instance owns.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace AltBeacon.Beacon;

  [global::Android.Runtime.Register("org/altbeacon/beacon/BeaconDataNotifier", DoNotGenerateAcw=true)]
  internal class IBeaconDataNotifierInvoker : global::Java.Lang.Object, global::AltBeacon.Beacon.IBeaconDataNotifier {

	/// <summary>
	/// java_class_ref, read from these members, is the interface class and is used only by
	/// Validate. class_ref below is the concrete class used for method lookup.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("org/altbeacon/beacon/BeaconDataNotifier", typeof (IBeaconDataNotifierInvoker));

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

	public static IBeaconDataNotifier? GetObject (nint handle, JniHandleOwnership transfer)
	{
		return global::Java.Lang.Object.GetObject<IBeaconDataNotifier> (handle, transfer);
	}

	/// <summary>
	/// Runs before the base constructor. A handle to, say, a java.lang.String would throw
	/// InvalidCastException naming java.lang.String and the expected interface.
	/// </summary>
	static nint Validate (nint handle)
	{
		if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
			throw new InvalidCastException (global::System.String.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
			                                                   JNIEnv.GetClassNameFromInstance (handle), "org.altbeacon.beacon.BeaconDataNotifier"));
		return handle;
	}

	protected override void Dispose (bool disposing)
	{
		// The guard and the reset together stop a repeated Dispose from freeing the same global
		// reference twice.
		if (this.class_ref != IntPtr.Zero)
			JNIEnv.DeleteGlobalRef (this.class_ref);
		this.class_ref = IntPtr.Zero;
		base.Dispose (disposing);
	}

	/// <summary>
	/// The local class reference from GetObjectClass is promoted to a global one, so that
	/// ThresholdClass and method lookups stay usable past this JNI frame. The local copy is then
	/// dropped.
	/// </summary>
	public IBeaconDataNotifierInvoker (nint handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
	{
		IntPtr local_ref = JNIEnv.GetObjectClass (this.Handle);
		this.class_ref = JNIEnv.NewGlobalRef (local_ref);
		JNIEnv.DeleteLocalRef (local_ref);
	}


	static Delegate? cb_beaconDataUpdate_Lorg_altbeacon_beacon_Beacon_Lorg_altbeacon_beacon_BeaconData_Lorg_altbeacon_beacon_client_DataProviderException_;
#pragma warning disable 0169
	/// <summary>
	/// Creates the delegate for Java's beaconDataUpdate once and caches it. The method name has to
	/// stay equal to the handler string in IBeaconDataNotifier's Register attribute.
	/// </summary>
	static Delegate GetBeaconDataUpdate_Lorg_altbeacon_beacon_Beacon_Lorg_altbeacon_beacon_BeaconData_Lorg_altbeacon_beacon_client_DataProviderException_Handler ()
	{
		if (cb_beaconDataUpdate_Lorg_altbeacon_beacon_Beacon_Lorg_altbeacon_beacon_BeaconData_Lorg_altbeacon_beacon_client_DataProviderException_ == null)
			cb_beaconDataUpdate_Lorg_altbeacon_beacon_Beacon_Lorg_altbeacon_beacon_BeaconData_Lorg_altbeacon_beacon_client_DataProviderException_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_BeaconDataUpdate_Lorg_altbeacon_beacon_Beacon_Lorg_altbeacon_beacon_BeaconData_Lorg_altbeacon_beacon_client_DataProviderException_);
		return cb_beaconDataUpdate_Lorg_altbeacon_beacon_Beacon_Lorg_altbeacon_beacon_BeaconData_Lorg_altbeacon_beacon_client_DataProviderException_;
	}

	/// <summary>
	/// Each of the three Java references is wrapped with DoNotTransfer because the Java caller
	/// still owns it. A null reference gives a null argument.
	/// </summary>
	static void n_BeaconDataUpdate_Lorg_altbeacon_beacon_Beacon_Lorg_altbeacon_beacon_BeaconData_Lorg_altbeacon_beacon_client_DataProviderException_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
	{
		global::AltBeacon.Beacon.IBeaconDataNotifier? __this = global::Java.Lang.Object.GetObject<global::AltBeacon.Beacon.IBeaconDataNotifier> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		var p0 = (global::AltBeacon.Beacon.Beacon?) global::Java.Lang.Object.GetObject<global::AltBeacon.Beacon.Beacon> (native_p0, JniHandleOwnership.DoNotTransfer);
		var p1 = (global::AltBeacon.Beacon.IBeaconData?) global::Java.Lang.Object.GetObject<global::AltBeacon.Beacon.IBeaconData> (native_p1, JniHandleOwnership.DoNotTransfer);
		var p2 = (global::AltBeacon.Beacon.Client.DataProviderException?) global::Java.Lang.Object.GetObject<global::AltBeacon.Beacon.Client.DataProviderException> (native_p2, JniHandleOwnership.DoNotTransfer);
		__this.BeaconDataUpdate (p0, p1, p2);
	}
#pragma warning restore 0169

	IntPtr id_beaconDataUpdate_Lorg_altbeacon_beacon_Beacon_Lorg_altbeacon_beacon_BeaconData_Lorg_altbeacon_beacon_client_DataProviderException_;
	/// <summary>
	/// The JNI signature lists Beacon, BeaconData and DataProviderException in that order, matching
	/// the three JValue slots filled below.
	/// </summary>
	public unsafe void BeaconDataUpdate (global::AltBeacon.Beacon.Beacon? p0, global::AltBeacon.Beacon.IBeaconData? p1, global::AltBeacon.Beacon.Client.DataProviderException? p2)
	{
		if (id_beaconDataUpdate_Lorg_altbeacon_beacon_Beacon_Lorg_altbeacon_beacon_BeaconData_Lorg_altbeacon_beacon_client_DataProviderException_ == IntPtr.Zero)
			id_beaconDataUpdate_Lorg_altbeacon_beacon_Beacon_Lorg_altbeacon_beacon_BeaconData_Lorg_altbeacon_beacon_client_DataProviderException_ = JNIEnv.GetMethodID (class_ref, "beaconDataUpdate", "(Lorg/altbeacon/beacon/Beacon;Lorg/altbeacon/beacon/BeaconData;Lorg/altbeacon/beacon/client/DataProviderException;)V");
		JValue* __args = stackalloc JValue [3];
		__args [0] = new JValue (p0);
		__args [1] = new JValue (p1);
		__args [2] = new JValue (p2);
		// A runtime type equal to ThresholdType gets a virtual call. Any other runtime type gets a
		// nonvirtual call bound to ThresholdClass.
		if (GetType () == ThresholdType)
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_beaconDataUpdate_Lorg_altbeacon_beacon_Beacon_Lorg_altbeacon_beacon_BeaconData_Lorg_altbeacon_beacon_client_DataProviderException_, __args);
		else
			JNIEnv.CallNonvirtualVoidMethod  (((global::Java.Lang.Object) this).Handle, ThresholdClass, id_beaconDataUpdate_Lorg_altbeacon_beacon_Beacon_Lorg_altbeacon_beacon_BeaconData_Lorg_altbeacon_beacon_client_DataProviderException_, __args);
		// All three arguments are kept alive until after the call, so none of their JNI handles is
		// released while Java is using them.
		GC.KeepAlive (p0);
		GC.KeepAlive (p1);
		GC.KeepAlive (p2);
	}

}
