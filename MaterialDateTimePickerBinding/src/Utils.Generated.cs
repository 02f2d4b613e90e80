/*
 * Calls the static Java utility tryAccessibilityAnnounce with a View and some text. It turns the
 * text into a JNI local reference for the call and deletes that reference afterwards.
 */
using System;
using Android.Runtime;

namespace Com.Calrario.Materialdatetimepicker {
	public partial class Utils {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.calrario.materialdatetimepicker']/class[@name='Utils']/method[@name='tryAccessibilityAnnounce' and count(parameter)=2 and parameter[1][@type='android.view.View'] and parameter[2][@type='java.lang.CharSequence']]"
		[Register ("tryAccessibilityAnnounce", "(Landroid/view/View;Ljava/lang/CharSequence;)V", "")]
		public static unsafe void TryAccessibilityAnnounce (global::Android.Views.View p0, global::Java.Lang.ICharSequence p1)
		{
			// A static method needs GetStaticMethodID and a call on class_ref, not on an instance
			// handle.
			if (id_tryAccessibilityAnnounce_Landroid_view_View_Ljava_lang_CharSequence_ == IntPtr.Zero)
				id_tryAccessibilityAnnounce_Landroid_view_View_Ljava_lang_CharSequence_ = JNIEnv.GetStaticMethodID (class_ref, "tryAccessibilityAnnounce", "(Landroid/view/View;Ljava/lang/CharSequence;)V");
			IntPtr native_p1 = CharSequence.ToLocalJniHandle (p1);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				JNIEnv.CallStaticVoidMethod (class_ref, id_tryAccessibilityAnnounce_Landroid_view_View_Ljava_lang_CharSequence_, __args);
			} finally {
				// This runs even if the Java call throws, so the local reference made from p1 is
				// released on every path.
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}
	}
}
