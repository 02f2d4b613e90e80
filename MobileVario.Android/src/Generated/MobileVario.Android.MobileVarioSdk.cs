/*
 * Managed peer of the SDK class. The constructor turns its four strings into Java strings, creates
 * and binds the Java object, then frees those strings. The two methods each call one Kotlin
 * suspend function. Each one packs its arguments into a JNI argument array in the order of the
 * Java signature, calls the method nonvirtually through _members, and wraps whatever object comes
 * back. The caller supplies the continuation and must check the returned object to tell an
 * immediate answer from a suspended call.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace MobileVario.Android {

	// The Java half of the class: the SDK entry point of the Kotlin library. Its suspend functions
	// take a Kotlin continuation last and answer through it.
	[global::Android.Runtime.Register ("mobilevario/android/MobileVarioSdk", DoNotGenerateAcw=true)]
	public sealed partial class MobileVarioSdk : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("mobilevario/android/MobileVarioSdk", typeof (MobileVarioSdk));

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
		/// Wraps an existing Java object; transfer says whether this peer takes over the given
		/// reference.
		/// </summary>
		internal MobileVarioSdk (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "")]
		public unsafe MobileVarioSdk (global::Android.Content.Context context, string clientId, string apiUrl, string deviceId, string appBundleName) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V";

			// When the wrapper is already bound to a Java object, nothing is created and no
			// strings are allocated.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// Each NewString makes a JNI local reference, and all of them are freed in the finally
			// block whether or not creation succeeds.
			IntPtr native_clientId = JNIEnv.NewString (clientId);
			IntPtr native_apiUrl = JNIEnv.NewString (apiUrl);
			IntPtr native_deviceId = JNIEnv.NewString (deviceId);
			IntPtr native_appBundleName = JNIEnv.NewString (appBundleName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				// A null context reaches Java as a null reference.
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (native_clientId);
				__args [2] = new JniArgumentValue (native_apiUrl);
				__args [3] = new JniArgumentValue (native_deviceId);
				__args [4] = new JniArgumentValue (native_appBundleName);
				// SetHandle takes over the local reference from StartCreateInstance before
				// FinishCreateInstance runs.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_clientId);
				JNIEnv.DeleteLocalRef (native_apiUrl);
				JNIEnv.DeleteLocalRef (native_deviceId);
				JNIEnv.DeleteLocalRef (native_appBundleName);
				global::System.GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// Suspend function: the answer (a Boolean) comes through the continuation, unless it is
		/// returned at once.
		/// </summary>
		[Register ("hasVirtualCard", "(Ljava/lang/String;Lkotlin/coroutines/Continuation;)Ljava/lang/Object;", "")]
		public unsafe global::Java.Lang.Object HasVirtualCard (string accessToken, global::Kotlin.Coroutines.IContinuation continuation)
		{
			// The text after the dot is the JNI signature: a String and a Continuation go in and
			// an Object comes out, the shape Kotlin gives a suspend function.
			const string __id = "hasVirtualCard.(Ljava/lang/String;Lkotlin/coroutines/Continuation;)Ljava/lang/Object;";
			IntPtr native_accessToken = JNIEnv.NewString (accessToken);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_accessToken);
				__args [1] = new JniArgumentValue ((continuation == null) ? IntPtr.Zero : ((global::Java.Lang.Object) continuation).Handle);
				// This is a nonvirtual call, so the method exactly as declared on this Java class
				// runs.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				// The result is either the Boolean answer or Kotlin's COROUTINE_SUSPENDED marker,
				// and after the marker the answer arrives by resuming the continuation; the local
				// reference is handed to the wrapper.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_accessToken);
				global::System.GC.KeepAlive (continuation);
			}
		}

		/// <summary>
		/// Suspend function: the answer (a VirtualCard whose code is drawn at the size and colours
		/// given) comes through the continuation, unless it is returned at once.
		/// </summary>
		[Register ("getVirtualCard", "(Ljava/lang/String;ZIIILandroid/graphics/Bitmap$Config;Lkotlin/coroutines/Continuation;)Ljava/lang/Object;", "")]
		public unsafe global::Java.Lang.Object GetVirtualCard (string accessToken, bool transferOrCreateIfNeeded, int sizePx, int foregroundColor, int backgroundColor, global::Android.Graphics.Bitmap.Config config, global::Kotlin.Coroutines.IContinuation continuation)
		{
			const string __id = "getVirtualCard.(Ljava/lang/String;ZIIILandroid/graphics/Bitmap$Config;Lkotlin/coroutines/Continuation;)Ljava/lang/Object;";
			IntPtr native_accessToken = JNIEnv.NewString (accessToken);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [7];
				__args [0] = new JniArgumentValue (native_accessToken);
				// Arguments follow the signature ZIII: the flag as a JNI boolean, then the size
				// and both colours as 32-bit ints, in that order.
				__args [1] = new JniArgumentValue (transferOrCreateIfNeeded);
				__args [2] = new JniArgumentValue (sizePx);
				__args [3] = new JniArgumentValue (foregroundColor);
				__args [4] = new JniArgumentValue (backgroundColor);
				// Bitmap.Config is a Java enum object, so its handle is passed, and a null config
				// reaches Java as a null reference.
				__args [5] = new JniArgumentValue ((config == null) ? IntPtr.Zero : ((global::Java.Lang.Object) config).Handle);
				__args [6] = new JniArgumentValue ((continuation == null) ? IntPtr.Zero : ((global::Java.Lang.Object) continuation).Handle);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// The string is deleted only after the call, since Java reads it during the call.
				JNIEnv.DeleteLocalRef (native_accessToken);
				global::System.GC.KeepAlive (config);
				global::System.GC.KeepAlive (continuation);
			}
		}
	}
}
