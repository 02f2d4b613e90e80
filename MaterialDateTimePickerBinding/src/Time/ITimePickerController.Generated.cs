/*
 * Wraps a Java object that implements the controller interface so that C# can call its
 * isOutOfRange and roundToNearest methods. The invoker methods cache their method IDs like the
 * class bindings do. Unlike those bindings, they make a plain virtual JNI call with no threshold
 * check.
 */
using System;
using Android.Runtime;

namespace Com.Calrario.Materialdatetimepicker.Time {
	[Register ("com/calrario/materialdatetimepicker/time/TimePickerController", "", "Com.Calrario.Materialdatetimepicker.Time.ITimePickerControllerInvoker")]
	public partial interface ITimePickerController : IJavaObject {
	}

	internal partial class ITimePickerControllerInvoker {
		public unsafe bool IsOutOfRange (Timepoint point, int index)
		{
			if (id_isOutOfRange_Lcom_calrario_materialdatetimepicker_time_Timepoint_I == IntPtr.Zero)
				id_isOutOfRange_Lcom_calrario_materialdatetimepicker_time_Timepoint_I = JNIEnv.GetMethodID (class_ref, "isOutOfRange", "(Lcom/calrario/materialdatetimepicker/time/Timepoint;I)Z");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (point);
			__args [1] = new JValue (index);
			// The trailing Z in the signature is the Java boolean that CallBooleanMethod returns
			// as a C# bool.
			return JNIEnv.CallBooleanMethod (Handle, id_isOutOfRange_Lcom_calrario_materialdatetimepicker_time_Timepoint_I, __args);
		}

		public unsafe Timepoint RoundToNearest (Timepoint time, Timepoint.TYPE type)
		{
			if (id_roundToNearest_Lcom_calrario_materialdatetimepicker_time_Timepoint_Lcom_calrario_materialdatetimepicker_time_Timepoint_TYPE_ == IntPtr.Zero)
				id_roundToNearest_Lcom_calrario_materialdatetimepicker_time_Timepoint_Lcom_calrario_materialdatetimepicker_time_Timepoint_TYPE_ = JNIEnv.GetMethodID (class_ref, "roundToNearest", "(Lcom/calrario/materialdatetimepicker/time/Timepoint;Lcom/calrario/materialdatetimepicker/time/Timepoint$TYPE;)Lcom/calrario/materialdatetimepicker/time/Timepoint;");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (time);
			__args [1] = new JValue (type);
			// The result arrives as a JNI local reference. TransferLocalRef lets GetObject wrap it
			// as a Timepoint and take over that reference, so no DeleteLocalRef is needed here.
			return global::Java.Lang.Object.GetObject<Timepoint> (JNIEnv.CallObjectMethod (Handle, id_roundToNearest_Lcom_calrario_materialdatetimepicker_time_Timepoint_Lcom_calrario_materialdatetimepicker_time_Timepoint_TYPE_, __args), JniHandleOwnership.TransferLocalRef);
		}
	}
}
