/*
 * Maps the existing Java class SimpleMonthAdapter, a MonthAdapter subclass, onto a managed type so
 * that managed code can hold its instances. It also lets Java calls to createMonthView(Context)
 * reach a managed override. A lazily cached delegate receives the raw JNI handles, wraps them as
 * managed objects and hands the view that CreateMonthView returns back to Java.
 */
using System;
using Android.Runtime;

namespace Com.Calrario.Materialdatetimepicker.Date {
	[Register ("com/calrario/materialdatetimepicker/date/SimpleMonthAdapter", DoNotGenerateAcw=true)]
	public partial class SimpleMonthAdapter : MonthAdapter {
		/// <summary>
		/// Cached global reference to the Java class. class_ref fills it the first time it is read
		/// and reuses it after that.
		/// </summary>
		internal static IntPtr java_class_handle;
		static IntPtr id_ctor_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_date_DatePickerController_;
		static Delegate cb_createMonthView_Landroid_content_Context_;
		static IntPtr id_createMonthView_Landroid_content_Context_;

		/// <summary>
		/// The runtime calls this to wrap a Java object that already exists; transfer says whether
		/// the wrapper takes ownership of the JNI reference.
		/// </summary>
		protected SimpleMonthAdapter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/calrario/materialdatetimepicker/date/SimpleMonthAdapter", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (SimpleMonthAdapter); }
		}

		/// <summary>
		/// The delegate is built on the first request, stored in the static field and shared by
		/// every instance.
		/// </summary>
		static Delegate GetCreateMonthView_Landroid_content_Context_Handler ()
		{
			if (cb_createMonthView_Landroid_content_Context_ == null)
				cb_createMonthView_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_CreateMonthView_Landroid_content_Context_);
			return cb_createMonthView_Landroid_content_Context_;
		}

		/// <summary>
		/// Both handles are wrapped with DoNotTransfer because the references belong to the JNI
		/// call. The managed view that comes back is turned into a local handle that Java can use.
		/// </summary>
		static IntPtr n_CreateMonthView_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			SimpleMonthAdapter __this = Java.Lang.Object.GetObject<SimpleMonthAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Android.Content.Context p0 = Java.Lang.Object.GetObject<Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.CreateMonthView (p0));
			return __ret;
		}
	}
}
