/*
 * Binds RadialPickerLayout's Java methods for touch handling, initialize, AM/PM selection, the
 * item showing, listener registration and input enabling. It also includes an invoker that lets C#
 * call a Java implementation of the value-selected listener. The class is split over two partial
 * blocks here. Its methods share one pattern: a lazily cached JNI method ID, stack-allocated
 * arguments, and a virtual call for the exact bound type or a nonvirtual call on ThresholdClass
 * for C# subclasses. The invoker methods skip that check and always call virtually.
 */
using System;
using Android.Runtime;

namespace Com.Calrario.Materialdatetimepicker.Time {
	public partial class RadialPickerLayout {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.calrario.materialdatetimepicker.time']/class[@name='RadialPickerLayout']/method[@name='onTouch' and count(parameter)=2]"
		[Register ("onTouch", "(Landroid/view/View;Landroid/view/MotionEvent;)Z", "GetOnTouch_Landroid_view_View_Landroid_view_MotionEvent_Handler")]
		public virtual unsafe bool OnTouch (global::Android.Views.View p0, global::Android.Views.MotionEvent p1)
		{
			if (id_onTouch_Landroid_view_View_Landroid_view_MotionEvent_ == IntPtr.Zero)
				id_onTouch_Landroid_view_View_Landroid_view_MotionEvent_ = JNIEnv.GetMethodID (class_ref, "onTouch", "(Landroid/view/View;Landroid/view/MotionEvent;)Z");
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				// Take a C# subclass that overrides OnTouch and calls base: it reaches the Java
				// implementation through the nonvirtual branch instead of looping into its own
				// override. Either branch returns the Java boolean unchanged.
				if (((object) this).GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod (Handle, id_onTouch_Landroid_view_View_Landroid_view_MotionEvent_, __args);
				else
					return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onTouch", "(Landroid/view/View;Landroid/view/MotionEvent;)Z"), __args);
			} finally {
			}
		}

		internal partial class IOnValueSelectedListenerInvoker {
			/// <summary>
			/// The invoker only forwards to a Java listener object, so it uses a plain virtual call
			/// with no subclass case to route around.
			/// </summary>
			public unsafe void AdvancePicker (int p0)
			{
				if (id_advancePicker_I == IntPtr.Zero)
					id_advancePicker_I = JNIEnv.GetMethodID (class_ref, "advancePicker", "(I)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallVoidMethod (Handle, id_advancePicker_I, __args);
			}

			/// <summary>
			/// The Timepoint goes across JNI as its Java handle, carried in a single JValue slot.
			/// </summary>
			public unsafe void OnValueSelected (global::Com.Calrario.Materialdatetimepicker.Time.Timepoint p0)
			{
				if (id_onValueSelected_Lcom_calrario_materialdatetimepicker_time_Timepoint_ == IntPtr.Zero)
					id_onValueSelected_Lcom_calrario_materialdatetimepicker_time_Timepoint_ = JNIEnv.GetMethodID (class_ref, "onValueSelected", "(Lcom/calrario/materialdatetimepicker/time/Timepoint;)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallVoidMethod (Handle, id_onValueSelected_Lcom_calrario_materialdatetimepicker_time_Timepoint_, __args);
			}
		}
	}

	public partial class RadialPickerLayout {
		/// <summary>
		/// The JNI signature lists a Context, a TimePickerDialog, a Timepoint and a boolean (Z),
		/// and the four JValue slots below must keep that order.
		/// </summary>
		[Register ("initialize", "(Landroid/content/Context;Lcom/calrario/materialdatetimepicker/time/TimePickerDialog;Lcom/calrario/materialdatetimepicker/time/Timepoint;Z)V", "GetInitialize_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_time_TimePickerDialog_Lcom_calrario_materialdatetimepicker_time_Timepoint_ZHandler")]
		public virtual unsafe void Initialize (global::Android.Content.Context p0, global::Com.Calrario.Materialdatetimepicker.Time.TimePickerDialog p1, global::Com.Calrario.Materialdatetimepicker.Time.Timepoint p2, bool p3)
		{
			if (id_initialize_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_time_TimePickerDialog_Lcom_calrario_materialdatetimepicker_time_Timepoint_Z == IntPtr.Zero)
				id_initialize_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_time_TimePickerDialog_Lcom_calrario_materialdatetimepicker_time_Timepoint_Z = JNIEnv.GetMethodID (class_ref, "initialize", "(Landroid/content/Context;Lcom/calrario/materialdatetimepicker/time/TimePickerDialog;Lcom/calrario/materialdatetimepicker/time/Timepoint;Z)V");
			try {
				// There is one slot per parameter; the C# bool in the last slot becomes a JNI
				// jboolean through its JValue.
				JValue* __args = stackalloc JValue [4];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (p2);
				__args [3] = new JValue (p3);
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_initialize_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_time_TimePickerDialog_Lcom_calrario_materialdatetimepicker_time_Timepoint_Z, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "initialize", "(Landroid/content/Context;Lcom/calrario/materialdatetimepicker/time/TimePickerDialog;Lcom/calrario/materialdatetimepicker/time/Timepoint;Z)V"), __args);
			} finally {
			}
		}

		/// <summary>
		/// The Java name matches the AM/PM circles view's method, but the ID here is resolved
		/// against this class's class_ref, so each class keeps its own ID.
		/// </summary>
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

		/// <summary>
		/// (IZ)V means an int and then a boolean, with no return value; swapping the two JValue
		/// slots would not match the signature.
		/// </summary>
		[Register ("setCurrentItemShowing", "(IZ)V", "GetSetCurrentItemShowing_IZHandler")]
		public virtual unsafe void SetCurrentItemShowing (int p0, bool p1)
		{
			if (id_setCurrentItemShowing_IZ == IntPtr.Zero)
				id_setCurrentItemShowing_IZ = JNIEnv.GetMethodID (class_ref, "setCurrentItemShowing", "(IZ)V");
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				// The nonvirtual branch looks up its method ID on every call because it does not
				// cache it, so calls from subclasses pay an extra lookup each time.
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setCurrentItemShowing_IZ, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setCurrentItemShowing", "(IZ)V"), __args);
			} finally {
			}
		}

		/// <summary>
		/// The listener is passed to Java as its object handle. The signature names the nested Java
		/// type RadialPickerLayout$OnValueSelectedListener, using the $ form JNI uses for inner
		/// classes.
		/// </summary>
		[Register ("setOnValueSelectedListener", "(Lcom/calrario/materialdatetimepicker/time/RadialPickerLayout$OnValueSelectedListener;)V", "GetSetOnValueSelectedListener_Lcom_calrario_materialdatetimepicker_time_RadialPickerLayout_OnValueSelectedListener_Handler")]
		public virtual unsafe void SetOnValueSelectedListener (global::Com.Calrario.Materialdatetimepicker.Time.RadialPickerLayout.IOnValueSelectedListener p0)
		{
			if (id_setOnValueSelectedListener_Lcom_calrario_materialdatetimepicker_time_RadialPickerLayout_OnValueSelectedListener_ == IntPtr.Zero)
				id_setOnValueSelectedListener_Lcom_calrario_materialdatetimepicker_time_RadialPickerLayout_OnValueSelectedListener_ = JNIEnv.GetMethodID (class_ref, "setOnValueSelectedListener", "(Lcom/calrario/materialdatetimepicker/time/RadialPickerLayout$OnValueSelectedListener;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setOnValueSelectedListener_Lcom_calrario_materialdatetimepicker_time_RadialPickerLayout_OnValueSelectedListener_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setOnValueSelectedListener", "(Lcom/calrario/materialdatetimepicker/time/RadialPickerLayout$OnValueSelectedListener;)V"), __args);
			} finally {
			}
		}

		/// <summary>
		/// (Z)Z takes a boolean and returns one, and both branches return the JNI call's result
		/// directly, so whatever the Java method reports reaches the caller.
		/// </summary>
		[Register ("trySettingInputEnabled", "(Z)Z", "GetTrySettingInputEnabled_ZHandler")]
		public virtual unsafe bool TrySettingInputEnabled (bool p0)
		{
			if (id_trySettingInputEnabled_Z == IntPtr.Zero)
				id_trySettingInputEnabled_Z = JNIEnv.GetMethodID (class_ref, "trySettingInputEnabled", "(Z)Z");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				if (((object) this).GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod (Handle, id_trySettingInputEnabled_Z, __args);
				else
					return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "trySettingInputEnabled", "(Z)Z"), __args);
			} finally {
			}
		}
	}
}
