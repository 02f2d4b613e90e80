/*
 * Gives managed code a wrapper for the Java CircleView and routes its Java-side initialize and
 * onDraw calls into managed members. Each Get...Handler creates a JNINativeWrapper delegate over
 * its n_ method on first request and caches it. The n_ method resolves the managed peer and its
 * object arguments with DoNotTransfer before calling the managed member. class_ref looks the Java
 * class up once and shares the handle with ThresholdClass.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;

namespace Com.Calrario.Materialdatetimepicker.Time
{
    [Register("com/calrario/materialdatetimepicker/time/CircleView", DoNotGenerateAcw = true)]
    public partial class CircleView : View
    {
        /// <summary>
        /// Global class reference, zero until class_ref is first read.
        /// </summary>
        internal static IntPtr java_class_handle;
        static IntPtr id_ctor_Landroid_content_Context_;
        static Delegate cb_initialize_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_time_TimePickerController_;
        static IntPtr id_initialize_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_time_TimePickerController_;
        static Delegate cb_onDraw_Landroid_graphics_Canvas_;
        static IntPtr id_onDraw_Landroid_graphics_Canvas_;

        /// <summary>
        /// Used when the runtime wraps an existing Java instance instead of creating a new one;
        /// transfer decides who owns the reference.
        /// </summary>
        protected CircleView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        internal static IntPtr class_ref
        {
            get
            {
                return JNIEnv.FindClass("com/calrario/materialdatetimepicker/time/CircleView", ref java_class_handle);
            }
        }

        protected override IntPtr ThresholdClass
        {
            get
            {
                return class_ref;
            }
        }

        protected override Type ThresholdType
        {
            get
            {
                return typeof(CircleView);
            }
        }

        /// <summary>
        /// Unlike the AmPmCirclesView counterpart, this delegate takes only the context and the
        /// controller, with no trailing int. Its shape must match that two-argument call.
        /// </summary>
        static Delegate GetInitialize_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_time_TimePickerController_Handler()
        {
            if (cb_initialize_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_time_TimePickerController_ == null)
                cb_initialize_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_time_TimePickerController_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, IntPtr>)n_Initialize_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_time_TimePickerController_);
            return cb_initialize_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_time_TimePickerController_;
        }

        /// <summary>
        /// The controller arrives as a Java reference and is resolved through the
        /// ITimePickerController interface; this method owns neither reference.
        /// </summary>
        static void n_Initialize_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_time_TimePickerController_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            var view = Java.Lang.Object.GetObject<CircleView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var context = Java.Lang.Object.GetObject<Context>(native_p0, JniHandleOwnership.DoNotTransfer);
            var controller = Java.Lang.Object.GetObject<ITimePickerController>(native_p1, JniHandleOwnership.DoNotTransfer);
            view.Initialize(context, controller);
        }

        static Delegate GetOnDraw_Landroid_graphics_Canvas_Handler()
        {
            if (cb_onDraw_Landroid_graphics_Canvas_ == null)
                cb_onDraw_Landroid_graphics_Canvas_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_OnDraw_Landroid_graphics_Canvas_);
            return cb_onDraw_Landroid_graphics_Canvas_;
        }

        /// <summary>
        /// Forwards Java's draw pass to the managed OnDraw with the wrapped Canvas.
        /// </summary>
        static void n_OnDraw_Landroid_graphics_Canvas_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var view = Java.Lang.Object.GetObject<CircleView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var canvas = Java.Lang.Object.GetObject<Canvas>(native_p0, JniHandleOwnership.DoNotTransfer);
            view.OnDraw(canvas);
        }
    }
}
