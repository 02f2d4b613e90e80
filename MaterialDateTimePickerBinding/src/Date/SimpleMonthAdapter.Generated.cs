/*
 * Binds SimpleMonthAdapter.createMonthView, which asks Java for a MonthView built from a Context
 * and returns it as a managed wrapper. The method ID is cached after the first call. The call is
 * virtual or non-virtual depending on whether the runtime type is exactly ThresholdType, and the
 * returned local reference is handed to the wrapper.
 */
using System;
using Android.Runtime;

namespace Com.Calrario.Materialdatetimepicker.Date {
	public partial class SimpleMonthAdapter {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.calrario.materialdatetimepicker.date']/class[@name='SimpleMonthAdapter']/method[@name='createMonthView' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("createMonthView", "(Landroid/content/Context;)Lcom/calrario/materialdatetimepicker/date/MonthView;", "GetCreateMonthView_Landroid_content_Context_Handler")]
		public virtual unsafe global::Com.Calrario.Materialdatetimepicker.Date.MonthView CreateMonthView (global::Android.Content.Context p0)
		{
			if (id_createMonthView_Landroid_content_Context_ == IntPtr.Zero)
				id_createMonthView_Landroid_content_Context_ = JNIEnv.GetMethodID (class_ref, "createMonthView", "(Landroid/content/Context;)Lcom/calrario/materialdatetimepicker/date/MonthView;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				IntPtr __ret;
				if (((object) this).GetType () == ThresholdType)
					__ret = JNIEnv.CallObjectMethod (Handle, id_createMonthView_Landroid_content_Context_, __args);
				else
					__ret = JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "createMonthView", "(Landroid/content/Context;)Lcom/calrario/materialdatetimepicker/date/MonthView;"), __args);
				// GetObject gives back the MonthView wrapper for the Java reference and takes over
				// the local reference, so it is not deleted here.
				return global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.MonthView> (__ret, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
	}
}
