/*
 * Gives a concrete managed type for DayPickerView instances that are created on the Java side and
 * come into managed code only as handles. It adds no logic of its own beyond reading the adapter
 * back from Java.
 */
using System;

using Android.Runtime;

namespace Com.Calrario.Materialdatetimepicker.Date
{
    [global::Android.Runtime.Register ("com/calrario/materialdatetimepicker/date/DayPickerView", DoNotGenerateAcw=true)]
    internal partial class DayPickerViewInvoker : DayPickerView
    {
        static IntPtr id_createMonthAdapter_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_date_DatePickerController_;
        static IntPtr id_getAdapter;
        static IntPtr id_setAdapter_Ljava_lang_Object_;

        /// <summary>
        /// Passes the handle and ownership straight to DayPickerView without validating them.
        /// </summary>
        public DayPickerViewInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
        {
        }

        protected override global::System.Type ThresholdType {
            get { return typeof (DayPickerViewInvoker); }
        }

        protected override global::Java.Lang.Object RawAdapter {
            [global::Android.Runtime.Register ("getAdapter", "()Landroid/widget/Adapter;", "GetGetRawAdapterHandler")]
            get {
                // The ID is static and resolved against DayPickerView's class, so all invokers
                // share one lookup; the returned local reference is taken over by the wrapper.
                if (id_getAdapter == IntPtr.Zero)
                    id_getAdapter = JNIEnv.GetMethodID (DayPickerView.class_ref, "getAdapter", "()Landroid/widget/Adapter;");
                return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallObjectMethod (Handle, id_getAdapter), JniHandleOwnership.TransferLocalRef);
            }
        }
    }
}
