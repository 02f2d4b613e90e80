/*
 * Binds Java date-picker classes to managed types for Xamarin.Android. MonthViewInvoker wraps Java
 * MonthView instances under a concrete managed type, and SimpleDayPickerView resolves its Java
 * class once through JNI. When Java calls createMonthAdapter, a cached delegate routes the call
 * into the managed method, converting JNI handles to wrappers and the result back into a local
 * reference.
 */
using System;
using Android.Runtime;

namespace Com.Calrario.Materialdatetimepicker.Date	{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.calrario.materialdatetimepicker.date']/class[@name='MonthView']"
	[global::Android.Runtime.Register ("com/calrario/materialdatetimepicker/date/MonthView", DoNotGenerateAcw=true)]
	internal partial class MonthViewInvoker : MonthView {
		static IntPtr id_drawMonthDay_Landroid_graphics_Canvas_IIIIIIIII;
		/// <summary>
		/// Wraps an existing Java object handle; transfer states whether this wrapper takes
		/// ownership of that reference.
		/// </summary>
		public MonthViewInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		/// <summary>
		/// Names the managed type that the binding runtime compares with the object's actual
		/// runtime type when choosing how to dispatch calls.
		/// </summary>
		protected override Type ThresholdType {
			get { return typeof (MonthViewInvoker); }
		}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.calrario.materialdatetimepicker.date']/class[@name='SimpleDayPickerView']"
	[global::Android.Runtime.Register ("com/calrario/materialdatetimepicker/date/SimpleDayPickerView", DoNotGenerateAcw=true)]
	public partial class SimpleDayPickerView : DayPickerView {
		/// <summary>
		/// Holds the Java class reference, filled by FindClass on the first read of class_ref and
		/// reused on every later read.
		/// </summary>
		internal static IntPtr java_class_handle;
		static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_;
		static IntPtr id_ctor_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_date_DatePickerController_;
		static IntPtr id_createMonthAdapter_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_date_DatePickerController_;

		protected SimpleDayPickerView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("com/calrario/materialdatetimepicker/date/SimpleDayPickerView", ref java_class_handle); }
		}

		/// <summary>
		/// Works together with ThresholdType so that Java.Lang.Object can choose between virtual
		/// and non-virtual JNI calls.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (SimpleDayPickerView); }
		}

		static Delegate cb_createMonthAdapter_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_date_DatePickerController_;
		/// <summary>
		/// Builds the JNI-callable delegate only on the first request and keeps it in the static
		/// field, so every later request reuses that one delegate.
		/// </summary>
		static Delegate GetCreateMonthAdapter_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_date_DatePickerController_Handler ()
		{
			if (cb_createMonthAdapter_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_date_DatePickerController_ == null)
				cb_createMonthAdapter_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_date_DatePickerController_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_CreateMonthAdapter_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_date_DatePickerController_);
			return cb_createMonthAdapter_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_date_DatePickerController_;
		}

		static IntPtr n_CreateMonthAdapter_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_date_DatePickerController_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			// DoNotTransfer leaves ownership of each incoming reference with the Java caller, so
			// these wrappers do not release it.
			global::Com.Calrario.Materialdatetimepicker.Date.SimpleDayPickerView __this = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.SimpleDayPickerView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Calrario.Materialdatetimepicker.Date.IDatePickerController p1 = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.IDatePickerController> (native_p1, JniHandleOwnership.DoNotTransfer);
			// Converts the returned adapter into a new local JNI reference, which Java receives as
			// the method's result.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.CreateMonthAdapter (p0, p1));
			return __ret;
		}
	}
}
