/*
 * Lets C# call five Java methods of the AM/PM circles view through JNI. Each method looks up its
 * Java method ID on first use and keeps it in a field. It then packs its arguments into a
 * stack-allocated JValue array. Finally it makes a virtual call when the object is exactly the
 * bound type, or a nonvirtual call on the bound Java class when the object is a C# subclass.
 */
using System;
using Android.Runtime;

namespace Com.Calrario.Materialdatetimepicker.Time {
	public partial class AmPmCirclesView {
		/// <summary>
		/// The Register attribute ties this member to the Java method name and its JNI signature
		/// (two floats in, an int out). It also names the connector the runtime uses when Java
		/// calls an override back into C#.
		/// </summary>
		[Register ("getIsTouchingAmOrPm", "(FF)I", "GetGetIsTouchingAmOrPm_FFHandler")]
		public virtual unsafe int GetIsTouchingAmOrPm (float p0, float p1)
		{
			// The lookup runs only while the field is still zero, so later calls reuse the first
			// result.
			if (id_getIsTouchingAmOrPm_FF == IntPtr.Zero)
				id_getIsTouchingAmOrPm_FF = JNIEnv.GetMethodID (class_ref, "getIsTouchingAmOrPm", "(FF)I");
			try {
				// The stack block lives only for this call, and its slots must follow the
				// parameter order of the (FF) signature.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				// When GetType() equals ThresholdType, the object is the binding class itself, and
				// a virtual call lets Java dispatch normally. Take a C# subclass that overrides
				// this method and calls base: a virtual call would land back in its override and
				// recurse. So the else branch calls the Java class's own implementation
				// nonvirtually, looking up its ID again on every such call.
				if (((object) this).GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_getIsTouchingAmOrPm_FF, __args);
				else
					return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getIsTouchingAmOrPm", "(FF)I"), __args);
			} finally {
			}
		}

		[Register ("initialize", "(Landroid/content/Context;Lcom/calrario/materialdatetimepicker/time/TimePickerController;I)V", "GetInitialize_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_time_TimePickerController_IHandler")]
		public virtual unsafe void Initialize (global::Android.Content.Context p0, global::Com.Calrario.Materialdatetimepicker.Time.ITimePickerController p1, int p2)
		{
			if (id_initialize_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_time_TimePickerController_I == IntPtr.Zero)
				id_initialize_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_time_TimePickerController_I = JNIEnv.GetMethodID (class_ref, "initialize", "(Landroid/content/Context;Lcom/calrario/materialdatetimepicker/time/TimePickerController;I)V");
			try {
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (p2);
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_initialize_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_time_TimePickerController_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "initialize", "(Landroid/content/Context;Lcom/calrario/materialdatetimepicker/time/TimePickerController;I)V"), __args);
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
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_onDraw_Landroid_graphics_Canvas_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onDraw", "(Landroid/graphics/Canvas;)V"), __args);
			} finally {
			}
		}

		[Register ("setAmOrPm", "(I)V", "GetSetAmOrPm_IHandler")]
		public virtual unsafe void SetAmOrPm (int p0)
		{
			if (id_setAmOrPm_I == IntPtr.Zero)
				id_setAmOrPm_I = JNIEnv.GetMethodID (class_ref, "setAmOrPm", "(I)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setAmOrPm_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setAmOrPm", "(I)V"), __args);
			} finally {
			}
		}

		[Register ("setAmOrPmPressed", "(I)V", "GetSetAmOrPmPressed_IHandler")]
		public virtual unsafe void SetAmOrPmPressed (int p0)
		{
			if (id_setAmOrPmPressed_I == IntPtr.Zero)
				id_setAmOrPmPressed_I = JNIEnv.GetMethodID (class_ref, "setAmOrPmPressed", "(I)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setAmOrPmPressed_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setAmOrPmPressed", "(I)V"), __args);
			} finally {
			}
		}
	}
}
