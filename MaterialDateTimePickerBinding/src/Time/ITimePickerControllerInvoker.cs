/*
 * Wraps a Java TimePickerController object so managed code can use it as an ITimePickerController,
 * and lets Java calls reach managed implementations. The constructor checks the handle against the
 * interface class, then keeps a global reference to the object's runtime class in class_ref. On
 * first use, each member looks up its Java method ID on that class, caches it in a per-instance
 * id_ field and calls through JNIEnv on Handle. In the other direction, each Get...Handler caches
 * a static JNINativeWrapper delegate whose n_ method resolves the managed controller and calls its
 * member. Dispose releases class_ref.
 */
using System;
using Android.Runtime;

namespace Com.Calrario.Materialdatetimepicker.Time
{
    [Register("com/calrario/materialdatetimepicker/time/TimePickerController", DoNotGenerateAcw = true)]
    internal partial class ITimePickerControllerInvoker : Java.Lang.Object, ITimePickerController
    {
        /// <summary>
        /// Resolved once when the type is initialised; Validate checks every incoming handle
        /// against this interface class.
        /// </summary>
        static IntPtr java_class_ref = JNIEnv.FindClass("com/calrario/materialdatetimepicker/time/TimePickerController");

        /// <summary>
        /// Runtime class of the wrapped object, held as a global reference so it outlives the JNI
        /// frame the constructor ran in. This instance owns it, and Dispose releases it.
        /// </summary>
        IntPtr class_ref;
        /// <summary>
        /// The cb_ delegates are static and shared by every instance. The id_ method IDs are per
        /// instance because each one is looked up on that instance's own class_ref.
        /// </summary>
        static Delegate cb_getAccentColor;
        IntPtr id_getAccentColor;
        static Delegate cb_isAmDisabled;
        IntPtr id_isAmDisabled;
        static Delegate cb_isPmDisabled;
        IntPtr id_isPmDisabled;
        static Delegate cb_isThemeDark;
        IntPtr id_isThemeDark;
        static Delegate cb_is24HourMode;
        IntPtr id_is24HourMode;
        static Delegate cb_isOutOfRange_Lcom_calrario_materialdatetimepicker_time_Timepoint_I;
        IntPtr id_isOutOfRange_Lcom_calrario_materialdatetimepicker_time_Timepoint_I;
        static Delegate cb_roundToNearest_Lcom_calrario_materialdatetimepicker_time_Timepoint_Lcom_calrario_materialdatetimepicker_time_Timepoint_TYPE_;
        IntPtr id_roundToNearest_Lcom_calrario_materialdatetimepicker_time_Timepoint_Lcom_calrario_materialdatetimepicker_time_Timepoint_TYPE_;
        static Delegate cb_tryVibrate;
        IntPtr id_tryVibrate;

        /// <summary>
        /// Validate runs inside the base-constructor argument, so a handle of the wrong type throws
        /// before the base class takes it over. GetObjectClass returns a local reference, which is
        /// promoted to a global one. The local one is then freed at once so the local reference
        /// table does not fill up.
        /// </summary>
        public ITimePickerControllerInvoker(IntPtr handle, JniHandleOwnership transfer) : base(Validate(handle), transfer)
        {
            IntPtr localRef = JNIEnv.GetObjectClass(Handle);
            class_ref = JNIEnv.NewGlobalRef(localRef);
            JNIEnv.DeleteLocalRef(localRef);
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
                return typeof(ITimePickerControllerInvoker);
            }
        }

        /// <summary>
        /// Returns the managed object for the handle, typed as the interface; transfer is passed
        /// through unchanged.
        /// </summary>
        public static ITimePickerController GetObject(IntPtr handle, JniHandleOwnership transfer)
        {
            return Java.Lang.Object.GetObject<ITimePickerController>(handle, transfer);
        }

        /// <summary>
        /// IsInstanceOf accepts any class that implements the Java interface, not only the
        /// interface type itself. On failure, the message names the object's actual Java class.
        /// </summary>
        static IntPtr Validate(IntPtr handle)
        {
            if (!JNIEnv.IsInstanceOf(handle, java_class_ref))
                throw new InvalidCastException(string.Format("Unable to convert instance of type '{0}' to type '{1}'.",
                    JNIEnv.GetClassNameFromInstance(handle), "com.calrario.materialdatetimepicker.time.TimePickerController"));
            return handle;
        }

        /// <summary>
        /// Zeroing class_ref after deleting it makes a second Dispose skip the delete instead of
        /// freeing the same global reference twice. The base Dispose runs last, after this
        /// instance's own reference is gone.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (class_ref != IntPtr.Zero)
                JNIEnv.DeleteGlobalRef(class_ref);
            class_ref = IntPtr.Zero;
            base.Dispose(disposing);
        }

        /// <summary>
        /// The delegate is created only on the first request and kept in the static field for all
        /// later ones.
        /// </summary>
        static Delegate GetGetAccentColorHandler()
        {
            if (cb_getAccentColor == null)
                cb_getAccentColor = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, int>)n_GetAccentColor);
            return cb_getAccentColor;
        }

        /// <summary>
        /// Java calls this with its object as native__this; DoNotTransfer leaves that reference
        /// with the caller, and the int colour is returned unchanged.
        /// </summary>
        static int n_GetAccentColor(IntPtr jnienv, IntPtr native__this)
        {
            var controller = Java.Lang.Object.GetObject<ITimePickerController>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return controller.AccentColor;
        }

        public int AccentColor
        {
            get
            {
                // "()I" is the JNI signature of a no-argument method returning int; the lookup
                // happens only while the cached ID is still zero.
                if (id_getAccentColor == IntPtr.Zero)
                    id_getAccentColor = JNIEnv.GetMethodID(class_ref, "getAccentColor", "()I");
                return JNIEnv.CallIntMethod(Handle, id_getAccentColor);
            }
        }

        static Delegate GetIsAmDisabledHandler()
        {
            if (cb_isAmDisabled == null)
                cb_isAmDisabled = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, bool>)n_IsAmDisabled);
            return cb_isAmDisabled;
        }

        static bool n_IsAmDisabled(IntPtr jnienv, IntPtr native__this)
        {
            var controller = Java.Lang.Object.GetObject<ITimePickerController>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return controller.IsAmDisabled;
        }

        public bool IsAmDisabled
        {
            get
            {
                // "()Z" marks a no-argument method returning boolean, and the JNI boolean comes
                // back as a C# bool.
                if (id_isAmDisabled == IntPtr.Zero)
                    id_isAmDisabled = JNIEnv.GetMethodID(class_ref, "isAmDisabled", "()Z");
                return JNIEnv.CallBooleanMethod(Handle, id_isAmDisabled);
            }
        }

        static Delegate GetIsPmDisabledHandler()
        {
            if (cb_isPmDisabled == null)
                cb_isPmDisabled = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, bool>)n_IsPmDisabled);
            return cb_isPmDisabled;
        }

        static bool n_IsPmDisabled(IntPtr jnienv, IntPtr native__this)
        {
            var controller = Java.Lang.Object.GetObject<ITimePickerController>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return controller.IsPmDisabled;
        }

        public bool IsPmDisabled
        {
            get
            {
                if (id_isPmDisabled == IntPtr.Zero)
                    id_isPmDisabled = JNIEnv.GetMethodID(class_ref, "isPmDisabled", "()Z");
                return JNIEnv.CallBooleanMethod(Handle, id_isPmDisabled);
            }
        }

        static Delegate GetIsThemeDarkHandler()
        {
            if (cb_isThemeDark == null)
                cb_isThemeDark = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, bool>)n_IsThemeDark);
            return cb_isThemeDark;
        }

        static bool n_IsThemeDark(IntPtr jnienv, IntPtr native__this)
        {
            var controller = Java.Lang.Object.GetObject<ITimePickerController>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return controller.IsThemeDark;
        }

        public bool IsThemeDark
        {
            get
            {
                if (id_isThemeDark == IntPtr.Zero)
                    id_isThemeDark = JNIEnv.GetMethodID(class_ref, "isThemeDark", "()Z");
                return JNIEnv.CallBooleanMethod(Handle, id_isThemeDark);
            }
        }

        static Delegate GetIs24HourModeHandler()
        {
            if (cb_is24HourMode == null)
                cb_is24HourMode = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, bool>)n_Is24HourMode);
            return cb_is24HourMode;
        }

        static bool n_Is24HourMode(IntPtr jnienv, IntPtr native__this)
        {
            var controller = Java.Lang.Object.GetObject<ITimePickerController>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return controller.Is24HourMode();
        }

        /// <summary>
        /// Uses the same lazy lookup as the properties, so only the first call on each instance
        /// pays the GetMethodID cost.
        /// </summary>
        public bool Is24HourMode()
        {
            if (id_is24HourMode == IntPtr.Zero)
                id_is24HourMode = JNIEnv.GetMethodID(class_ref, "is24HourMode", "()Z");
            return JNIEnv.CallBooleanMethod(Handle, id_is24HourMode);
        }

        static Delegate GetIsOutOfRange_Lcom_calrario_materialdatetimepicker_time_Timepoint_IHandler()
        {
            if (cb_isOutOfRange_Lcom_calrario_materialdatetimepicker_time_Timepoint_I == null)
                cb_isOutOfRange_Lcom_calrario_materialdatetimepicker_time_Timepoint_I = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, int, bool>)n_IsOutOfRange_Lcom_calrario_materialdatetimepicker_time_Timepoint_I);
            return cb_isOutOfRange_Lcom_calrario_materialdatetimepicker_time_Timepoint_I;
        }

        /// <summary>
        /// The Timepoint argument is wrapped without taking ownership, and the int index is
        /// forwarded unchanged.
        /// </summary>
        static bool n_IsOutOfRange_Lcom_calrario_materialdatetimepicker_time_Timepoint_I(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
        {
            var controller = Java.Lang.Object.GetObject<ITimePickerController>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var point = Java.Lang.Object.GetObject<Timepoint>(native_p0, JniHandleOwnership.DoNotTransfer);
            return controller.IsOutOfRange(point, p1);
        }

        static Delegate GetRoundToNearest_Lcom_calrario_materialdatetimepicker_time_Timepoint_Lcom_calrario_materialdatetimepicker_time_Timepoint_TYPE_Handler()
        {
            if (cb_roundToNearest_Lcom_calrario_materialdatetimepicker_time_Timepoint_Lcom_calrario_materialdatetimepicker_time_Timepoint_TYPE_ == null)
                cb_roundToNearest_Lcom_calrario_materialdatetimepicker_time_Timepoint_Lcom_calrario_materialdatetimepicker_time_Timepoint_TYPE_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>)n_RoundToNearest_Lcom_calrario_materialdatetimepicker_time_Timepoint_Lcom_calrario_materialdatetimepicker_time_Timepoint_TYPE_);
            return cb_roundToNearest_Lcom_calrario_materialdatetimepicker_time_Timepoint_Lcom_calrario_materialdatetimepicker_time_Timepoint_TYPE_;
        }

        /// <summary>
        /// ToLocalJniHandle hands the Timepoint returned by the managed controller back to Java as
        /// a local reference, the form in which a JNI native method returns objects. Both incoming
        /// references stay with the caller.
        /// </summary>
        static IntPtr n_RoundToNearest_Lcom_calrario_materialdatetimepicker_time_Timepoint_Lcom_calrario_materialdatetimepicker_time_Timepoint_TYPE_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            var controller = Java.Lang.Object.GetObject<ITimePickerController>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var time = Java.Lang.Object.GetObject<Timepoint>(native_p0, JniHandleOwnership.DoNotTransfer);
            var type = Java.Lang.Object.GetObject<Timepoint.TYPE>(native_p1, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle(controller.RoundToNearest(time, type));
        }

        static Delegate GetTryVibrateHandler()
        {
            if (cb_tryVibrate == null)
                cb_tryVibrate = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr>)n_TryVibrate);
            return cb_tryVibrate;
        }

        static void n_TryVibrate(IntPtr jnienv, IntPtr native__this)
        {
            var controller = Java.Lang.Object.GetObject<ITimePickerController>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            controller.TryVibrate();
        }

        /// <summary>
        /// "()V" is a no-argument void method, so nothing is returned and the whole effect happens
        /// on the Java side.
        /// </summary>
        public void TryVibrate()
        {
            if (id_tryVibrate == IntPtr.Zero)
                id_tryVibrate = JNIEnv.GetMethodID(class_ref, "tryVibrate", "()V");
            JNIEnv.CallVoidMethod(Handle, id_tryVibrate);
        }
    }
}
