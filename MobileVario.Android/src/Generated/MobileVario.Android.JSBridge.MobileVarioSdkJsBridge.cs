/*
 * Managed peer of a Java class. The constructor creates the Java object with the given Android
 * context and binds this wrapper to it. The members below tell the binding runtime which Java
 * class and managed type this peer maps to, and Java calls go through _members.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace MobileVario.Android.JSBridge {

	// The Java half of the class: the object a WebView's pages call the SDK through.
	[global::Android.Runtime.Register ("mobilevario/android/jsbridge/MobileVarioSdkJsBridge", DoNotGenerateAcw=true)]
	public sealed partial class MobileVarioSdkJsBridge : global::Java.Lang.Object {
		/// <summary>
		/// Being static readonly, this is built once for the type from the JNI class name, and __id
		/// strings are looked up through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("mobilevario/android/jsbridge/MobileVarioSdkJsBridge", typeof (MobileVarioSdkJsBridge));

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

		internal MobileVarioSdkJsBridge (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe MobileVarioSdkJsBridge (global::Android.Content.Context context) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "(Landroid/content/Context;)V";

			// A wrapper that already holds a Java handle skips creation, so no second Java object
			// is made.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// SetHandle takes over the local reference that StartCreateInstance returns before
				// FinishCreateInstance runs.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Only the raw handle crossed into Java, so the wrapper is kept reachable until
				// the call returns.
				global::System.GC.KeepAlive (context);
			}
		}
	}
}
