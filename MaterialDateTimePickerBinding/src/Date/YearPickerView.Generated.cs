/*
 * Forwards YearPickerView's item-click handler and its two posted selection methods to the Java
 * class. Each method looks up its JNI method ID once, stores it in a static field and fills a
 * stack-allocated argument array in signature order. It then calls Java virtually when the runtime
 * type is exactly ThresholdType, or non-virtually on ThresholdClass otherwise, so a managed
 * override that calls base does not loop back into itself.
 */
using System;
using Android.Runtime;

namespace Com.Calrario.Materialdatetimepicker.Date {
	public partial class YearPickerView {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.calrario.materialdatetimepicker.date']/class[@name='YearPickerView']/method[@name='onItemClick' and count(parameter)=4]"
		[Register ("onItemClick", "(Landroid/widget/AdapterView;Landroid/view/View;IJ)V", "GetOnItemClick_Landroid_widget_AdapterView_Landroid_view_View_IJHandler")]
		public virtual unsafe void OnItemClick (global::Android.Widget.AdapterView p0, global::Android.Views.View p1, int p2, long p3)
		{
			// The signature (Landroid/widget/AdapterView;Landroid/view/View;IJ)V takes two
			// objects, an int and a long, so p3 must travel as a 64-bit JNI long.
			if (id_onItemClick_Landroid_widget_AdapterView_Landroid_view_View_IJ == IntPtr.Zero)
				id_onItemClick_Landroid_widget_AdapterView_Landroid_view_View_IJ = JNIEnv.GetMethodID (class_ref, "onItemClick", "(Landroid/widget/AdapterView;Landroid/view/View;IJ)V");
			try {
				JValue* __args = stackalloc JValue [4];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (p2);
				// JValue(long) keeps all 64 bits of p3, the width that the J in the signature
				// expects.
				__args [3] = new JValue (p3);
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_onItemClick_Landroid_widget_AdapterView_Landroid_view_View_IJ, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onItemClick", "(Landroid/widget/AdapterView;Landroid/view/View;IJ)V"), __args);
			} finally {
			}
		}
	}

	public partial class YearPickerView {
		/// <summary>
		/// (I)V: the single int is forwarded as it is, with no check on this side.
		/// </summary>
		[Register ("postSetSelectionCentered", "(I)V", "GetPostSetSelectionCentered_IHandler")]
		public virtual unsafe void PostSetSelectionCentered (int p0)
		{
			if (id_postSetSelectionCentered_I == IntPtr.Zero)
				id_postSetSelectionCentered_I = JNIEnv.GetMethodID (class_ref, "postSetSelectionCentered", "(I)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_postSetSelectionCentered_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "postSetSelectionCentered", "(I)V"), __args);
			} finally {
			}
		}

		/// <summary>
		/// (II)V: p0 and p1 are sent in that order; because both are ints, swapping them would not
		/// be caught by JNI but would hand Java the wrong values.
		/// </summary>
		[Register ("postSetSelectionFromTop", "(II)V", "GetPostSetSelectionFromTop_IIHandler")]
		public virtual unsafe void PostSetSelectionFromTop (int p0, int p1)
		{
			if (id_postSetSelectionFromTop_II == IntPtr.Zero)
				id_postSetSelectionFromTop_II = JNIEnv.GetMethodID (class_ref, "postSetSelectionFromTop", "(II)V");
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_postSetSelectionFromTop_II, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "postSetSelectionFromTop", "(II)V"), __args);
			} finally {
			}
		}
	}
}
