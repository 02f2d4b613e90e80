/*
 * Wraps a Java object implementing InternalBeaconConsumer and forwards four members across JNI in
 * both directions: ApplicationContext, BindService, OnBeaconServiceConnect and UnbindService. The
 * constructor runs Validate to confirm the handle implements the interface, then keeps a global
 * reference to the object's concrete class in class_ref. Managed calls look up each Java method ID
 * from class_ref on first use and cache it in that instance's id_ field. Java calls arrive through
 * the static n_ methods, whose delegates are built once and kept in the cb_ fields, and are passed
 * on to the managed implementation. Dispose releases class_ref.
 */
using Android.Runtime;
using Java.Interop;
using System;
using Android.Content;

namespace AltBeacon.Beacon;

  /// <summary>
  /// Managed proxy for a Java object implementing InternalBeaconConsumer, the side that binds to the scanning service.
  /// </summary>
  [global::Android.Runtime.Register("org/altbeacon/beacon/InternalBeaconConsumer", DoNotGenerateAcw=true)]
  internal class IInternalBeaconConsumerInvoker : global::Java.Lang.Object, global::AltBeacon.Beacon.IInternalBeaconConsumer {

	static readonly JniPeerMembers _members = new XAPeerMembers ("org/altbeacon/beacon/InternalBeaconConsumer", typeof (IInternalBeaconConsumerInvoker));

	/// <summary>
	/// The interface's class, used only to check handles in Validate.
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
	/// Global reference owned by this instance; every method ID lookup below reads it, and Dispose
	/// releases it.
	/// </summary>
	IntPtr class_ref;

	public static IInternalBeaconConsumer? GetObject (nint handle, JniHandleOwnership transfer)
	{
		return global::Java.Lang.Object.GetObject<IInternalBeaconConsumer> (handle, transfer);
	}

	static nint Validate (nint handle)
	{
		// Evaluated before the base constructor, so a handle of the wrong type is rejected with
		// InvalidCastException before any peer is bound.
		if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
			throw new InvalidCastException (global::System.String.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
			                                                   JNIEnv.GetClassNameFromInstance (handle), "org.altbeacon.beacon.InternalBeaconConsumer"));
		return handle;
	}

	protected override void Dispose (bool disposing)
	{
		// Zeroing after the delete turns a repeated Dispose into a no-op for this reference.
		if (this.class_ref != IntPtr.Zero)
			JNIEnv.DeleteGlobalRef (this.class_ref);
		this.class_ref = IntPtr.Zero;
		base.Dispose (disposing);
	}

	public IInternalBeaconConsumerInvoker (nint handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
	{
		// The local class reference would lapse when the JNI frame ends, so a global copy is kept
		// and the local one deleted straight away.
		IntPtr local_ref = JNIEnv.GetObjectClass (this.Handle);
		this.class_ref = JNIEnv.NewGlobalRef (local_ref);
		JNIEnv.DeleteLocalRef (local_ref);
	}


	static Delegate? cb_getApplicationContext;
#pragma warning disable 0169
	static Delegate GetGetApplicationContextHandler ()
	{
		// Created once and reused for every later request, shared by all instances.
		if (cb_getApplicationContext == null)
			cb_getApplicationContext = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetApplicationContext);
		return cb_getApplicationContext;
	}

	static IntPtr n_GetApplicationContext (IntPtr jnienv, IntPtr native__this)
	{
		global::AltBeacon.Beacon.IInternalBeaconConsumer? __this = global::Java.Lang.Object.GetObject<global::AltBeacon.Beacon.IInternalBeaconConsumer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		// The managed Context goes back to Java as a new local reference, which Java then owns.
		return JNIEnv.ToLocalJniHandle (__this.ApplicationContext);
	}
#pragma warning restore 0169

	IntPtr id_getApplicationContext;
	public unsafe Context? ApplicationContext {
		get {
			// Zero means the getter has not run yet on this instance; afterwards the cached ID is
			// reused.
			if (id_getApplicationContext == IntPtr.Zero)
			id_getApplicationContext = JNIEnv.GetMethodID (class_ref, "getApplicationContext", "()Landroid/content/Context;");
			// CallObjectMethod returns a local reference; TransferLocalRef gives it to the Context
			// wrapper, so nothing is deleted here.
			return global::Java.Lang.Object.GetObject<Context> (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getApplicationContext), JniHandleOwnership.TransferLocalRef);
		}
	}

	static Delegate? cb_bindService_Landroid_content_Intent_Landroid_content_ServiceConnection_I;
#pragma warning disable 0169
	static Delegate GetBindService_Landroid_content_Intent_Landroid_content_ServiceConnection_IHandler ()
	{
		if (cb_bindService_Landroid_content_Intent_Landroid_content_ServiceConnection_I == null)
			cb_bindService_Landroid_content_Intent_Landroid_content_ServiceConnection_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLI_Z) n_BindService_Landroid_content_Intent_Landroid_content_ServiceConnection_I);
		return cb_bindService_Landroid_content_Intent_Landroid_content_ServiceConnection_I;
	}

	/// <summary>
	/// Only the Intent and the connection need wrapping, with DoNotTransfer since Java still owns
	/// them; the int p2 arrives as a plain value and the managed boolean result is returned to Java
	/// unchanged.
	/// </summary>
	static bool n_BindService_Landroid_content_Intent_Landroid_content_ServiceConnection_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, int p2)
	{
		global::AltBeacon.Beacon.IInternalBeaconConsumer? __this = global::Java.Lang.Object.GetObject<global::AltBeacon.Beacon.IInternalBeaconConsumer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		var p0 = global::Java.Lang.Object.GetObject<Intent> (native_p0, JniHandleOwnership.DoNotTransfer);
		var p1 = (IServiceConnection?) global::Java.Lang.Object.GetObject<IServiceConnection> (native_p1, JniHandleOwnership.DoNotTransfer);
		return __this.BindService (p0, p1, p2);
	}
#pragma warning restore 0169

	IntPtr id_bindService_Landroid_content_Intent_Landroid_content_ServiceConnection_I;
	public unsafe bool BindService (Intent? p0, IServiceConnection? p1, int p2)
	{
		if (id_bindService_Landroid_content_Intent_Landroid_content_ServiceConnection_I == IntPtr.Zero)
			id_bindService_Landroid_content_Intent_Landroid_content_ServiceConnection_I = JNIEnv.GetMethodID (class_ref, "bindService", "(Landroid/content/Intent;Landroid/content/ServiceConnection;I)Z");
		// Three slots, one per argument, in the order of the Java signature: Intent,
		// ServiceConnection, int.
		JValue* __args = stackalloc JValue [3];
		__args [0] = new JValue (p0);
		__args [1] = new JValue (p1);
		__args [2] = new JValue (p2);
		bool __ret;
		// An exact invoker instance dispatches virtually; a managed subclass calls the method as
		// found on ThresholdClass without virtual dispatch.
		if (GetType () == ThresholdType)
			__ret = JNIEnv.CallBooleanMethod  (((global::Java.Lang.Object) this).Handle, id_bindService_Landroid_content_Intent_Landroid_content_ServiceConnection_I, __args);
		else
			__ret = JNIEnv.CallNonvirtualBooleanMethod  (((global::Java.Lang.Object) this).Handle, ThresholdClass, id_bindService_Landroid_content_Intent_Landroid_content_ServiceConnection_I, __args);
		// JValue holds only the raw handles, so the two wrappers are kept alive past the JNI call;
		// p2 needs no such step as its value is copied.
		GC.KeepAlive (p0);
		GC.KeepAlive (p1);
		return __ret;
	}

	static Delegate? cb_onBeaconServiceConnect;
#pragma warning disable 0169
	static Delegate GetOnBeaconServiceConnectHandler ()
	{
		if (cb_onBeaconServiceConnect == null)
			cb_onBeaconServiceConnect = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnBeaconServiceConnect);
		return cb_onBeaconServiceConnect;
	}

	/// <summary>
	/// Called from Java with no arguments, so only the peer for native__this has to be looked up.
	/// </summary>
	static void n_OnBeaconServiceConnect (IntPtr jnienv, IntPtr native__this)
	{
		global::AltBeacon.Beacon.IInternalBeaconConsumer? __this = global::Java.Lang.Object.GetObject<global::AltBeacon.Beacon.IInternalBeaconConsumer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		__this.OnBeaconServiceConnect ();
	}
#pragma warning restore 0169

	IntPtr id_onBeaconServiceConnect;
	public unsafe void OnBeaconServiceConnect ()
	{
		if (id_onBeaconServiceConnect == IntPtr.Zero)
			id_onBeaconServiceConnect = JNIEnv.GetMethodID (class_ref, "onBeaconServiceConnect", "()V");
		// With no arguments there are no wrappers to keep alive after the call.
		JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onBeaconServiceConnect);
	}

	static Delegate? cb_unbindService_Landroid_content_ServiceConnection_;
#pragma warning disable 0169
	static Delegate GetUnbindService_Landroid_content_ServiceConnection_Handler ()
	{
		if (cb_unbindService_Landroid_content_ServiceConnection_ == null)
			cb_unbindService_Landroid_content_ServiceConnection_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_UnbindService_Landroid_content_ServiceConnection_);
		return cb_unbindService_Landroid_content_ServiceConnection_;
	}

	static void n_UnbindService_Landroid_content_ServiceConnection_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		global::AltBeacon.Beacon.IInternalBeaconConsumer? __this = global::Java.Lang.Object.GetObject<global::AltBeacon.Beacon.IInternalBeaconConsumer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		// The connection reference belongs to the Java caller, so it is wrapped without taking
		// ownership.
		var p0 = (IServiceConnection?) global::Java.Lang.Object.GetObject<IServiceConnection> (native_p0, JniHandleOwnership.DoNotTransfer);
		__this.UnbindService (p0);
	}
#pragma warning restore 0169

	IntPtr id_unbindService_Landroid_content_ServiceConnection_;
	public unsafe void UnbindService (IServiceConnection? p0)
	{
		if (id_unbindService_Landroid_content_ServiceConnection_ == IntPtr.Zero)
			id_unbindService_Landroid_content_ServiceConnection_ = JNIEnv.GetMethodID (class_ref, "unbindService", "(Landroid/content/ServiceConnection;)V");
		// One slot for the connection handle; the same virtual or nonvirtual choice as BindService
		// follows.
		JValue* __args = stackalloc JValue [1];
		__args [0] = new JValue (p0);
		if (GetType () == ThresholdType)
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_unbindService_Landroid_content_ServiceConnection_, __args);
		else
			JNIEnv.CallNonvirtualVoidMethod  (((global::Java.Lang.Object) this).Handle, ThresholdClass, id_unbindService_Landroid_content_ServiceConnection_, __args);
		// Keeps the connection wrapper alive until after the JNI call, since the argument array
		// holds only its raw handle.
		GC.KeepAlive (p0);
	}

}
