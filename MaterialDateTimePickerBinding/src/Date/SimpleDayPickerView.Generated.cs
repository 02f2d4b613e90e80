/*
 * Binds createMonthAdapter, which takes a Context and a date-picker controller and returns a Java
 * MonthAdapter, on SimpleDayPickerView and on DayPickerViewInvoker. Both pass the two arguments by
 * handle and wrap the returned Java reference in a managed MonthAdapter that takes ownership of
 * it. The SimpleDayPickerView version uses the ThresholdType check to choose between virtual and
 * non-virtual dispatch. The invoker version always calls virtually, so the Java object's own class
 * decides which implementation runs.
 */
using System;
using Android.Runtime;

namespace Com.Calrario.Materialdatetimepicker.Date {
	public partial class SimpleDayPickerView {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.calrario.materialdatetimepicker.date']/class[@name='SimpleDayPickerView']/method[@name='createMonthAdapter' and count(parameter)=2]"
		[Register ("createMonthAdapter", "(Landroid/content/Context;Lcom/calrario/materialdatetimepicker/date/DatePickerController;)Lcom/calrario/materialdatetimepicker/date/MonthAdapter;", "GetCreateMonthAdapter_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_date_DatePickerController_Handler")]
		public override unsafe global::Com.Calrario.Materialdatetimepicker.Date.MonthAdapter CreateMonthAdapter (global::Android.Content.Context p0, global::Com.Calrario.Materialdatetimepicker.Date.IDatePickerController p1)
		{
			if (id_createMonthAdapter_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_date_DatePickerController_ == IntPtr.Zero)
				id_createMonthAdapter_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_date_DatePickerController_ = JNIEnv.GetMethodID (class_ref, "createMonthAdapter", "(Landroid/content/Context;Lcom/calrario/materialdatetimepicker/date/DatePickerController;)Lcom/calrario/materialdatetimepicker/date/MonthAdapter;");
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				// This holds the raw local reference from whichever branch runs, so both branches
				// share the single wrapping step below.
				IntPtr __ret;
				if (((object) this).GetType () == ThresholdType)
					__ret = JNIEnv.CallObjectMethod (Handle, id_createMonthAdapter_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_date_DatePickerController_, __args);
				else
					__ret = JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "createMonthAdapter", "(Landroid/content/Context;Lcom/calrario/materialdatetimepicker/date/DatePickerController;)Lcom/calrario/materialdatetimepicker/date/MonthAdapter;"), __args);
				// TransferLocalRef hands the local reference to the wrapper, which releases it, so
				// this method must not delete __ret itself.
				return global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.MonthAdapter> (__ret, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
	}

	internal partial class DayPickerViewInvoker {
		/// <summary>
		/// This invoker serves DayPickerView instances whose managed type is only the abstract
		/// DayPickerView; it makes no threshold check.
		/// </summary>
		[Register ("createMonthAdapter", "(Landroid/content/Context;Lcom/calrario/materialdatetimepicker/date/DatePickerController;)Lcom/calrario/materialdatetimepicker/date/MonthAdapter;", "GetCreateMonthAdapter_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_date_DatePickerController_Handler")]
		public override unsafe global::Com.Calrario.Materialdatetimepicker.Date.MonthAdapter CreateMonthAdapter (global::Android.Content.Context p0, global::Com.Calrario.Materialdatetimepicker.Date.IDatePickerController p1)
		{
			// The ID is resolved against DayPickerView.class_ref rather than an invoker class
			// reference, so it names the abstract method and Java picks the concrete override at
			// call time.
			if (id_createMonthAdapter_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_date_DatePickerController_ == IntPtr.Zero)
				id_createMonthAdapter_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_date_DatePickerController_ = JNIEnv.GetMethodID (DayPickerView.class_ref, "createMonthAdapter", "(Landroid/content/Context;Lcom/calrario/materialdatetimepicker/date/DatePickerController;)Lcom/calrario/materialdatetimepicker/date/MonthAdapter;");
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				// The call and the wrapping happen in one expression; as above, ownership of the
				// local reference moves to the returned wrapper.
				return global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.MonthAdapter> (JNIEnv.CallObjectMethod (Handle, id_createMonthAdapter_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_date_DatePickerController_, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
	}
}
