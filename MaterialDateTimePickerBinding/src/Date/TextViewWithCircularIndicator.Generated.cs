/*
 * Forwards the indicator, drawing and accent-color methods of TextViewWithCircularIndicator to
 * their Java counterparts. Each method caches its method ID on first use. It calls virtually when
 * the runtime type is exactly ThresholdType, and otherwise calls non-virtually on ThresholdClass,
 * so a managed override calling base reaches Java rather than itself.
 */
using System;
using Android.Runtime;

namespace Com.Calrario.Materialdatetimepicker.Date {
	public partial class TextViewWithCircularIndicator {
		[Register ("drawIndicator", "(Z)V", "GetDrawIndicator_ZHandler")]
		public virtual unsafe void DrawIndicator (bool p0)
		{
			if (id_drawIndicator_Z == IntPtr.Zero)
				id_drawIndicator_Z = JNIEnv.GetMethodID (class_ref, "drawIndicator", "(Z)V");
			try {
				JValue* __args = stackalloc JValue [1];
				// The C# bool becomes a JNI boolean here, matching the Z in (Z)V.
				__args [0] = new JValue (p0);
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_drawIndicator_Z, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "drawIndicator", "(Z)V"), __args);
			} finally {
			}
		}

		/// <summary>
		/// Because this is protected virtual, a managed subclass that overrides OnDraw and calls
		/// base reaches the Java onDraw through the non-virtual branch, not its own override again.
		/// </summary>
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

		[Register ("setAccentColor", "(IZ)V", "GetSetAccentColor_IZHandler")]
		public virtual unsafe void SetAccentColor (int p0, bool p1)
		{
			if (id_setAccentColor_IZ == IntPtr.Zero)
				id_setAccentColor_IZ = JNIEnv.GetMethodID (class_ref, "setAccentColor", "(IZ)V");
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setAccentColor_IZ, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setAccentColor", "(IZ)V"), __args);
			} finally {
			}
		}
	}
}
