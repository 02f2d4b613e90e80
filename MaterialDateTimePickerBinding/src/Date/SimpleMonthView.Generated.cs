/*
 * Binds drawMonthDay, a Java method taking a Canvas and nine ints, on SimpleMonthView and on
 * MonthViewInvoker. SimpleMonthView overrides the managed MonthView member and chooses virtual or
 * non-virtual dispatch by comparing its runtime type with ThresholdType. MonthViewInvoker stands
 * in for Java MonthView objects that have no more specific managed type, and it always calls
 * virtually.
 */
using System;
using Android.Runtime;

namespace Com.Calrario.Materialdatetimepicker.Date {
	public partial class SimpleMonthView {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.calrario.materialdatetimepicker.date']/class[@name='SimpleMonthView']/method[@name='drawMonthDay' and count(parameter)=10]"
		[Register ("drawMonthDay", "(Landroid/graphics/Canvas;IIIIIIIII)V", "GetDrawMonthDay_Landroid_graphics_Canvas_IIIIIIIIIHandler")]
		public override unsafe void DrawMonthDay (global::Android.Graphics.Canvas p0, int p1, int p2, int p3, int p4, int p5, int p6, int p7, int p8, int p9)
		{
			if (id_drawMonthDay_Landroid_graphics_Canvas_IIIIIIIII == IntPtr.Zero)
				id_drawMonthDay_Landroid_graphics_Canvas_IIIIIIIII = JNIEnv.GetMethodID (class_ref, "drawMonthDay", "(Landroid/graphics/Canvas;IIIIIIIII)V");
			try {
				// There are ten slots: index 0 is the Canvas and indexes 1 to 9 hold p1 to p9 in
				// order. (Landroid/graphics/Canvas;IIIIIIIII)V has exactly this layout, and since
				// all nine are ints, swapping two assignments would silently give Java the wrong
				// values.
				JValue* __args = stackalloc JValue [10];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (p2);
				__args [3] = new JValue (p3);
				__args [4] = new JValue (p4);
				__args [5] = new JValue (p5);
				__args [6] = new JValue (p6);
				__args [7] = new JValue (p7);
				__args [8] = new JValue (p8);
				__args [9] = new JValue (p9);
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_drawMonthDay_Landroid_graphics_Canvas_IIIIIIIII, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "drawMonthDay", "(Landroid/graphics/Canvas;IIIIIIIII)V"), __args);
			} finally {
			}
		}
	}

	internal partial class MonthViewInvoker {
		[Register ("drawMonthDay", "(Landroid/graphics/Canvas;IIIIIIIII)V", "GetDrawMonthDay_Landroid_graphics_Canvas_IIIIIIIIIHandler")]
		public override unsafe void DrawMonthDay (global::Android.Graphics.Canvas p0, int p1, int p2, int p3, int p4, int p5, int p6, int p7, int p8, int p9)
		{
			// Looked up on MonthView's class, so Java dispatches to the subclass's implementation.
			if (id_drawMonthDay_Landroid_graphics_Canvas_IIIIIIIII == IntPtr.Zero)
				id_drawMonthDay_Landroid_graphics_Canvas_IIIIIIIII = JNIEnv.GetMethodID (MonthView.class_ref, "drawMonthDay", "(Landroid/graphics/Canvas;IIIIIIIII)V");
			try {
				// The same ten-slot layout as in SimpleMonthView.DrawMonthDay, in the same order.
				JValue* __args = stackalloc JValue [10];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (p2);
				__args [3] = new JValue (p3);
				__args [4] = new JValue (p4);
				__args [5] = new JValue (p5);
				__args [6] = new JValue (p6);
				__args [7] = new JValue (p7);
				__args [8] = new JValue (p8);
				__args [9] = new JValue (p9);
				// The invoker makes no ThresholdType comparison; every call takes the virtual
				// path.
				JNIEnv.CallVoidMethod (Handle, id_drawMonthDay_Landroid_graphics_Canvas_IIIIIIIII, __args);
			} finally {
			}
		}
	}
}
