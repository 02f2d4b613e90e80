/*
 * Maps the existing Java class YearPickerView onto a managed type. The class is a ListView that
 * also listens for item clicks and for date changes from DatePickerDialog. Calls flow two ways.
 * Managed calls to FirstPositionOffset and OnDateChanged look up and cache a JNI method ID, then
 * invoke the Java method. Java calls to the registered methods flow back through cached delegates
 * into the managed members. The invokers call virtually when the object is exactly this wrapper
 * type. They call nonvirtually on the Java class when it is a managed subclass, so that a managed
 * override never loops back into itself.
 */
using System;
using Android.Runtime;

namespace Com.Calrario.Materialdatetimepicker.Date {
	[Register ("com/calrario/materialdatetimepicker/date/YearPickerView", DoNotGenerateAcw=true)]
	public partial class YearPickerView : Android.Widget.ListView, Android.Widget.AdapterView.IOnItemClickListener, DatePickerDialog.IOnDateChangedListener {
		/// <summary>
		/// Class reference shared with every member below; class_ref fills it on first use.
		/// </summary>
		internal static IntPtr java_class_handle;
		static IntPtr id_ctor_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_date_DatePickerController_;
		static Delegate cb_getFirstPositionOffset;
		static IntPtr id_getFirstPositionOffset;
		static Delegate cb_onDateChanged;
		static IntPtr id_onDateChanged;
		static Delegate cb_onItemClick_Landroid_widget_AdapterView_Landroid_view_View_IJ;
		static IntPtr id_onItemClick_Landroid_widget_AdapterView_Landroid_view_View_IJ;
		static Delegate cb_postSetSelectionCentered_I;
		static IntPtr id_postSetSelectionCentered_I;
		static Delegate cb_postSetSelectionFromTop_II;
		static IntPtr id_postSetSelectionFromTop_II;

		/// <summary>
		/// The runtime calls this to wrap a Java-side instance rather than create one.
		/// </summary>
		protected YearPickerView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/calrario/materialdatetimepicker/date/YearPickerView", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (YearPickerView); }
		}

		/// <summary>
		/// Lazily builds the delegate that Java uses when a managed subclass overrides
		/// getFirstPositionOffset, then reuses it on later calls.
		/// </summary>
		static Delegate GetGetFirstPositionOffsetHandler ()
		{
			if (cb_getFirstPositionOffset == null)
				cb_getFirstPositionOffset = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetFirstPositionOffset);
			return cb_getFirstPositionOffset;
		}

		/// <summary>
		/// Takes no arguments beyond the handles and returns the managed property value to Java as
		/// a JNI int.
		/// </summary>
		static int n_GetFirstPositionOffset (IntPtr jnienv, IntPtr native__this)
		{
			YearPickerView __this = Java.Lang.Object.GetObject<YearPickerView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.FirstPositionOffset;
		}

		public virtual int FirstPositionOffset {
			[Register ("getFirstPositionOffset", "()I", "GetGetFirstPositionOffsetHandler")]
			get {
				if (id_getFirstPositionOffset == IntPtr.Zero)
					id_getFirstPositionOffset = JNIEnv.GetMethodID (class_ref, "getFirstPositionOffset", "()I");
				try {
					// For an exact YearPickerView, a virtual call lets Java dispatch normally. For
					// a managed subclass, a virtual call would come back through the registered
					// handler into the override. The nonvirtual call runs the Java implementation
					// instead, looking up its method ID on every call.
					if (GetType () == ThresholdType)
						return JNIEnv.CallIntMethod (Handle, id_getFirstPositionOffset);
					else
						return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getFirstPositionOffset", "()I"));
				} finally {
				}
			}
		}

		/// <summary>
		/// Builds the onDateChanged delegate on first use and caches it for every instance.
		/// </summary>
		static Delegate GetOnDateChangedHandler ()
		{
			if (cb_onDateChanged == null)
				cb_onDateChanged = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnDateChanged);
			return cb_onDateChanged;
		}

		static void n_OnDateChanged (IntPtr jnienv, IntPtr native__this)
		{
			YearPickerView __this = Java.Lang.Object.GetObject<YearPickerView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnDateChanged ();
		}

		/// <summary>
		/// Same dispatch rule as FirstPositionOffset: the call is virtual for an exact wrapper and
		/// nonvirtual for a managed subclass, so an override that calls the base method does not
		/// recurse.
		/// </summary>
		[Register ("onDateChanged", "()V", "GetOnDateChangedHandler")]
		public virtual void OnDateChanged ()
		{
			if (id_onDateChanged == IntPtr.Zero)
				id_onDateChanged = JNIEnv.GetMethodID (class_ref, "onDateChanged", "()V");
			try {
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_onDateChanged);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onDateChanged", "()V"));
			} finally {
			}
		}

		static Delegate GetOnItemClick_Landroid_widget_AdapterView_Landroid_view_View_IJHandler ()
		{
			if (cb_onItemClick_Landroid_widget_AdapterView_Landroid_view_View_IJ == null)
				cb_onItemClick_Landroid_widget_AdapterView_Landroid_view_View_IJ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, int, long>) n_OnItemClick_Landroid_widget_AdapterView_Landroid_view_View_IJ);
			return cb_onItemClick_Landroid_widget_AdapterView_Landroid_view_View_IJ;
		}

		/// <summary>
		/// In the IJ signature, the int is the clicked position and the long is the row id. The
		/// AdapterView and View handles are wrapped without taking ownership.
		/// </summary>
		static void n_OnItemClick_Landroid_widget_AdapterView_Landroid_view_View_IJ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, int p2, long p3)
		{
			YearPickerView __this = Java.Lang.Object.GetObject<YearPickerView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Android.Widget.AdapterView p0 = Java.Lang.Object.GetObject<Android.Widget.AdapterView> (native_p0, JniHandleOwnership.DoNotTransfer);
			Android.Views.View p1 = Java.Lang.Object.GetObject<Android.Views.View> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.OnItemClick (p0, p1, p2, p3);
		}

		static Delegate GetPostSetSelectionCentered_IHandler ()
		{
			if (cb_postSetSelectionCentered_I == null)
				cb_postSetSelectionCentered_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_PostSetSelectionCentered_I);
			return cb_postSetSelectionCentered_I;
		}

		static void n_PostSetSelectionCentered_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			YearPickerView __this = Java.Lang.Object.GetObject<YearPickerView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.PostSetSelectionCentered (p0);
		}

		static Delegate GetPostSetSelectionFromTop_IIHandler ()
		{
			if (cb_postSetSelectionFromTop_II == null)
				cb_postSetSelectionFromTop_II = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, int>) n_PostSetSelectionFromTop_II);
			return cb_postSetSelectionFromTop_II;
		}

		/// <summary>
		/// Passes both ints from the II signature through in order.
		/// </summary>
		static void n_PostSetSelectionFromTop_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
		{
			YearPickerView __this = Java.Lang.Object.GetObject<YearPickerView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.PostSetSelectionFromTop (p0, p1);
		}

		/// <summary>
		/// Maps the nested Java class YearPickerView$YearAdapter, an ArrayAdapter, using the $ form
		/// of the JNI name for a nested class. It only wraps instances and reports its own class;
		/// the Java class itself is loaded through its own cached reference.
		/// </summary>
		[Register ("com/calrario/materialdatetimepicker/date/YearPickerView$YearAdapter", DoNotGenerateAcw=true)]
		public class YearAdapter : Android.Widget.ArrayAdapter {
			internal static IntPtr java_class_handle;
			static IntPtr id_ctor_Lcom_calrario_materialdatetimepicker_date_YearPickerView_Landroid_content_Context_ILjava_util_List_;

			/// <summary>
			/// Wraps a YearAdapter that already exists on the Java side.
			/// </summary>
			protected YearAdapter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/calrario/materialdatetimepicker/date/YearPickerView$YearAdapter", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override Type ThresholdType {
				get { return typeof (YearPickerView.YearAdapter); }
			}
		}
	}
}
