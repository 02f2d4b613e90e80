/*
 * Lets C# call two Java methods of the circle view: initialize with a Context and a controller,
 * and onDraw with a Canvas. Both use the same JNI pattern: a lazily cached method ID,
 * stack-allocated arguments, and a virtual call for the exact bound type or a nonvirtual call on
 * ThresholdClass for C# subclasses.
 */
using System;
using Android.Runtime;

namespace Com.Calrario.Materialdatetimepicker.Time {
	public partial class CircleView {
		[Register ("initialize", "(Landroid/content/Context;Lcom/calrario/materialdatetimepicker/time/TimePickerController;)V", "GetInitialize_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_time_TimePickerController_Handler")]
		public virtual unsafe void Initialize (global::Android.Content.Context p0, global::Com.Calrario.Materialdatetimepicker.Time.ITimePickerController p1)
		{
			// The cached ID belongs to the two-argument signature; if the signature string does
			// not match the Java method, GetMethodID fails.
			if (id_initialize_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_time_TimePickerController_ == IntPtr.Zero)
				id_initialize_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_time_TimePickerController_ = JNIEnv.GetMethodID (class_ref, "initialize", "(Landroid/content/Context;Lcom/calrario/materialdatetimepicker/time/TimePickerController;)V");
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_initialize_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_time_TimePickerController_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "initialize", "(Landroid/content/Context;Lcom/calrario/materialdatetimepicker/time/TimePickerController;)V"), __args);
			} finally {
			}
		}

		[Register ("onDraw", "(Landroid/graphics/Canvas;)V", "GetOnDraw_Landroid_graphics_Canvas_Handler")]
		protected virtual unsafe void OnDraw (global::Android.Graphics.Canvas p0)
		{
			if (id_onDraw_Landroid_graphics_Canvas_ == IntPtr.Zero)
				id_onDraw_Landroid_graphics_Canvas_ = JNIEnv.GetMethodID (class_ref, "onDraw", "(Landroid/graphics/Canvas;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// For a C# subclass, the nonvirtual branch stops a base.OnDraw call inside its
				// override from re-entering that override.
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_onDraw_Landroid_graphics_Canvas_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onDraw", "(Landroid/graphics/Canvas;)V"), __args);
			} finally {
			}
		}
	}
}
