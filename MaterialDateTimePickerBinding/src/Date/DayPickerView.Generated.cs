/*
 * Managed entry points for methods of the Java DayPickerView and its nested ScrollStateRunnable,
 * each calling the matching Java method on the wrapped object. Every method follows one pattern.
 * First it resolves the Java method ID against class_ref once and caches it in a field. Then it
 * packs the arguments into a stack buffer of JValue in Java parameter order. Finally it makes a
 * virtual call when the object is exactly ThresholdType, or a nonvirtual call on ThresholdClass
 * otherwise. The Register attributes name handler getters through which Java calls to these
 * methods reach managed overrides.
 */
using System;
using Android.Runtime;

namespace Com.Calrario.Materialdatetimepicker.Date {
	public abstract partial class DayPickerView {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.calrario.materialdatetimepicker.date']/class[@name='DayPickerView']/method[@name='onScroll' and count(parameter)=4]"
		[Register ("onScroll", "(Landroid/widget/AbsListView;III)V", "GetOnScroll_Landroid_widget_AbsListView_IIIHandler")]
		public virtual unsafe void OnScroll (global::Android.Widget.AbsListView p0, int p1, int p2, int p3)
		{
			// A zero field means the ID has not been looked up yet; after the first call the
			// cached value is reused.
			if (id_onScroll_Landroid_widget_AbsListView_III == IntPtr.Zero)
				id_onScroll_Landroid_widget_AbsListView_III = JNIEnv.GetMethodID (class_ref, "onScroll", "(Landroid/widget/AbsListView;III)V");
			try {
				// Four slots in Java parameter order: the list view first, then the three ints,
				// passed unchanged.
				JValue* __args = stackalloc JValue [4];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (p2);
				__args [3] = new JValue (p3);
				// For the peer type itself, a virtual call lets Java choose the implementation.
				// For a managed subclass, the Java method of ThresholdClass is called
				// nonvirtually, so the call does not dispatch back into the subclass's managed
				// override and loop.
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_onScroll_Landroid_widget_AbsListView_III, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onScroll", "(Landroid/widget/AbsListView;III)V"), __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.calrario.materialdatetimepicker.date']/class[@name='DayPickerView']/method[@name='onScrollStateChanged' and count(parameter)=2]"
		[Register ("onScrollStateChanged", "(Landroid/widget/AbsListView;I)V", "GetOnScrollStateChanged_Landroid_widget_AbsListView_IHandler")]
		public virtual unsafe void OnScrollStateChanged (global::Android.Widget.AbsListView p0, [global::Android.Runtime.GeneratedEnum] global::Android.Widget.ScrollState p1)
		{
			// The method ID is resolved against class_ref on the first call and reused after that.
			if (id_onScrollStateChanged_Landroid_widget_AbsListView_I == IntPtr.Zero)
				id_onScrollStateChanged_Landroid_widget_AbsListView_I = JNIEnv.GetMethodID (class_ref, "onScrollStateChanged", "(Landroid/widget/AbsListView;I)V");
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				// The ScrollState enum is cast to its underlying int because the Java signature
				// takes an int.
				__args [1] = new JValue ((int) p1);
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_onScrollStateChanged_Landroid_widget_AbsListView_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onScrollStateChanged", "(Landroid/widget/AbsListView;I)V"), __args);
			} finally {
			}
		}
	}

	public abstract partial class DayPickerView {
		[Register ("goTo", "(Lcom/calrario/materialdatetimepicker/date/MonthAdapter$CalendarDay;ZZZ)Z", "GetGoTo_Lcom_calrario_materialdatetimepicker_date_MonthAdapter_CalendarDay_ZZZHandler")]
		public virtual unsafe bool GoTo (global::Com.Calrario.Materialdatetimepicker.Date.MonthAdapter.CalendarDay p0, bool p1, bool p2, bool p3)
		{
			// The goTo ID is cached like the others; its signature takes a CalendarDay and three
			// booleans and returns a boolean.
			if (id_goTo_Lcom_calrario_materialdatetimepicker_date_MonthAdapter_CalendarDay_ZZZ == IntPtr.Zero)
				id_goTo_Lcom_calrario_materialdatetimepicker_date_MonthAdapter_CalendarDay_ZZZ = JNIEnv.GetMethodID (class_ref, "goTo", "(Lcom/calrario/materialdatetimepicker/date/MonthAdapter$CalendarDay;ZZZ)Z");
			try {
				JValue* __args = stackalloc JValue [4];
				__args [0] = new JValue (p0);
				// The three bool flags go into JValue slots as Java booleans, in the same order as
				// the Java parameters.
				__args [1] = new JValue (p1);
				__args [2] = new JValue (p2);
				__args [3] = new JValue (p3);
				// Both branches return the Java boolean result directly, so the caller gets
				// whatever the Java goTo returns.
				if (((object) this).GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod (Handle, id_goTo_Lcom_calrario_materialdatetimepicker_date_MonthAdapter_CalendarDay_ZZZ, __args);
				else
					return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "goTo", "(Lcom/calrario/materialdatetimepicker/date/MonthAdapter$CalendarDay;ZZZ)Z"), __args);
			} finally {
			}
		}

		[Register ("init", "(Landroid/content/Context;)V", "GetInit_Landroid_content_Context_Handler")]
		public virtual unsafe void Init (global::Android.Content.Context p0)
		{
			// The Init method ID is resolved once; its only argument is an Android Context, passed
			// by its Java handle.
			if (id_init_Landroid_content_Context_ == IntPtr.Zero)
				id_init_Landroid_content_Context_ = JNIEnv.GetMethodID (class_ref, "init", "(Landroid/content/Context;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// The same dispatch rule applies: virtual for the exact peer type, nonvirtual on
				// ThresholdClass for a managed subclass.
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_init_Landroid_content_Context_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "init", "(Landroid/content/Context;)V"), __args);
			} finally {
			}
		}

		[Register ("postSetSelection", "(I)V", "GetPostSetSelection_IHandler")]
		public virtual unsafe void PostSetSelection (int p0)
		{
			// PostSetSelection takes a single int, which is passed unchanged in a one-slot buffer.
			if (id_postSetSelection_I == IntPtr.Zero)
				id_postSetSelection_I = JNIEnv.GetMethodID (class_ref, "postSetSelection", "(I)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// A virtual call for the exact type; otherwise a nonvirtual call, with the ID
				// looked up again on ThresholdClass.
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_postSetSelection_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "postSetSelection", "(I)V"), __args);
			} finally {
			}
		}

		[Register ("setController", "(Lcom/calrario/materialdatetimepicker/date/DatePickerController;)V", "GetSetController_Lcom_calrario_materialdatetimepicker_date_DatePickerController_Handler")]
		public virtual unsafe void SetController (global::Com.Calrario.Materialdatetimepicker.Date.IDatePickerController p0)
		{
			// The controller is an interface type, and JValue passes the Java handle behind it.
			if (id_setController_Lcom_calrario_materialdatetimepicker_date_DatePickerController_ == IntPtr.Zero)
				id_setController_Lcom_calrario_materialdatetimepicker_date_DatePickerController_ = JNIEnv.GetMethodID (class_ref, "setController", "(Lcom/calrario/materialdatetimepicker/date/DatePickerController;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// The nonvirtual branch keeps a managed subclass from being called again through
				// its own override.
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setController_Lcom_calrario_materialdatetimepicker_date_DatePickerController_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setController", "(Lcom/calrario/materialdatetimepicker/date/DatePickerController;)V"), __args);
			} finally {
			}
		}

		[Register ("setMonthDisplayed", "(Lcom/calrario/materialdatetimepicker/date/MonthAdapter$CalendarDay;)V", "GetSetMonthDisplayed_Lcom_calrario_materialdatetimepicker_date_MonthAdapter_CalendarDay_Handler")]
		protected virtual unsafe void SetMonthDisplayed (global::Com.Calrario.Materialdatetimepicker.Date.MonthAdapter.CalendarDay p0)
		{
			// The ID is cached on first use; the one argument is a CalendarDay, passed by its Java
			// handle.
			if (id_setMonthDisplayed_Lcom_calrario_materialdatetimepicker_date_MonthAdapter_CalendarDay_ == IntPtr.Zero)
				id_setMonthDisplayed_Lcom_calrario_materialdatetimepicker_date_MonthAdapter_CalendarDay_ = JNIEnv.GetMethodID (class_ref, "setMonthDisplayed", "(Lcom/calrario/materialdatetimepicker/date/MonthAdapter$CalendarDay;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// The dispatch follows the same exact-type check as the public methods above.
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setMonthDisplayed_Lcom_calrario_materialdatetimepicker_date_MonthAdapter_CalendarDay_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setMonthDisplayed", "(Lcom/calrario/materialdatetimepicker/date/MonthAdapter$CalendarDay;)V"), __args);
			} finally {
			}
		}
	}

	public abstract partial class DayPickerView {
		protected internal partial class ScrollStateRunnable {
			[Register ("doScrollStateChange", "(Landroid/widget/AbsListView;I)V", "GetDoScrollStateChange_Landroid_widget_AbsListView_IHandler")]
			public virtual unsafe void DoScrollStateChange (global::Android.Widget.AbsListView p0, int p1)
			{
				// Inside the nested ScrollStateRunnable the same caching applies; the list view
				// and the int state are passed unchanged.
				if (id_doScrollStateChange_Landroid_widget_AbsListView_I == IntPtr.Zero)
					id_doScrollStateChange_Landroid_widget_AbsListView_I = JNIEnv.GetMethodID (class_ref, "doScrollStateChange", "(Landroid/widget/AbsListView;I)V");
				try {
					JValue* __args = stackalloc JValue [2];
					__args [0] = new JValue (p0);
					__args [1] = new JValue (p1);
					// A virtual call for the exact type; for a subclass, a nonvirtual call on
					// ThresholdClass, with the ID resolved on each call.
					if (((object) this).GetType () == ThresholdType)
						JNIEnv.CallVoidMethod (Handle, id_doScrollStateChange_Landroid_widget_AbsListView_I, __args);
					else
						JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "doScrollStateChange", "(Landroid/widget/AbsListView;I)V"), __args);
				} finally {
				}
			}
		}
	}
}
