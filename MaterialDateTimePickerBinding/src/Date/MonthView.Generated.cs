/*
 * Forwards calls on the MonthView wrapper, and on the invoker for its day-click listener
 * interface, to the matching Java methods through JNI. Each method looks up its Java method ID
 * once and caches it in a static field. It then packs its arguments into a stack-allocated JValue
 * array in signature order and calls the Java method on Handle. MonthView's own methods call
 * virtually when the object's runtime type is exactly ThresholdType; otherwise they call
 * non-virtually on ThresholdClass, so a managed subclass that calls the base method reaches the
 * Java implementation instead of looping back into its own override.
 */
using System;
using Android.Runtime;

namespace Com.Calrario.Materialdatetimepicker.Date {
	public abstract partial class MonthView {
		internal partial class IOnDayClickListenerInvoker {
			/// <summary>
			/// This invoker stands for a Java object that implements the listener interface. It
			/// always calls virtually, so whichever Java class implements onDayClick receives the
			/// MonthView and CalendarDay handles.
			/// </summary>
			public unsafe void OnDayClick (global::Com.Calrario.Materialdatetimepicker.Date.MonthView p0, global::Com.Calrario.Materialdatetimepicker.Date.MonthAdapter.CalendarDay p1)
			{
				// The ID is resolved against the interface's class reference on first use and kept
				// in a static field, so later clicks skip GetMethodID.
				if (id_onDayClick_Lcom_calrario_materialdatetimepicker_date_MonthView_Lcom_calrario_materialdatetimepicker_date_MonthAdapter_CalendarDay_ == IntPtr.Zero)
					id_onDayClick_Lcom_calrario_materialdatetimepicker_date_MonthView_Lcom_calrario_materialdatetimepicker_date_MonthAdapter_CalendarDay_ = JNIEnv.GetMethodID (class_ref, "onDayClick", "(Lcom/calrario/materialdatetimepicker/date/MonthView;Lcom/calrario/materialdatetimepicker/date/MonthAdapter$CalendarDay;)V");
				// There are two slots, one for each object parameter in the JNI signature; they
				// must follow the signature's order, or Java receives the arguments swapped.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				JNIEnv.CallVoidMethod (Handle, id_onDayClick_Lcom_calrario_materialdatetimepicker_date_MonthView_Lcom_calrario_materialdatetimepicker_date_MonthAdapter_CalendarDay_, __args);
			}
		}
	}

	public abstract partial class MonthView {
		/// <summary>
		/// The Register attribute ties this member to three things: the Java name, its JNI
		/// signature (a MotionEvent in, a boolean out) and the connector name the runtime uses to
		/// route Java calls into a managed override.
		/// </summary>
		[Register ("dispatchHoverEvent", "(Landroid/view/MotionEvent;)Z", "GetDispatchHoverEvent_Landroid_view_MotionEvent_Handler")]
		public virtual unsafe bool DispatchHoverEvent (global::Android.Views.MotionEvent p0)
		{
			if (id_dispatchHoverEvent_Landroid_view_MotionEvent_ == IntPtr.Zero)
				id_dispatchHoverEvent_Landroid_view_MotionEvent_ = JNIEnv.GetMethodID (class_ref, "dispatchHoverEvent", "(Landroid/view/MotionEvent;)Z");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// Worked case: for a managed class deriving from MonthView, GetType() returns that
				// subclass, which differs from ThresholdType. The else branch then runs the Java
				// dispatchHoverEvent directly; a virtual call there would come back into the
				// managed override and recurse.
				if (((object) this).GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod (Handle, id_dispatchHoverEvent_Landroid_view_MotionEvent_, __args);
				else
					return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "dispatchHoverEvent", "(Landroid/view/MotionEvent;)Z"), __args);
			} finally {
			}
		}

		/// <summary>
		/// Because this is protected, only MonthView subclasses can call or override it. The
		/// signature (Landroid/graphics/Canvas;)V takes one Canvas and returns nothing.
		/// </summary>
		[Register ("drawMonthDayLabels", "(Landroid/graphics/Canvas;)V", "GetDrawMonthDayLabels_Landroid_graphics_Canvas_Handler")]
		protected virtual unsafe void DrawMonthDayLabels (global::Android.Graphics.Canvas p0)
		{
			if (id_drawMonthDayLabels_Landroid_graphics_Canvas_ == IntPtr.Zero)
				id_drawMonthDayLabels_Landroid_graphics_Canvas_ = JNIEnv.GetMethodID (class_ref, "drawMonthDayLabels", "(Landroid/graphics/Canvas;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_drawMonthDayLabels_Landroid_graphics_Canvas_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "drawMonthDayLabels", "(Landroid/graphics/Canvas;)V"), __args);
			} finally {
			}
		}

		/// <summary>
		/// This shares the Canvas-only signature of DrawMonthDayLabels and DrawMonthTitle and
		/// differs only in the Java method name it resolves.
		/// </summary>
		[Register ("drawMonthNums", "(Landroid/graphics/Canvas;)V", "GetDrawMonthNums_Landroid_graphics_Canvas_Handler")]
		protected virtual unsafe void DrawMonthNums (global::Android.Graphics.Canvas p0)
		{
			if (id_drawMonthNums_Landroid_graphics_Canvas_ == IntPtr.Zero)
				id_drawMonthNums_Landroid_graphics_Canvas_ = JNIEnv.GetMethodID (class_ref, "drawMonthNums", "(Landroid/graphics/Canvas;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_drawMonthNums_Landroid_graphics_Canvas_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "drawMonthNums", "(Landroid/graphics/Canvas;)V"), __args);
			} finally {
			}
		}

		[Register ("drawMonthTitle", "(Landroid/graphics/Canvas;)V", "GetDrawMonthTitle_Landroid_graphics_Canvas_Handler")]
		protected virtual unsafe void DrawMonthTitle (global::Android.Graphics.Canvas p0)
		{
			if (id_drawMonthTitle_Landroid_graphics_Canvas_ == IntPtr.Zero)
				id_drawMonthTitle_Landroid_graphics_Canvas_ = JNIEnv.GetMethodID (class_ref, "drawMonthTitle", "(Landroid/graphics/Canvas;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_drawMonthTitle_Landroid_graphics_Canvas_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "drawMonthTitle", "(Landroid/graphics/Canvas;)V"), __args);
			} finally {
			}
		}

		/// <summary>
		/// (FF)I: the two floats go in as JNI float values, p0 then p1, and the Java int result is
		/// returned unchanged; the meaning of that int comes from the Java method.
		/// </summary>
		[Register ("getDayFromLocation", "(FF)I", "GetGetDayFromLocation_FFHandler")]
		public virtual unsafe int GetDayFromLocation (float p0, float p1)
		{
			if (id_getDayFromLocation_FF == IntPtr.Zero)
				id_getDayFromLocation_FF = JNIEnv.GetMethodID (class_ref, "getDayFromLocation", "(FF)I");
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				if (((object) this).GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_getDayFromLocation_FF, __args);
				else
					return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getDayFromLocation", "(FF)I"), __args);
			} finally {
			}
		}

		[Register ("getInternalDayFromLocation", "(FF)I", "GetGetInternalDayFromLocation_FFHandler")]
		protected virtual unsafe int GetInternalDayFromLocation (float p0, float p1)
		{
			if (id_getInternalDayFromLocation_FF == IntPtr.Zero)
				id_getInternalDayFromLocation_FF = JNIEnv.GetMethodID (class_ref, "getInternalDayFromLocation", "(FF)I");
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				if (((object) this).GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_getInternalDayFromLocation_FF, __args);
				else
					return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getInternalDayFromLocation", "(FF)I"), __args);
			} finally {
			}
		}

		/// <summary>
		/// (III)Z: three ints are passed in the order p0, p1, p2, and Java's boolean comes back as
		/// a C# bool.
		/// </summary>
		[Register ("isHighlighted", "(III)Z", "GetIsHighlighted_IIIHandler")]
		protected virtual unsafe bool IsHighlighted (int p0, int p1, int p2)
		{
			if (id_isHighlighted_III == IntPtr.Zero)
				id_isHighlighted_III = JNIEnv.GetMethodID (class_ref, "isHighlighted", "(III)Z");
			try {
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (p2);
				if (((object) this).GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod (Handle, id_isHighlighted_III, __args);
				else
					return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isHighlighted", "(III)Z"), __args);
			} finally {
			}
		}

		/// <summary>
		/// The CalendarDay wrapper is passed by its Java handle, so the Java side receives the
		/// object the wrapper stands for.
		/// </summary>
		[Register ("restoreAccessibilityFocus", "(Lcom/calrario/materialdatetimepicker/date/MonthAdapter$CalendarDay;)Z", "GetRestoreAccessibilityFocus_Lcom_calrario_materialdatetimepicker_date_MonthAdapter_CalendarDay_Handler")]
		public virtual unsafe bool RestoreAccessibilityFocus (global::Com.Calrario.Materialdatetimepicker.Date.MonthAdapter.CalendarDay p0)
		{
			if (id_restoreAccessibilityFocus_Lcom_calrario_materialdatetimepicker_date_MonthAdapter_CalendarDay_ == IntPtr.Zero)
				id_restoreAccessibilityFocus_Lcom_calrario_materialdatetimepicker_date_MonthAdapter_CalendarDay_ = JNIEnv.GetMethodID (class_ref, "restoreAccessibilityFocus", "(Lcom/calrario/materialdatetimepicker/date/MonthAdapter$CalendarDay;)Z");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				if (((object) this).GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod (Handle, id_restoreAccessibilityFocus_Lcom_calrario_materialdatetimepicker_date_MonthAdapter_CalendarDay_, __args);
				else
					return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "restoreAccessibilityFocus", "(Lcom/calrario/materialdatetimepicker/date/MonthAdapter$CalendarDay;)Z"), __args);
			} finally {
			}
		}

		/// <summary>
		/// IDatePickerController is an interface wrapper; JValue carries the handle of its Java
		/// implementation into setDatePickerController.
		/// </summary>
		[Register ("setDatePickerController", "(Lcom/calrario/materialdatetimepicker/date/DatePickerController;)V", "GetSetDatePickerController_Lcom_calrario_materialdatetimepicker_date_DatePickerController_Handler")]
		public virtual unsafe void SetDatePickerController (global::Com.Calrario.Materialdatetimepicker.Date.IDatePickerController p0)
		{
			if (id_setDatePickerController_Lcom_calrario_materialdatetimepicker_date_DatePickerController_ == IntPtr.Zero)
				id_setDatePickerController_Lcom_calrario_materialdatetimepicker_date_DatePickerController_ = JNIEnv.GetMethodID (class_ref, "setDatePickerController", "(Lcom/calrario/materialdatetimepicker/date/DatePickerController;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setDatePickerController_Lcom_calrario_materialdatetimepicker_date_DatePickerController_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setDatePickerController", "(Lcom/calrario/materialdatetimepicker/date/DatePickerController;)V"), __args);
			} finally {
			}
		}

		/// <summary>
		/// The JNI signature asks for a java.util.HashMap, so the managed dictionary cannot be
		/// passed as it is and must be converted first.
		/// </summary>
		[Register ("setMonthParams", "(Ljava/util/HashMap;)V", "GetSetMonthParams_Ljava_util_HashMap_Handler")]
		public virtual unsafe void SetMonthParams (System.Collections.Generic.IDictionary<string, Java.Lang.Integer> p0)
		{
			if (id_setMonthParams_Ljava_util_HashMap_ == IntPtr.Zero)
				id_setMonthParams_Ljava_util_HashMap_ = JNIEnv.GetMethodID (class_ref, "setMonthParams", "(Ljava/util/HashMap;)V");
		// The conversion runs before the try block and yields a JNI local reference to a Java map
		// built from p0; that reference belongs to this method.
		IntPtr native_p0 = global::Android.Runtime.JavaDictionary<string, Java.Lang.Integer>.ToLocalJniHandle (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setMonthParams_Ljava_util_HashMap_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setMonthParams", "(Ljava/util/HashMap;)V"), __args);
			} finally {
			// Deleting the reference in finally releases it on both the normal and the exception
			// path. Without this, each call would keep one more local reference alive until
			// control returns to Java, and repeated calls in a loop could fill the local reference
			// table.
			JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// (…OnDayClickListener;)V takes one listener object and returns nothing; the listener is
		/// passed by its Java handle like the other object arguments.
		/// </summary>
		[Register ("setOnDayClickListener", "(Lcom/calrario/materialdatetimepicker/date/MonthView$OnDayClickListener;)V", "GetSetOnDayClickListener_Lcom_calrario_materialdatetimepicker_date_MonthView_OnDayClickListener_Handler")]
		public virtual unsafe void SetOnDayClickListener (global::Com.Calrario.Materialdatetimepicker.Date.MonthView.IOnDayClickListener p0)
		{
			if (id_setOnDayClickListener_Lcom_calrario_materialdatetimepicker_date_MonthView_OnDayClickListener_ == IntPtr.Zero)
				id_setOnDayClickListener_Lcom_calrario_materialdatetimepicker_date_MonthView_OnDayClickListener_ = JNIEnv.GetMethodID (class_ref, "setOnDayClickListener", "(Lcom/calrario/materialdatetimepicker/date/MonthView$OnDayClickListener;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setOnDayClickListener_Lcom_calrario_materialdatetimepicker_date_MonthView_OnDayClickListener_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setOnDayClickListener", "(Lcom/calrario/materialdatetimepicker/date/MonthView$OnDayClickListener;)V"), __args);
			} finally {
			}
		}

		/// <summary>
		/// (I)V: the single int goes to Java as it is, with no range check on this side.
		/// </summary>
		[Register ("setSelectedDay", "(I)V", "GetSetSelectedDay_IHandler")]
		public virtual unsafe void SetSelectedDay (int p0)
		{
			if (id_setSelectedDay_I == IntPtr.Zero)
				id_setSelectedDay_I = JNIEnv.GetMethodID (class_ref, "setSelectedDay", "(I)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setSelectedDay_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setSelectedDay", "(I)V"), __args);
			} finally {
			}
		}
	}
}
