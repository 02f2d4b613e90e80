/*
 * Wraps a Java object implementing MonitorNotifier so managed code can call its three region
 * callbacks: DidDetermineStateForRegion, DidEnterRegion and DidExitRegion. Java calls to a managed
 * implementation come in through the matching static n_ methods. The constructor checks the handle
 * with Validate, then keeps a global reference to the object's concrete class in class_ref. Each
 * managed call resolves its Java method ID from class_ref on first use and caches it per instance.
 * Dispose deletes that reference and zeroes the field.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace AltBeacon.Beacon;

  /// <summary>
  /// Managed proxy for a Java object implementing MonitorNotifier, so managed callers can pass region events on to it.
  /// </summary>
  [global::Android.Runtime.Register("org/altbeacon/beacon/MonitorNotifier", DoNotGenerateAcw=true)]
  internal class IMonitorNotifierInvoker : global::Java.Lang.Object, global::AltBeacon.Beacon.IMonitorNotifier {

	static readonly JniPeerMembers _members = new XAPeerMembers ("org/altbeacon/beacon/MonitorNotifier", typeof (IMonitorNotifierInvoker));

	/// <summary>
	/// The MonitorNotifier interface class, consulted only by Validate; calls use the concrete
	/// class in class_ref.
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
	/// Set in the constructor, read by every method ID lookup, released and zeroed by Dispose.
	/// </summary>
	IntPtr class_ref;

	public static IMonitorNotifier? GetObject (nint handle, JniHandleOwnership transfer)
	{
		return global::Java.Lang.Object.GetObject<IMonitorNotifier> (handle, transfer);
	}

	static nint Validate (nint handle)
	{
		// Runs before the base constructor, so an object that does not implement the interface
		// throws InvalidCastException and is never wrapped.
		if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
			throw new InvalidCastException (global::System.String.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
			                                                   JNIEnv.GetClassNameFromInstance (handle), "org.altbeacon.beacon.MonitorNotifier"));
		return handle;
	}

	protected override void Dispose (bool disposing)
	{
		// The zero check and reset keep a repeated Dispose from deleting the same global reference
		// twice.
		if (this.class_ref != IntPtr.Zero)
			JNIEnv.DeleteGlobalRef (this.class_ref);
		this.class_ref = IntPtr.Zero;
		base.Dispose (disposing);
	}

	public IMonitorNotifierInvoker (nint handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
	{
		// The local class reference is promoted to a global one so it outlives the current JNI
		// frame, then deleted.
		IntPtr local_ref = JNIEnv.GetObjectClass (this.Handle);
		this.class_ref = JNIEnv.NewGlobalRef (local_ref);
		JNIEnv.DeleteLocalRef (local_ref);
	}


	static Delegate? cb_didDetermineStateForRegion_ILorg_altbeacon_beacon_Region_;
#pragma warning disable 0169
	static Delegate GetDidDetermineStateForRegion_ILorg_altbeacon_beacon_Region_Handler ()
	{
		if (cb_didDetermineStateForRegion_ILorg_altbeacon_beacon_Region_ == null)
			cb_didDetermineStateForRegion_ILorg_altbeacon_beacon_Region_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIL_V) n_DidDetermineStateForRegion_ILorg_altbeacon_beacon_Region_);
		return cb_didDetermineStateForRegion_ILorg_altbeacon_beacon_Region_;
	}

	/// <summary>
	/// The int state arrives as a plain value; only the Region is a borrowed reference, wrapped
	/// with DoNotTransfer before the managed call.
	/// </summary>
	static void n_DidDetermineStateForRegion_ILorg_altbeacon_beacon_Region_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
	{
		global::AltBeacon.Beacon.IMonitorNotifier? __this = global::Java.Lang.Object.GetObject<global::AltBeacon.Beacon.IMonitorNotifier> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		var p1 = (global::AltBeacon.Beacon.Region?) global::Java.Lang.Object.GetObject<global::AltBeacon.Beacon.Region> (native_p1, JniHandleOwnership.DoNotTransfer);
		__this.DidDetermineStateForRegion (p0, p1);
	}
#pragma warning restore 0169

	IntPtr id_didDetermineStateForRegion_ILorg_altbeacon_beacon_Region_;
	public unsafe void DidDetermineStateForRegion (int p0, global::AltBeacon.Beacon.Region? p1)
	{
		// Zero until the first call on this instance; the looked-up ID is then reused.
		if (id_didDetermineStateForRegion_ILorg_altbeacon_beacon_Region_ == IntPtr.Zero)
			id_didDetermineStateForRegion_ILorg_altbeacon_beacon_Region_ = JNIEnv.GetMethodID (class_ref, "didDetermineStateForRegion", "(ILorg/altbeacon/beacon/Region;)V");
		// Two slots in signature order: the int state, then the Region handle.
		JValue* __args = stackalloc JValue [2];
		__args [0] = new JValue (p0);
		__args [1] = new JValue (p1);
		// Exact invoker instances dispatch virtually; managed subclasses call the method as found
		// on ThresholdClass without virtual dispatch.
		if (GetType () == ThresholdType)
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_didDetermineStateForRegion_ILorg_altbeacon_beacon_Region_, __args);
		else
			JNIEnv.CallNonvirtualVoidMethod  (((global::Java.Lang.Object) this).Handle, ThresholdClass, id_didDetermineStateForRegion_ILorg_altbeacon_beacon_Region_, __args);
		// Only the Region needs keeping alive: p0 is an int copied into the argument array, while
		// p1 is passed as a raw handle.
		GC.KeepAlive (p1);
	}

	static Delegate? cb_didEnterRegion_Lorg_altbeacon_beacon_Region_;
#pragma warning disable 0169
	static Delegate GetDidEnterRegion_Lorg_altbeacon_beacon_Region_Handler ()
	{
		if (cb_didEnterRegion_Lorg_altbeacon_beacon_Region_ == null)
			cb_didEnterRegion_Lorg_altbeacon_beacon_Region_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_DidEnterRegion_Lorg_altbeacon_beacon_Region_);
		return cb_didEnterRegion_Lorg_altbeacon_beacon_Region_;
	}

	/// <summary>
	/// The Region reference belongs to the Java caller, so the wrapper does not take ownership of
	/// it.
	/// </summary>
	static void n_DidEnterRegion_Lorg_altbeacon_beacon_Region_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		global::AltBeacon.Beacon.IMonitorNotifier? __this = global::Java.Lang.Object.GetObject<global::AltBeacon.Beacon.IMonitorNotifier> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		var p0 = (global::AltBeacon.Beacon.Region?) global::Java.Lang.Object.GetObject<global::AltBeacon.Beacon.Region> (native_p0, JniHandleOwnership.DoNotTransfer);
		__this.DidEnterRegion (p0);
	}
#pragma warning restore 0169

	IntPtr id_didEnterRegion_Lorg_altbeacon_beacon_Region_;
	public unsafe void DidEnterRegion (global::AltBeacon.Beacon.Region? p0)
	{
		if (id_didEnterRegion_Lorg_altbeacon_beacon_Region_ == IntPtr.Zero)
			id_didEnterRegion_Lorg_altbeacon_beacon_Region_ = JNIEnv.GetMethodID (class_ref, "didEnterRegion", "(Lorg/altbeacon/beacon/Region;)V");
		// One slot holding the Region's raw handle.
		JValue* __args = stackalloc JValue [1];
		__args [0] = new JValue (p0);
		if (GetType () == ThresholdType)
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_didEnterRegion_Lorg_altbeacon_beacon_Region_, __args);
		else
			JNIEnv.CallNonvirtualVoidMethod  (((global::Java.Lang.Object) this).Handle, ThresholdClass, id_didEnterRegion_Lorg_altbeacon_beacon_Region_, __args);
		// Keeps the Region wrapper reachable until the JNI call returns, since the array holds
		// only its handle.
		GC.KeepAlive (p0);
	}

	static Delegate? cb_didExitRegion_Lorg_altbeacon_beacon_Region_;
#pragma warning disable 0169
	static Delegate GetDidExitRegion_Lorg_altbeacon_beacon_Region_Handler ()
	{
		if (cb_didExitRegion_Lorg_altbeacon_beacon_Region_ == null)
			cb_didExitRegion_Lorg_altbeacon_beacon_Region_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_DidExitRegion_Lorg_altbeacon_beacon_Region_);
		return cb_didExitRegion_Lorg_altbeacon_beacon_Region_;
	}

	/// <summary>
	/// Same path as DidEnterRegion: borrowed Region reference, peer lookup, then the managed call.
	/// </summary>
	static void n_DidExitRegion_Lorg_altbeacon_beacon_Region_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		global::AltBeacon.Beacon.IMonitorNotifier? __this = global::Java.Lang.Object.GetObject<global::AltBeacon.Beacon.IMonitorNotifier> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		var p0 = (global::AltBeacon.Beacon.Region?) global::Java.Lang.Object.GetObject<global::AltBeacon.Beacon.Region> (native_p0, JniHandleOwnership.DoNotTransfer);
		__this.DidExitRegion (p0);
	}
#pragma warning restore 0169

	IntPtr id_didExitRegion_Lorg_altbeacon_beacon_Region_;
	public unsafe void DidExitRegion (global::AltBeacon.Beacon.Region? p0)
	{
		// Looked up from class_ref on the first exit call and cached for this instance.
		if (id_didExitRegion_Lorg_altbeacon_beacon_Region_ == IntPtr.Zero)
			id_didExitRegion_Lorg_altbeacon_beacon_Region_ = JNIEnv.GetMethodID (class_ref, "didExitRegion", "(Lorg/altbeacon/beacon/Region;)V");
		JValue* __args = stackalloc JValue [1];
		__args [0] = new JValue (p0);
		if (GetType () == ThresholdType)
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_didExitRegion_Lorg_altbeacon_beacon_Region_, __args);
		else
			JNIEnv.CallNonvirtualVoidMethod  (((global::Java.Lang.Object) this).Handle, ThresholdClass, id_didExitRegion_Lorg_altbeacon_beacon_Region_, __args);
		// The Region wrapper stays alive until after the call, because only its raw handle was
		// passed.
		GC.KeepAlive (p0);
	}

}
