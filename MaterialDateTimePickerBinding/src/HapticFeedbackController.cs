/*
 * Maps the existing Java class HapticFeedbackController onto a managed type and exposes its start,
 * stop and tryVibrate methods. Each method works in both directions. The managed method caches a
 * JNI method ID and calls into Java, and a handler getter supplies a cached delegate so that Java
 * calls can reach a managed override. Each invoker calls virtually for an exact wrapper and
 * nonvirtually on the Java class for a managed subclass, so an override that calls the base method
 * reaches Java instead of itself.
 */
using System;
using Android.Runtime;

namespace Com.Calrario.Materialdatetimepicker {
	[Register ("com/calrario/materialdatetimepicker/HapticFeedbackController", DoNotGenerateAcw=true)]
	public class HapticFeedbackController : Java.Lang.Object {
		/// <summary>
		/// Cached global class reference used by every method lookup in this class.
		/// </summary>
		internal static IntPtr java_class_handle;
		static IntPtr id_ctor_Landroid_content_Context_;
		static Delegate cb_start;
		static IntPtr id_start;
		static Delegate cb_stop;
		static IntPtr id_stop;
		static Delegate cb_tryVibrate;
		static IntPtr id_tryVibrate;

		/// <summary>
		/// Wraps a HapticFeedbackController instance that already exists in Java.
		/// </summary>
		protected HapticFeedbackController (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/calrario/materialdatetimepicker/HapticFeedbackController", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (HapticFeedbackController); }
		}

		/// <summary>
		/// Creates the start delegate the first time it is requested and returns the same one
		/// afterwards.
		/// </summary>
		static Delegate GetStartHandler ()
		{
			if (cb_start == null)
				cb_start = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Start);
			return cb_start;
		}

		/// <summary>
		/// Finds the managed wrapper for the Java object without taking over its reference, then
		/// runs Start on it.
		/// </summary>
		static void n_Start (IntPtr jnienv, IntPtr native__this)
		{
			HapticFeedbackController __this = Java.Lang.Object.GetObject<HapticFeedbackController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Start ();
		}

		/// <summary>
		/// The ()V descriptor means a method with no parameters and no return value. The method ID
		/// is looked up once, then reused.
		/// </summary>
		[Register ("start", "()V", "GetStartHandler")]
		public virtual void Start ()
		{
			if (id_start == IntPtr.Zero)
				id_start = JNIEnv.GetMethodID (class_ref, "start", "()V");
			try {
				// For a managed subclass, a virtual call would return through GetStartHandler into
				// the override and repeat without end. The nonvirtual call goes straight to the
				// Java implementation.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_start);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "start", "()V"));
			} finally {
			}
		}

		static Delegate GetStopHandler ()
		{
			if (cb_stop == null)
				cb_stop = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Stop);
			return cb_stop;
		}

		static void n_Stop (IntPtr jnienv, IntPtr native__this)
		{
			HapticFeedbackController __this = Java.Lang.Object.GetObject<HapticFeedbackController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Stop ();
		}

		/// <summary>
		/// Follows the same pattern as Start: a cached ID for a virtual call, and a fresh lookup on
		/// ThresholdClass for the nonvirtual path.
		/// </summary>
		[Register ("stop", "()V", "GetStopHandler")]
		public virtual void Stop ()
		{
			if (id_stop == IntPtr.Zero)
				id_stop = JNIEnv.GetMethodID (class_ref, "stop", "()V");
			try {
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_stop);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "stop", "()V"));
			} finally {
			}
		}

		static Delegate GetTryVibrateHandler ()
		{
			if (cb_tryVibrate == null)
				cb_tryVibrate = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_TryVibrate);
			return cb_tryVibrate;
		}

		static void n_TryVibrate (IntPtr jnienv, IntPtr native__this)
		{
			HapticFeedbackController __this = Java.Lang.Object.GetObject<HapticFeedbackController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.TryVibrate ();
		}

		/// <summary>
		/// Uses the same lookup and dispatch as Start and Stop, with no arguments and no return
		/// value.
		/// </summary>
		[Register ("tryVibrate", "()V", "GetTryVibrateHandler")]
		public virtual void TryVibrate ()
		{
			if (id_tryVibrate == IntPtr.Zero)
				id_tryVibrate = JNIEnv.GetMethodID (class_ref, "tryVibrate", "()V");
			try {
				// The exact type gets a virtual call, and a managed subclass gets a nonvirtual
				// call to the Java tryVibrate.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_tryVibrate);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "tryVibrate", "()V"));
			} finally {
			}
		}
	}
}
