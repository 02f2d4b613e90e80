/*
 * Maps the existing Java class TextViewWithCircularIndicator, a TextView subclass, onto a managed
 * type. It routes three Java callbacks into managed code: drawIndicator(boolean), onDraw(Canvas)
 * and setAccentColor(int, boolean). For each one, a handler getter lazily builds and caches a
 * delegate. The static n_ method behind that delegate finds the managed wrapper for the Java
 * object, converts any object arguments and forwards the call. The cached delegates and the class
 * reference are static, so every instance shares them.
 */
using System;
using Android.Runtime;

namespace Com.Calrario.Materialdatetimepicker.Date {
	[Register ("com/calrario/materialdatetimepicker/date/TextViewWithCircularIndicator", DoNotGenerateAcw=true)]
	public partial class TextViewWithCircularIndicator : Android.Widget.TextView {
		/// <summary>
		/// Reused by class_ref, so the class lookup happens only until this holds a reference.
		/// </summary>
		internal static IntPtr java_class_handle;
		static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_;
		static Delegate cb_drawIndicator_Z;
		static IntPtr id_drawIndicator_Z;
		static Delegate cb_onDraw_Landroid_graphics_Canvas_;
		static IntPtr id_onDraw_Landroid_graphics_Canvas_;
		static Delegate cb_setAccentColor_IZ;
		static IntPtr id_setAccentColor_IZ;

		/// <summary>
		/// Used when Java hands over an object that already exists. DoNotTransfer or a transfer
		/// mode here decides whether disposing the wrapper releases the reference.
		/// </summary>
		protected TextViewWithCircularIndicator (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/calrario/materialdatetimepicker/date/TextViewWithCircularIndicator", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Compared with GetType() elsewhere in the binding to tell an exact wrapper apart from a
		/// managed subclass.
		/// </summary>
		protected override Type ThresholdType {
			get { return typeof (TextViewWithCircularIndicator); }
		}

		/// <summary>
		/// The Z in the name is the JNI code for boolean, so the delegate takes a bool after the
		/// environment and object handles.
		/// </summary>
		static Delegate GetDrawIndicator_ZHandler ()
		{
			if (cb_drawIndicator_Z == null)
				cb_drawIndicator_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_DrawIndicator_Z);
			return cb_drawIndicator_Z;
		}

		/// <summary>
		/// A JNI boolean arrives already marshalled as a C# bool and is passed through unchanged.
		/// </summary>
		static void n_DrawIndicator_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			TextViewWithCircularIndicator __this = Java.Lang.Object.GetObject<TextViewWithCircularIndicator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DrawIndicator (p0);
		}

		static Delegate GetOnDraw_Landroid_graphics_Canvas_Handler ()
		{
			if (cb_onDraw_Landroid_graphics_Canvas_ == null)
				cb_onDraw_Landroid_graphics_Canvas_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnDraw_Landroid_graphics_Canvas_);
			return cb_onDraw_Landroid_graphics_Canvas_;
		}

		/// <summary>
		/// The Canvas reference is owned by the JNI call, so it is wrapped with DoNotTransfer and
		/// never released here.
		/// </summary>
		static void n_OnDraw_Landroid_graphics_Canvas_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			TextViewWithCircularIndicator __this = Java.Lang.Object.GetObject<TextViewWithCircularIndicator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Android.Graphics.Canvas p0 = Java.Lang.Object.GetObject<Android.Graphics.Canvas> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnDraw (p0);
		}

		static Delegate GetSetAccentColor_IZHandler ()
		{
			if (cb_setAccentColor_IZ == null)
				cb_setAccentColor_IZ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, bool>) n_SetAccentColor_IZ);
			return cb_setAccentColor_IZ;
		}

		/// <summary>
		/// p0 is the int and p1 the boolean from the IZ signature, and they are forwarded in that
		/// order.
		/// </summary>
		static void n_SetAccentColor_IZ (IntPtr jnienv, IntPtr native__this, int p0, bool p1)
		{
			TextViewWithCircularIndicator __this = Java.Lang.Object.GetObject<TextViewWithCircularIndicator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetAccentColor (p0, p1);
		}
	}
}
