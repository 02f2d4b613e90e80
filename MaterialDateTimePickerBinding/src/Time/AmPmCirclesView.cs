/*
 * Exposes a Java AmPmCirclesView to managed code and routes calls made on the Java side into
 * managed members. Each Get...Handler method creates a JNINativeWrapper delegate over its n_
 * method on first request and caches it in a static cb_ field. When Java calls that n_ method with
 * the JNI environment and its own instance, the method resolves the managed peer and any object
 * arguments with GetObject. It then calls the managed member of the same name. class_ref looks the
 * Java class up on first use, and ThresholdClass reuses that handle.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;

namespace Com.Calrario.Materialdatetimepicker.Time
{
    [Register("com/calrario/materialdatetimepicker/time/AmPmCirclesView", DoNotGenerateAcw = true)]
    public partial class AmPmCirclesView : View
    {
        /// <summary>
        /// Global reference to the Java class, filled in by the first read of class_ref and reused
        /// afterwards; zero until then.
        /// </summary>
        internal static IntPtr java_class_handle;
        static IntPtr id_ctor_Landroid_content_Context_;
        static Delegate cb_getIsTouchingAmOrPm_FF;
        static IntPtr id_getIsTouchingAmOrPm_FF;
        static Delegate cb_initialize_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_time_TimePickerController_I;
        static IntPtr id_initialize_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_time_TimePickerController_I;
        static Delegate cb_onDraw_Landroid_graphics_Canvas_;
        static IntPtr id_onDraw_Landroid_graphics_Canvas_;
        static Delegate cb_setAmOrPm_I;
        static IntPtr id_setAmOrPm_I;
        static Delegate cb_setAmOrPmPressed_I;
        static IntPtr id_setAmOrPmPressed_I;

        /// <summary>
        /// Wraps an existing Java instance; transfer tells the runtime whether this wrapper takes
        /// over the given JNI reference or leaves it with the caller.
        /// </summary>
        protected AmPmCirclesView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// FindClass with a ref argument returns the stored handle once java_class_handle is set,
        /// and otherwise looks the class up and stores it there.
        /// </summary>
        internal static IntPtr class_ref
        {
            get
            {
                return JNIEnv.FindClass("com/calrario/materialdatetimepicker/time/AmPmCirclesView", ref java_class_handle);
            }
        }

        /// <summary>
        /// ThresholdClass and ThresholdType together tell Java.Lang.Object which Java class and
        /// which managed type this wrapper corresponds to.
        /// </summary>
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
                return typeof(AmPmCirclesView);
            }
        }

        /// <summary>
        /// The static field keeps the delegate reachable, so every later request returns the same
        /// instance.
        /// </summary>
        static Delegate GetGetIsTouchingAmOrPm_FFHandler()
        {
            if (cb_getIsTouchingAmOrPm_FF == null)
                cb_getIsTouchingAmOrPm_FF = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, float, float, int>)n_GetIsTouchingAmOrPm_FF);
            return cb_getIsTouchingAmOrPm_FF;
        }

        /// <summary>
        /// Java passes its own instance as native__this, and DoNotTransfer leaves that reference
        /// with the JNI frame that owns it. The two floats pass through unchanged, and the int
        /// result goes straight back to Java.
        /// </summary>
        static int n_GetIsTouchingAmOrPm_FF(IntPtr jnienv, IntPtr native__this, float p0, float p1)
        {
            var view = Java.Lang.Object.GetObject<AmPmCirclesView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return view.GetIsTouchingAmOrPm(p0, p1);
        }

        static Delegate GetInitialize_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_time_TimePickerController_IHandler()
        {
            if (cb_initialize_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_time_TimePickerController_I == null)
                cb_initialize_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_time_TimePickerController_I = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, IntPtr, int>)n_Initialize_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_time_TimePickerController_I);
            return cb_initialize_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_time_TimePickerController_I;
        }

        /// <summary>
        /// Both object arguments are wrapped without taking ownership. The controller is resolved
        /// through the ITimePickerController interface, so a Java implementation reaches managed
        /// code through an interface wrapper; the int argument is forwarded as is.
        /// </summary>
        static void n_Initialize_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_time_TimePickerController_I(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, int p2)
        {
            var view = Java.Lang.Object.GetObject<AmPmCirclesView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var context = Java.Lang.Object.GetObject<Context>(native_p0, JniHandleOwnership.DoNotTransfer);
            var controller = Java.Lang.Object.GetObject<ITimePickerController>(native_p1, JniHandleOwnership.DoNotTransfer);
            view.Initialize(context, controller, p2);
        }

        static Delegate GetOnDraw_Landroid_graphics_Canvas_Handler()
        {
            if (cb_onDraw_Landroid_graphics_Canvas_ == null)
                cb_onDraw_Landroid_graphics_Canvas_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_OnDraw_Landroid_graphics_Canvas_);
            return cb_onDraw_Landroid_graphics_Canvas_;
        }

        /// <summary>
        /// The Canvas Java hands in is wrapped without taking its reference; all drawing happens in
        /// the managed OnDraw.
        /// </summary>
        static void n_OnDraw_Landroid_graphics_Canvas_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var view = Java.Lang.Object.GetObject<AmPmCirclesView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var canvas = Java.Lang.Object.GetObject<Canvas>(native_p0, JniHandleOwnership.DoNotTransfer);
            view.OnDraw(canvas);
        }

        static Delegate GetSetAmOrPm_IHandler()
        {
            if (cb_setAmOrPm_I == null)
                cb_setAmOrPm_I = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, int>)n_SetAmOrPm_I);
            return cb_setAmOrPm_I;
        }

        /// <summary>
        /// The int value is passed through unchanged; no range check happens here.
        /// </summary>
        static void n_SetAmOrPm_I(IntPtr jnienv, IntPtr native__this, int p0)
        {
            var view = Java.Lang.Object.GetObject<AmPmCirclesView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            view.SetAmOrPm(p0);
        }

        static Delegate GetSetAmOrPmPressed_IHandler()
        {
            if (cb_setAmOrPmPressed_I == null)
                cb_setAmOrPmPressed_I = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, int>)n_SetAmOrPmPressed_I);
            return cb_setAmOrPmPressed_I;
        }

        /// <summary>
        /// Like n_SetAmOrPm, this only resolves the peer and forwards the int.
        /// </summary>
        static void n_SetAmOrPmPressed_I(IntPtr jnienv, IntPtr native__this, int p0)
        {
            var view = Java.Lang.Object.GetObject<AmPmCirclesView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            view.SetAmOrPmPressed(p0);
        }
    }
}
