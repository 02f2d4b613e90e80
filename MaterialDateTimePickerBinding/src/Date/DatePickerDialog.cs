/*
 * Managed peer for a Java DatePickerDialog fragment, together with its nested
 * OnDateChangedListener interface and that interface's invoker. The dialog resolves its Java class
 * by name through FindClass, which caches the result in java_class_handle. The invoker lets
 * managed code call onDateChanged on a Java listener. It also routes Java calls to onDateChanged
 * into a managed implementation, which it finds through the handler named in the interface
 * method's Register attribute.
 */
using System;
using Android.Runtime;

namespace Com.Calrario.Materialdatetimepicker.Date {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.calrario.materialdatetimepicker.date']/class[@name='DatePickerDialog']"
	[global::Android.Runtime.Register ("com/calrario/materialdatetimepicker/date/DatePickerDialog", DoNotGenerateAcw=true)]
	public partial class DatePickerDialog : global::Android.App.DialogFragment {
		/// <summary>
		/// Passed by reference so that FindClass can store the resolved class handle here and
		/// class_ref can reuse it.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("com/calrario/materialdatetimepicker/date/DatePickerDialog", ref java_class_handle); }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (DatePickerDialog); }
		}

		protected DatePickerDialog (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register ("com/calrario/materialdatetimepicker/date/DatePickerDialog$OnDateChangedListener", DoNotGenerateAcw=true)]
		internal partial class IOnDateChangedListenerInvoker : global::Java.Lang.Object, IOnDateChangedListener {

			/// <summary>
			/// The interface class is resolved once, when the type is initialized; Validate checks
			/// every wrapped handle against it.
			/// </summary>
			static IntPtr java_class_ref = JNIEnv.FindClass ("com/calrario/materialdatetimepicker/date/DatePickerDialog$OnDateChangedListener");
			IntPtr class_ref;

			public IOnDateChangedListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// The wrapped object's concrete class is fetched and kept as a global reference
				// for method lookups and ThresholdClass, and the local reference is freed straight
				// away.
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (IOnDateChangedListenerInvoker); }
			}

			public static new IOnDateChangedListener GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IOnDateChangedListener> (handle, transfer);
			}

			static IntPtr Validate (IntPtr handle)
			{
				// A handle that is not an OnDateChangedListener is refused before the base
				// constructor takes it.
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.calrario.materialdatetimepicker.date.DatePickerDialog.OnDateChangedListener"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				// The global class reference is released once and then zeroed, so a repeated
				// Dispose does nothing here.
				if (class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (class_ref);
				class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			static Delegate cb_onDateChanged;
#pragma warning disable 0169
			static Delegate GetOnDateChangedHandler ()
			{
				// Action<IntPtr, IntPtr> fits a Java method with no arguments: only the JNI
				// environment and the receiver are passed.
				if (cb_onDateChanged == null)
					cb_onDateChanged = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnDateChanged);
				return cb_onDateChanged;
			}

			static void n_OnDateChanged (IntPtr jnienv, IntPtr native__this)
			{
				// The receiver handle belongs to the Java caller, so DoNotTransfer leaves its
				// release to Java.
				global::Com.Calrario.Materialdatetimepicker.Date.DatePickerDialog.IOnDateChangedListener __this = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.DatePickerDialog.IOnDateChangedListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.OnDateChanged ();
			}
#pragma warning restore 0169

			IntPtr id_onDateChanged;
			public unsafe void OnDateChanged ()
			{
				// The method ID is cached on the first call; with no arguments, no argument buffer
				// is built.
				if (id_onDateChanged == IntPtr.Zero)
					id_onDateChanged = JNIEnv.GetMethodID (class_ref, "onDateChanged", "()V");
				// This is always a virtual call with no ThresholdType check, so Java dispatches to
				// the object's own implementation.
				JNIEnv.CallVoidMethod (Handle, id_onDateChanged);
			}
		}

		/// <summary>
		/// Told when the picked date changes, so the day and year lists can follow it.
		/// </summary>
		[global::Android.Runtime.Register ("com/calrario/materialdatetimepicker/date/DatePickerDialog$OnDateChangedListener", "", "Com.Calrario.Materialdatetimepicker.Date.DatePickerDialog/IOnDateChangedListenerInvoker")]
		public interface IOnDateChangedListener : IJavaObject {
			/// <summary>
			/// The handler string names GetOnDateChangedHandler on the invoker type in this
			/// assembly, which binds Java calls of onDateChanged to n_OnDateChanged.
			/// </summary>
			[global::Android.Runtime.Register ("onDateChanged", "()V", "GetOnDateChangedHandler:Com.Calrario.Materialdatetimepicker.Date.DatePickerDialog/IOnDateChangedListenerInvoker, MaterialDateTimePickerBinding")]
			void OnDateChanged ();
		}
	}
}
