/*
 * Wraps a Java object that implements org.altbeacon.beacon.BeaconData so managed code can read its
 * dirty flag and coordinates, get and set string values, and request a sync. The static n_
 * callbacks are the route by which Java reaches a managed IBeaconData. Each managed-to-Java member
 * follows one pattern: it looks up a method ID against class_ref on first use and caches it per
 * instance, and it marshals arguments into a stack JValue buffer. It then calls through JNIEnv,
 * frees temporary references and keeps managed arguments alive until the call returns. The
 * constructor sets class_ref before any member can run, and Dispose frees it.
 */
using Android.Runtime;
using Java.Interop;
using System;
using AltBeacon.Beacon.Client;

namespace AltBeacon.Beacon;

  [global::Android.Runtime.Register("org/altbeacon/beacon/BeaconData", DoNotGenerateAcw=true)]
  internal class IBeaconDataInvoker : global::Java.Lang.Object, global::AltBeacon.Beacon.IBeaconData {

	/// <summary>
	/// Peer members bound to the Java interface name. Their ManagedPeerType backs ThresholdType,
	/// which Get, Set and Sync compare against GetType().
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("org/altbeacon/beacon/BeaconData", typeof (IBeaconDataInvoker));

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
	/// Global reference to the wrapped object's runtime Java class. The constructor creates it and
	/// Dispose deletes it, and every method ID in this class is looked up against it.
	/// </summary>
	IntPtr class_ref;

	public static IBeaconData? GetObject (nint handle, JniHandleOwnership transfer)
	{
		return global::Java.Lang.Object.GetObject<IBeaconData> (handle, transfer);
	}

	/// <summary>
	/// Called in the base-constructor argument, so a handle whose object is not a BeaconData fails
	/// with InvalidCastException naming both Java types before the wrapper is built.
	/// </summary>
	static nint Validate (nint handle)
	{
		if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
			throw new InvalidCastException (global::System.String.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
			                                                   JNIEnv.GetClassNameFromInstance (handle), "org.altbeacon.beacon.BeaconData"));
		return handle;
	}

	protected override void Dispose (bool disposing)
	{
		// Resetting to zero after deletion stops a second Dispose from deleting the same global
		// reference twice.
		if (this.class_ref != IntPtr.Zero)
			JNIEnv.DeleteGlobalRef (this.class_ref);
		this.class_ref = IntPtr.Zero;
		base.Dispose (disposing);
	}

	/// <summary>
	/// GetObjectClass returns a local reference that is valid only in the current JNI frame.
	/// Promoting it to a global reference lets later calls use it, and deleting the local one at
	/// once keeps the local reference table from filling.
	/// </summary>
	public IBeaconDataInvoker (nint handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
	{
		IntPtr local_ref = JNIEnv.GetObjectClass (this.Handle);
		this.class_ref = JNIEnv.NewGlobalRef (local_ref);
		JNIEnv.DeleteLocalRef (local_ref);
	}


	static Delegate? cb_isDirty;
#pragma warning disable 0169
	/// <summary>
	/// Creates the delegate for n_IsDirty once and returns the cached one after that. The method
	/// name matches the handler string in the Register attribute on IBeaconData.IsDirty, which is
	/// how the runtime finds it.
	/// </summary>
	static Delegate GetIsDirtyHandler ()
	{
		if (cb_isDirty == null)
			cb_isDirty = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsDirty);
		return cb_isDirty;
	}

	/// <summary>
	/// Runs when Java calls isDirty on a managed implementation. DoNotTransfer leaves the reference
	/// with the Java caller.
	/// </summary>
	static bool n_IsDirty (IntPtr jnienv, IntPtr native__this)
	{
		global::AltBeacon.Beacon.IBeaconData? __this = global::Java.Lang.Object.GetObject<global::AltBeacon.Beacon.IBeaconData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		return __this.IsDirty;
	}
#pragma warning restore 0169

	IntPtr id_isDirty;
	/// <summary>
	/// Unlike Get, Set and Sync, the property accessors always call virtually, with no
	/// ThresholdType check.
	/// </summary>
	public unsafe bool IsDirty {
		get {
			if (id_isDirty == IntPtr.Zero)
				id_isDirty = JNIEnv.GetMethodID (class_ref, "isDirty", "()Z");
			return JNIEnv.CallBooleanMethod (((global::Java.Lang.Object) this).Handle, id_isDirty);
		}
	}

	static Delegate? cb_getLatitude;
#pragma warning disable 0169
	static Delegate GetGetLatitudeHandler ()
	{
		if (cb_getLatitude == null)
			cb_getLatitude = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetLatitude);
		return cb_getLatitude;
	}

	/// <summary>
	/// The managed Double goes back to Java as a local JNI handle made by ToLocalJniHandle.
	/// </summary>
	static IntPtr n_GetLatitude (IntPtr jnienv, IntPtr native__this)
	{
		global::AltBeacon.Beacon.IBeaconData? __this = global::Java.Lang.Object.GetObject<global::AltBeacon.Beacon.IBeaconData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		return JNIEnv.ToLocalJniHandle (__this.Latitude);
	}
#pragma warning restore 0169

	static Delegate? cb_setLatitude_Ljava_lang_Double_;
#pragma warning disable 0169
	static Delegate GetSetLatitude_Ljava_lang_Double_Handler ()
	{
		if (cb_setLatitude_Ljava_lang_Double_ == null)
			cb_setLatitude_Ljava_lang_Double_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetLatitude_Ljava_lang_Double_);
		return cb_setLatitude_Ljava_lang_Double_;
	}

	/// <summary>
	/// Java passes a java.lang.Double reference that it still owns, so the argument is wrapped with
	/// DoNotTransfer before it is assigned.
	/// </summary>
	static void n_SetLatitude_Ljava_lang_Double_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		global::AltBeacon.Beacon.IBeaconData? __this = global::Java.Lang.Object.GetObject<global::AltBeacon.Beacon.IBeaconData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		var p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Double> (native_p0, JniHandleOwnership.DoNotTransfer);
		__this.Latitude = p0;
	}
#pragma warning restore 0169

	IntPtr id_getLatitude;
	IntPtr id_setLatitude_Ljava_lang_Double_;
	public unsafe global::Java.Lang.Double? Latitude {
		get {
			if (id_getLatitude == IntPtr.Zero)
				id_getLatitude = JNIEnv.GetMethodID (class_ref, "getLatitude", "()Ljava/lang/Double;");
			// CallObjectMethod returns a local reference. TransferLocalRef hands it to the wrapper
			// lookup, which then frees it.
			return global::Java.Lang.Object.GetObject<global::Java.Lang.Double> (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getLatitude), JniHandleOwnership.TransferLocalRef);
		}
		set {
			if (id_setLatitude_Ljava_lang_Double_ == IntPtr.Zero)
				id_setLatitude_Ljava_lang_Double_ = JNIEnv.GetMethodID (class_ref, "setLatitude", "(Ljava/lang/Double;)V");
			JValue* __args = stackalloc JValue [1];
			// JValue carries the Double's JNI handle. GC.KeepAlive after the call stops the
			// managed wrapper, and with it the handle, from being collected while Java still uses
			// it.
			__args [0] = new JValue (value);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_setLatitude_Ljava_lang_Double_, __args);
			GC.KeepAlive (value);
		}
	}

	static Delegate? cb_getLongitude;
#pragma warning disable 0169
	static Delegate GetGetLongitudeHandler ()
	{
		if (cb_getLongitude == null)
			cb_getLongitude = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetLongitude);
		return cb_getLongitude;
	}

	static IntPtr n_GetLongitude (IntPtr jnienv, IntPtr native__this)
	{
		global::AltBeacon.Beacon.IBeaconData? __this = global::Java.Lang.Object.GetObject<global::AltBeacon.Beacon.IBeaconData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		return JNIEnv.ToLocalJniHandle (__this.Longitude);
	}
#pragma warning restore 0169

	static Delegate? cb_setLongitude_Ljava_lang_Double_;
#pragma warning disable 0169
	static Delegate GetSetLongitude_Ljava_lang_Double_Handler ()
	{
		if (cb_setLongitude_Ljava_lang_Double_ == null)
			cb_setLongitude_Ljava_lang_Double_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetLongitude_Ljava_lang_Double_);
		return cb_setLongitude_Ljava_lang_Double_;
	}

	static void n_SetLongitude_Ljava_lang_Double_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		global::AltBeacon.Beacon.IBeaconData? __this = global::Java.Lang.Object.GetObject<global::AltBeacon.Beacon.IBeaconData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		var p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Double> (native_p0, JniHandleOwnership.DoNotTransfer);
		__this.Longitude = p0;
	}
#pragma warning restore 0169

	IntPtr id_getLongitude;
	IntPtr id_setLongitude_Ljava_lang_Double_;
	public unsafe global::Java.Lang.Double? Longitude {
		get {
			if (id_getLongitude == IntPtr.Zero)
				id_getLongitude = JNIEnv.GetMethodID (class_ref, "getLongitude", "()Ljava/lang/Double;");
			return global::Java.Lang.Object.GetObject<global::Java.Lang.Double> (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getLongitude), JniHandleOwnership.TransferLocalRef);
		}
		set {
			if (id_setLongitude_Ljava_lang_Double_ == IntPtr.Zero)
				id_setLongitude_Ljava_lang_Double_ = JNIEnv.GetMethodID (class_ref, "setLongitude", "(Ljava/lang/Double;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (value);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_setLongitude_Ljava_lang_Double_, __args);
			GC.KeepAlive (value);
		}
	}

	static Delegate? cb_get_Ljava_lang_String_;
#pragma warning disable 0169
	static Delegate GetGet_Ljava_lang_String_Handler ()
	{
		if (cb_get_Ljava_lang_String_ == null)
			cb_get_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_Get_Ljava_lang_String_);
		return cb_get_Ljava_lang_String_;
	}

	/// <summary>
	/// Strings cross as JNI handles. The key is copied into a managed string without taking the
	/// caller's reference, and the result goes back to Java as a fresh local reference from
	/// NewString.
	/// </summary>
	static IntPtr n_Get_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		global::AltBeacon.Beacon.IBeaconData? __this = global::Java.Lang.Object.GetObject<global::AltBeacon.Beacon.IBeaconData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		string? p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
		string? __ret = __this.Get (p0);
		return JNIEnv.NewString (__ret);
	}
#pragma warning restore 0169

	IntPtr id_get_Ljava_lang_String_;
	public unsafe string? Get (string? p0)
	{
		if (id_get_Ljava_lang_String_ == IntPtr.Zero)
			id_get_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "get", "(Ljava/lang/String;)Ljava/lang/String;");
		// NewString makes a local Java string that has to be freed after the call, which is why
		// its handle is kept in native_p0.
		IntPtr native_p0 = JNIEnv.NewString (p0);
		JValue* __args = stackalloc JValue [1];
		__args [0] = new JValue (native_p0);
		IntPtr __rm;
		// When the runtime type equals ThresholdType, the call is virtual. For any other runtime
		// type it is a nonvirtual call bound to ThresholdClass, which is class_ref.
		if (GetType () == ThresholdType)
			__rm = JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_get_Ljava_lang_String_, __args);
		else
			__rm = JNIEnv.CallNonvirtualObjectMethod  (((global::Java.Lang.Object) this).Handle, ThresholdClass, id_get_Ljava_lang_String_, __args);
		JNIEnv.DeleteLocalRef (native_p0);
		// The returned local reference is converted to a managed string and then freed through
		// TransferLocalRef.
		return global::Android.Runtime.JNIEnv.GetString (__rm, JniHandleOwnership.TransferLocalRef);
	}

	static Delegate? cb_set_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
	static Delegate GetSet_Ljava_lang_String_Ljava_lang_String_Handler ()
	{
		if (cb_set_Ljava_lang_String_Ljava_lang_String_ == null)
			cb_set_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_Set_Ljava_lang_String_Ljava_lang_String_);
		return cb_set_Ljava_lang_String_Ljava_lang_String_;
	}

	/// <summary>
	/// Both Java strings are copied into managed strings before Set runs, and neither of the
	/// caller's references is taken over.
	/// </summary>
	static void n_Set_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
	{
		global::AltBeacon.Beacon.IBeaconData? __this = global::Java.Lang.Object.GetObject<global::AltBeacon.Beacon.IBeaconData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		string? p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
		string? p1 = global::Android.Runtime.JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
		__this.Set (p0, p1);
	}
#pragma warning restore 0169

	IntPtr id_set_Ljava_lang_String_Ljava_lang_String_;
	public unsafe void Set (string? p0, string? p1)
	{
		if (id_set_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
			id_set_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "set", "(Ljava/lang/String;Ljava/lang/String;)V");
		IntPtr native_p0 = JNIEnv.NewString (p0);
		IntPtr native_p1 = JNIEnv.NewString (p1);
		JValue* __args = stackalloc JValue [2];
		__args [0] = new JValue (native_p0);
		__args [1] = new JValue (native_p1);
		if (GetType () == ThresholdType)
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_set_Ljava_lang_String_Ljava_lang_String_, __args);
		else
			JNIEnv.CallNonvirtualVoidMethod  (((global::Java.Lang.Object) this).Handle, ThresholdClass, id_set_Ljava_lang_String_Ljava_lang_String_, __args);
		// Both local strings are deleted only after the call, because Java reads them during it.
		JNIEnv.DeleteLocalRef (native_p0);
		JNIEnv.DeleteLocalRef (native_p1);
	}

	static Delegate? cb_sync_Lorg_altbeacon_beacon_BeaconDataNotifier_;
#pragma warning disable 0169
	static Delegate GetSync_Lorg_altbeacon_beacon_BeaconDataNotifier_Handler ()
	{
		if (cb_sync_Lorg_altbeacon_beacon_BeaconDataNotifier_ == null)
			cb_sync_Lorg_altbeacon_beacon_BeaconDataNotifier_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Sync_Lorg_altbeacon_beacon_BeaconDataNotifier_);
		return cb_sync_Lorg_altbeacon_beacon_BeaconDataNotifier_;
	}

	static void n_Sync_Lorg_altbeacon_beacon_BeaconDataNotifier_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		global::AltBeacon.Beacon.IBeaconData? __this = global::Java.Lang.Object.GetObject<global::AltBeacon.Beacon.IBeaconData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		// The notifier argument is wrapped as IBeaconDataNotifier. For a Java object with no
		// managed peer, the interface's Register attribute points the runtime to
		// IBeaconDataNotifierInvoker.
		var p0 = (global::AltBeacon.Beacon.IBeaconDataNotifier?) global::Java.Lang.Object.GetObject<global::AltBeacon.Beacon.IBeaconDataNotifier> (native_p0, JniHandleOwnership.DoNotTransfer);
		__this.Sync (p0);
	}
#pragma warning restore 0169

	IntPtr id_sync_Lorg_altbeacon_beacon_BeaconDataNotifier_;
	/// <summary>
	/// The notifier is passed as its JNI handle. GC.KeepAlive after the call keeps the managed
	/// wrapper, and so that handle, valid for the whole call.
	/// </summary>
	public unsafe void Sync (global::AltBeacon.Beacon.IBeaconDataNotifier? p0)
	{
		if (id_sync_Lorg_altbeacon_beacon_BeaconDataNotifier_ == IntPtr.Zero)
			id_sync_Lorg_altbeacon_beacon_BeaconDataNotifier_ = JNIEnv.GetMethodID (class_ref, "sync", "(Lorg/altbeacon/beacon/BeaconDataNotifier;)V");
		JValue* __args = stackalloc JValue [1];
		__args [0] = new JValue (p0);
		if (GetType () == ThresholdType)
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_sync_Lorg_altbeacon_beacon_BeaconDataNotifier_, __args);
		else
			JNIEnv.CallNonvirtualVoidMethod  (((global::Java.Lang.Object) this).Handle, ThresholdClass, id_sync_Lorg_altbeacon_beacon_BeaconDataNotifier_, __args);
		GC.KeepAlive (p0);
	}

}
