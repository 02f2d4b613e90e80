/*
 * Binds the Java dialog fragment class and supplies the class lookup and threshold values that
 * drive the virtual-or-nonvirtual choice in bound methods.
 */
using System;
using Android.Runtime;

namespace Com.Calrario.Materialdatetimepicker.Time {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.calrario.materialdatetimepicker.time']/class[@name='TimePickerDialog']"
	[global::Android.Runtime.Register ("com/calrario/materialdatetimepicker/time/TimePickerDialog", DoNotGenerateAcw=true)]
	public partial class TimePickerDialog : global::Android.App.DialogFragment {
		internal static IntPtr java_class_handle;
		/// <summary>
		/// FindClass fills java_class_handle on first use and returns the stored handle after that.
		/// </summary>
		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("com/calrario/materialdatetimepicker/time/TimePickerDialog", ref java_class_handle); }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// This is the type compared against GetType() in bound methods; any other result means the
		/// instance is a C# subclass.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (TimePickerDialog); }
		}

		/// <summary>
		/// The runtime uses this constructor to wrap an existing Java instance, and the transfer
		/// value says how the reference is taken over.
		/// </summary>
		protected TimePickerDialog (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
