/*
 * Maps the existing Java class SimpleMonthView, a MonthView subclass, onto a managed type. It
 * routes Java calls to drawMonthDay(Canvas plus nine ints) into DrawMonthDay on the managed
 * wrapper of the calling object. The callback delegate is created once it is first requested, kept
 * in a static field and reused for all instances.
 */
using System;
using Android.Runtime;

namespace Com.Calrario.Materialdatetimepicker.Date {
	[Register ("com/calrario/materialdatetimepicker/date/SimpleMonthView", DoNotGenerateAcw=true)]
	public partial class SimpleMonthView : MonthView {
		/// <summary>
		/// Global class reference shared by every instance; FindClass fills it when class_ref is
		/// first read.
		/// </summary>
		internal static IntPtr java_class_handle;
		static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_Lcom_calrario_materialdatetimepicker_date_DatePickerController_;
		static Delegate cb_drawMonthDay_Landroid_graphics_Canvas_IIIIIIIII;
		static IntPtr id_drawMonthDay_Landroid_graphics_Canvas_IIIIIIIII;

		/// <summary>
		/// Wraps a Java-side object that already exists instead of creating a new one; transfer
		/// decides who owns the reference.
		/// </summary>
		protected SimpleMonthView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/calrario/materialdatetimepicker/date/SimpleMonthView", ref java_class_handle);
			}
		}

		/// <summary>
		/// Together with ThresholdType, this marks the Java class that the wrapper belongs to.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (SimpleMonthView); }
		}

		static Delegate GetDrawMonthDay_Landroid_graphics_Canvas_IIIIIIIIIHandler ()
		{
			if (cb_drawMonthDay_Landroid_graphics_Canvas_IIIIIIIII == null)
				cb_drawMonthDay_Landroid_graphics_Canvas_IIIIIIIII = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int, int, int, int, int, int, int, int, int>) n_DrawMonthDay_Landroid_graphics_Canvas_IIIIIIIII);
			return cb_drawMonthDay_Landroid_graphics_Canvas_IIIIIIIII;
		}

		static void n_DrawMonthDay_Landroid_graphics_Canvas_IIIIIIIII (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2, int p3, int p4, int p5, int p6, int p7, int p8, int p9)
		{
			SimpleMonthView __this = Java.Lang.Object.GetObject<SimpleMonthView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Android.Graphics.Canvas p0 = Java.Lang.Object.GetObject<Android.Graphics.Canvas> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.DrawMonthDay (p0, p1, p2, p3, p4, p5, p6, p7, p8, p9);
		}
	}
}
