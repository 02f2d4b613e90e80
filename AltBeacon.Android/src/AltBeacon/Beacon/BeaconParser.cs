/*
 * Wraps the Java BeaconParser so managed code can create one and set its layout through JNI, and
 * lets Java calls to setBeaconLayout reach a managed override. All Java class and method lookups
 * go through the shared _members table. The constructor creates and binds the Java object.
 * SetBeaconLayout invokes the Java method, and the static handler builds, once, the delegate that
 * routes Java calls into n_SetBeaconLayout, which finds the managed peer and calls the virtual
 * method.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace AltBeacon.Beacon {

	// Metadata.xml XPath class reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='BeaconParser']"
	[global::Android.Runtime.Register ("org/altbeacon/beacon/BeaconParser", DoNotGenerateAcw=true)]
	public partial class BeaconParser : global::Java.Lang.Object {
		/// <summary>
		/// One table per managed type, shared by every instance; class_ref, ThresholdClass and
		/// ThresholdType all read from it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("org/altbeacon/beacon/BeaconParser", typeof (BeaconParser));

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Attaches a managed peer to a Java object that already exists; transfer says whether this
		/// peer takes over the given reference.
		/// </summary>
		protected BeaconParser (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='BeaconParser']/constructor[@name='BeaconParser' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe BeaconParser () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "()V";

			// A nonzero Handle means a Java object is already bound to this peer, so no second one
			// is created.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				// StartCreateInstance allocates the Java object and SetHandle binds it to this
				// peer before FinishCreateInstance runs the Java constructor, so the peer is bound
				// by the time that constructor executes.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			} finally {
			}
		}

		static Delegate? cb_setBeaconLayout_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetBeaconLayout_Ljava_lang_String_Handler ()
		{
			// Built on first request and kept in the static field, so later requests return the
			// same delegate.
			if (cb_setBeaconLayout_Ljava_lang_String_ == null)
				cb_setBeaconLayout_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_SetBeaconLayout_Ljava_lang_String_);
			return cb_setBeaconLayout_Ljava_lang_String_;
		}

		static IntPtr n_SetBeaconLayout_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_beaconLayout)
		{
			// The JNI references belong to the caller, hence DoNotTransfer; the result goes back
			// to Java as a new local reference.
			var __this = global::Java.Lang.Object.GetObject<global::AltBeacon.Beacon.BeaconParser> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var beaconLayout = JNIEnv.GetString (native_beaconLayout, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetBeaconLayout (beaconLayout));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Sets the byte layout that advertisements are matched and read against, and returns this
		/// parser.
		/// </summary>
		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='BeaconParser']/method[@name='setBeaconLayout' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setBeaconLayout", "(Ljava/lang/String;)Lorg/altbeacon/beacon/BeaconParser;", "GetSetBeaconLayout_Ljava_lang_String_Handler")]
		public virtual unsafe global::AltBeacon.Beacon.BeaconParser? SetBeaconLayout (string? beaconLayout)
		{
			const string __id = "setBeaconLayout.(Ljava/lang/String;)Lorg/altbeacon/beacon/BeaconParser;";
			// This local reference belongs to the method; the finally block deletes it whether the
			// call returns or throws.
			IntPtr native_beaconLayout = JNIEnv.NewString (beaconLayout);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_beaconLayout);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// TransferLocalRef hands the returned local reference to the wrapper, so it needs
				// no separate delete here.
				return global::Java.Lang.Object.GetObject<global::AltBeacon.Beacon.BeaconParser> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_beaconLayout);
			}
		}
	}
}
