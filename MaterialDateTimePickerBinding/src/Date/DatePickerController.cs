/*
 * Lets managed code call a Java object that implements the date picker controller interface, and
 * lets Java call back into a managed implementation. The invoker checks that a raw JNI handle is
 * an instance of that interface, then keeps a global reference to the object's runtime class. Each
 * interface member comes in two halves. The outgoing half looks up a JNI method ID on first use,
 * caches it, and calls the Java method on Handle. The incoming half is a static delegate, created
 * once, that finds the managed peer of the Java receiver and forwards the call to it.
 */
using System;

using Android.Runtime;
using Android.Views;
using Android.Widget;

using Java.Interop;
using Java.Lang;
using Java.Util;

namespace Com.Calrario.Materialdatetimepicker.Date
{
    // Metadata.xml XPath interface reference: path="/api/package[@name='com.calrario.materialdatetimepicker.date']/interface[@name='DatePickerController']"
    [global::Android.Runtime.Register("com/calrario/materialdatetimepicker/date/DatePickerController", DoNotGenerateAcw=true)]
    internal class IDatePickerControllerInvoker : Java.Lang.Object, IDatePickerController {
        /// <summary>
        /// Looked up once per process when the type initialises; it is the interface class itself
        /// and serves only to check, in Validate, that a handle implements the interface.
        /// </summary>
        static IntPtr java_class_ref = JNIEnv.FindClass ("com/calrario/materialdatetimepicker/date/DatePickerController");

        /// <summary>
        /// Global reference to the concrete Java class of the wrapped object, not the interface, so
        /// method IDs resolve against the real implementation; zero after Dispose.
        /// </summary>
        IntPtr class_ref;

        /// <summary>
        /// Returns the managed wrapper registered for the handle, or makes one; transfer says
        /// whether the caller's JNI reference is taken over or left alone.
        /// </summary>
        public static IDatePickerController GetObject (IntPtr handle, JniHandleOwnership transfer)
        {
            return Java.Lang.Object.GetObject<IDatePickerController> (handle, transfer);
        }

        /// <summary>
        /// Static because it runs inside the base-constructor argument, before any instance state
        /// exists; a handle of some other class fails here with InvalidCastException naming its
        /// actual class, so no wrapper is ever built around it.
        /// </summary>
        static IntPtr Validate (IntPtr handle)
        {
            if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
                throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
                            JNIEnv.GetClassNameFromInstance (handle), "com.calrario.materialdatetimepicker.date.DatePickerController"));
            return handle;
        }

        /// <summary>
        /// Releases the class reference before the base disposes the object handle; zeroing it
        /// afterwards makes a second Dispose skip DeleteGlobalRef instead of freeing the same
        /// reference twice.
        /// </summary>
        protected override void Dispose (bool disposing)
        {
            if (this.class_ref != IntPtr.Zero)
                JNIEnv.DeleteGlobalRef (this.class_ref);
            this.class_ref = IntPtr.Zero;
            base.Dispose (disposing);
        }

        /// <summary>
        /// Validate runs first, so Handle is known to implement the interface by the time the body
        /// asks for its class.
        /// </summary>
        public IDatePickerControllerInvoker(IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
        {
            // GetObjectClass yields a local reference that is only valid in the current JNI frame,
            // so it is promoted to a global one for the wrapper's lifetime and the local one is
            // freed right away so the local reference table does not fill up.
            IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
            this.class_ref = JNIEnv.NewGlobalRef (local_ref);
            JNIEnv.DeleteLocalRef (local_ref);
        }

        /// <summary>
        /// Reports the wrapped object's own class to the base type, which uses it together with
        /// ThresholdType when deciding how calls are dispatched.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return this.class_ref; }
        }

        protected override global::System.Type ThresholdType {
            get { return typeof (IDatePickerControllerInvoker); }
        }

        /// <summary>
        /// Cache for the Java-to-managed delegate; every member below repeats this pattern: a null
        /// static delegate, filled on the first handler request and reused for all later ones.
        /// </summary>
        static Delegate cb_getAccentColor;
        #pragma warning disable 0169
        /// <summary>
        /// Wraps n_GetAccentColor with JNINativeWrapper so that a managed exception thrown during a
        /// call from Java is handled by the wrapper rather than crossing the native boundary raw.
        /// </summary>
        static Delegate GetGetAccentColorHandler ()
        {
            if (cb_getAccentColor == null)
                cb_getAccentColor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetAccentColor);
            return cb_getAccentColor;
        }

        /// <summary>
        /// Entry point when Java calls the method on a managed implementation; the receiver is
        /// looked up with DoNotTransfer because the reference belongs to the caller's JNI frame,
        /// not to this code.
        /// </summary>
        static int n_GetAccentColor (IntPtr jnienv, IntPtr native__this)
        {
            IDatePickerController __this = global::Java.Lang.Object.GetObject<IDatePickerController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.AccentColor;
        }
        #pragma warning restore 0169

        /// <summary>
        /// Per-instance method ID, zero until the first call; it is resolved against class_ref, so
        /// two invokers around different concrete classes never share an ID.
        /// </summary>
        IntPtr id_getAccentColor;
        /// <summary>
        /// "()I" means no arguments and an int result, so the value comes back through
        /// CallIntMethod unchanged.
        /// </summary>
        public unsafe int AccentColor {
            get {
                if (id_getAccentColor == IntPtr.Zero)
                    id_getAccentColor = JNIEnv.GetMethodID (class_ref, "getAccentColor", "()I");
                return JNIEnv.CallIntMethod (Handle, id_getAccentColor);
            }
        }

        static Delegate cb_getEndDate;
        #pragma warning disable 0169
        static Delegate GetGetEndDateHandler ()
        {
            if (cb_getEndDate == null)
                cb_getEndDate = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetEndDate);
            return cb_getEndDate;
        }

        static IntPtr n_GetEndDate (IntPtr jnienv, IntPtr native__this)
        {
            IDatePickerController __this = global::Java.Lang.Object.GetObject<IDatePickerController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Hands Java a fresh local reference to the calendar's Java object, which the calling
            // Java frame then owns.
            return JNIEnv.ToLocalJniHandle (__this.EndDate);
        }
        #pragma warning restore 0169

        IntPtr id_getEndDate;
        public unsafe global::Java.Util.Calendar EndDate {
            get {
                if (id_getEndDate == IntPtr.Zero)
                    id_getEndDate = JNIEnv.GetMethodID (class_ref, "getEndDate", "()Ljava/util/Calendar;");
                // CallObjectMethod returns a local reference; TransferLocalRef makes the new
                // wrapper take it over, so the reference is released through the wrapper and is
                // not left behind in the current frame.
                return global::Java.Lang.Object.GetObject<global::Java.Util.Calendar> (JNIEnv.CallObjectMethod (Handle, id_getEndDate), JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate cb_getFirstDayOfWeek;
        #pragma warning disable 0169
        static Delegate GetGetFirstDayOfWeekHandler ()
        {
            if (cb_getFirstDayOfWeek == null)
                cb_getFirstDayOfWeek = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetFirstDayOfWeek);
            return cb_getFirstDayOfWeek;
        }

        static int n_GetFirstDayOfWeek (IntPtr jnienv, IntPtr native__this)
        {
            IDatePickerController __this = global::Java.Lang.Object.GetObject<IDatePickerController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Plain int pass-through from the managed implementation; nothing is checked or
            // converted on the way back to Java.
            return __this.FirstDayOfWeek;
        }
        #pragma warning restore 0169

        IntPtr id_getFirstDayOfWeek;
        public unsafe int FirstDayOfWeek {
            get {
                if (id_getFirstDayOfWeek == IntPtr.Zero)
                    id_getFirstDayOfWeek = JNIEnv.GetMethodID (class_ref, "getFirstDayOfWeek", "()I");
                // Same lazy lookup as AccentColor; every getter below follows it, differing only
                // in name, JNI signature and the JNIEnv call that matches the return type.
                return JNIEnv.CallIntMethod (Handle, id_getFirstDayOfWeek);
            }
        }

        static Delegate cb_isThemeDark;
        #pragma warning disable 0169
        static Delegate GetIsThemeDarkHandler ()
        {
            if (cb_isThemeDark == null)
                cb_isThemeDark = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsThemeDark);
            return cb_isThemeDark;
        }

        static bool n_IsThemeDark (IntPtr jnienv, IntPtr native__this)
        {
            IDatePickerController __this = global::Java.Lang.Object.GetObject<IDatePickerController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The managed bool is returned to Java as its boolean result.
            return __this.IsThemeDark;
        }
        #pragma warning restore 0169

        IntPtr id_isThemeDark;
        public unsafe bool IsThemeDark {
            get {
                if (id_isThemeDark == IntPtr.Zero)
                    id_isThemeDark = JNIEnv.GetMethodID (class_ref, "isThemeDark", "()Z");
                // "()Z" is the JNI signature for a method with no arguments that returns boolean,
                // hence CallBooleanMethod.
                return JNIEnv.CallBooleanMethod (Handle, id_isThemeDark);
            }
        }

        static Delegate cb_getMaxYear;
        #pragma warning disable 0169
        static Delegate GetGetMaxYearHandler ()
        {
            if (cb_getMaxYear == null)
                cb_getMaxYear = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetMaxYear);
            return cb_getMaxYear;
        }

        static int n_GetMaxYear (IntPtr jnienv, IntPtr native__this)
        {
            IDatePickerController __this = global::Java.Lang.Object.GetObject<IDatePickerController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.MaxYear;
        }
        #pragma warning restore 0169

        IntPtr id_getMaxYear;
        public unsafe int MaxYear {
            get {
                if (id_getMaxYear == IntPtr.Zero)
                    id_getMaxYear = JNIEnv.GetMethodID (class_ref, "getMaxYear", "()I");
                // The year bound is returned exactly as Java reports it; this wrapper does no
                // range checking of its own.
                return JNIEnv.CallIntMethod (Handle, id_getMaxYear);
            }
        }

        static Delegate cb_getMinYear;
        #pragma warning disable 0169
        static Delegate GetGetMinYearHandler ()
        {
            if (cb_getMinYear == null)
                cb_getMinYear = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetMinYear);
            return cb_getMinYear;
        }

        static int n_GetMinYear (IntPtr jnienv, IntPtr native__this)
        {
            IDatePickerController __this = global::Java.Lang.Object.GetObject<IDatePickerController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.MinYear;
        }
        #pragma warning restore 0169

        IntPtr id_getMinYear;
        public unsafe int MinYear {
            get {
                if (id_getMinYear == IntPtr.Zero)
                    id_getMinYear = JNIEnv.GetMethodID (class_ref, "getMinYear", "()I");
                return JNIEnv.CallIntMethod (Handle, id_getMinYear);
            }
        }

        static Delegate cb_getSelectedDay;
        #pragma warning disable 0169
        static Delegate GetGetSelectedDayHandler ()
        {
            if (cb_getSelectedDay == null)
                cb_getSelectedDay = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSelectedDay);
            return cb_getSelectedDay;
        }

        static IntPtr n_GetSelectedDay (IntPtr jnienv, IntPtr native__this)
        {
            IDatePickerController __this = global::Java.Lang.Object.GetObject<IDatePickerController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // SelectedDay is a bound Java object, so what goes back to Java is a new local
            // reference to it, the same as with EndDate.
            return JNIEnv.ToLocalJniHandle (__this.SelectedDay);
        }
        #pragma warning restore 0169

        IntPtr id_getSelectedDay;
        public unsafe global::Com.Calrario.Materialdatetimepicker.Date.MonthAdapter.CalendarDay SelectedDay {
            get {
                if (id_getSelectedDay == IntPtr.Zero)
                    id_getSelectedDay = JNIEnv.GetMethodID (class_ref, "getSelectedDay", "()Lcom/calrario/materialdatetimepicker/date/MonthAdapter$CalendarDay;");
                return global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.MonthAdapter.CalendarDay> (JNIEnv.CallObjectMethod (Handle, id_getSelectedDay), JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate cb_getStartDate;
        #pragma warning disable 0169
        static Delegate GetGetStartDateHandler ()
        {
            if (cb_getStartDate == null)
                cb_getStartDate = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetStartDate);
            return cb_getStartDate;
        }

        static IntPtr n_GetStartDate (IntPtr jnienv, IntPtr native__this)
        {
            IDatePickerController __this = global::Java.Lang.Object.GetObject<IDatePickerController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.StartDate);
        }
        #pragma warning restore 0169

        IntPtr id_getStartDate;
        public unsafe global::Java.Util.Calendar StartDate {
            get {
                if (id_getStartDate == IntPtr.Zero)
                    id_getStartDate = JNIEnv.GetMethodID (class_ref, "getStartDate", "()Ljava/util/Calendar;");
                return global::Java.Lang.Object.GetObject<global::Java.Util.Calendar> (JNIEnv.CallObjectMethod (Handle, id_getStartDate), JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate cb_getHighlightedDays;
        #pragma warning disable 0169
        static Delegate GetGetHighlightedDaysHandler ()
        {
            if (cb_getHighlightedDays == null)
                cb_getHighlightedDays = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetHighlightedDays);
            return cb_getHighlightedDays;
        }

        static IntPtr n_GetHighlightedDays (IntPtr jnienv, IntPtr native__this)
        {
            IDatePickerController __this = global::Java.Lang.Object.GetObject<IDatePickerController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The managed Calendar array is turned into a new Java array, and its handle is what
            // the Java caller receives.
            return JNIEnv.NewArray (__this.GetHighlightedDays ());
        }
        #pragma warning restore 0169

        IntPtr id_getHighlightedDays;
        public unsafe global::Java.Util.Calendar[] GetHighlightedDays ()
        {
            if (id_getHighlightedDays == IntPtr.Zero)
                id_getHighlightedDays = JNIEnv.GetMethodID (class_ref, "getHighlightedDays", "()[Ljava/util/Calendar;");
            // GetArray builds a managed Calendar[] from the returned Java array; TransferLocalRef
            // lets it release the array's local reference once that is done.
            return (global::Java.Util.Calendar[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod (Handle, id_getHighlightedDays), JniHandleOwnership.TransferLocalRef, typeof (global::Java.Util.Calendar));
        }

        static Delegate cb_getSelectableDays;
        #pragma warning disable 0169
        static Delegate GetGetSelectableDaysHandler ()
        {
            if (cb_getSelectableDays == null)
                cb_getSelectableDays = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSelectableDays);
            return cb_getSelectableDays;
        }

        static IntPtr n_GetSelectableDays (IntPtr jnienv, IntPtr native__this)
        {
            IDatePickerController __this = global::Java.Lang.Object.GetObject<IDatePickerController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Same conversion as GetHighlightedDays: the managed result becomes a new Java array
            // handed back to the caller.
            return JNIEnv.NewArray (__this.GetSelectableDays ());
        }
        #pragma warning restore 0169

        IntPtr id_getSelectableDays;
        public unsafe global::Java.Util.Calendar[] GetSelectableDays ()
        {
            if (id_getSelectableDays == IntPtr.Zero)
                id_getSelectableDays = JNIEnv.GetMethodID (class_ref, "getSelectableDays", "()[Ljava/util/Calendar;");
            return (global::Java.Util.Calendar[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod (Handle, id_getSelectableDays), JniHandleOwnership.TransferLocalRef, typeof (global::Java.Util.Calendar));
        }

        static Delegate cb_isOutOfRange_III;
        #pragma warning disable 0169
        static Delegate GetIsOutOfRange_IIIHandler ()
        {
            if (cb_isOutOfRange_III == null)
                cb_isOutOfRange_III = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int, int, bool>) n_IsOutOfRange_III);
            return cb_isOutOfRange_III;
        }

        /// <summary>
        /// The three ints reach the managed IsOutOfRange in the order Java passed them, and its
        /// bool becomes the Java return value.
        /// </summary>
        static bool n_IsOutOfRange_III (IntPtr jnienv, IntPtr native__this, int p0, int p1, int p2)
        {
            IDatePickerController __this = global::Java.Lang.Object.GetObject<IDatePickerController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.IsOutOfRange (p0, p1, p2);
        }
        #pragma warning restore 0169

        IntPtr id_isOutOfRange_III;
        public unsafe bool IsOutOfRange (int p0, int p1, int p2)
        {
            if (id_isOutOfRange_III == IntPtr.Zero)
                id_isOutOfRange_III = JNIEnv.GetMethodID (class_ref, "isOutOfRange", "(III)Z");
            // "(III)Z" takes three ints and returns boolean; each argument is wrapped in its own
            // JValue, in the same order as the signature.
            return JNIEnv.CallBooleanMethod (Handle, id_isOutOfRange_III, new JValue (p0), new JValue (p1), new JValue (p2));
        }

        static Delegate cb_onDayOfMonthSelected_III;
        #pragma warning disable 0169
        static Delegate GetOnDayOfMonthSelected_IIIHandler ()
        {
            if (cb_onDayOfMonthSelected_III == null)
                cb_onDayOfMonthSelected_III = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, int, int>) n_OnDayOfMonthSelected_III);
            return cb_onDayOfMonthSelected_III;
        }

        static void n_OnDayOfMonthSelected_III (IntPtr jnienv, IntPtr native__this, int p0, int p1, int p2)
        {
            IDatePickerController __this = global::Java.Lang.Object.GetObject<IDatePickerController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Nothing is returned to Java; the call exists only for its effect on the managed
            // implementation.
            __this.OnDayOfMonthSelected (p0, p1, p2);
        }
        #pragma warning restore 0169

        IntPtr id_onDayOfMonthSelected_III;
        public unsafe void OnDayOfMonthSelected (int p0, int p1, int p2)
        {
            if (id_onDayOfMonthSelected_III == IntPtr.Zero)
                id_onDayOfMonthSelected_III = JNIEnv.GetMethodID (class_ref, "onDayOfMonthSelected", "(III)V");
            // Void method, so CallVoidMethod; the three arguments keep the order of the "(III)V"
            // signature.
            JNIEnv.CallVoidMethod (Handle, id_onDayOfMonthSelected_III, new JValue (p0), new JValue (p1), new JValue (p2));
        }

        static Delegate cb_onYearSelected_I;
        #pragma warning disable 0169
        static Delegate GetOnYearSelected_IHandler ()
        {
            if (cb_onYearSelected_I == null)
                cb_onYearSelected_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_OnYearSelected_I);
            return cb_onYearSelected_I;
        }

        static void n_OnYearSelected_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            IDatePickerController __this = global::Java.Lang.Object.GetObject<IDatePickerController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.OnYearSelected (p0);
        }
        #pragma warning restore 0169

        IntPtr id_onYearSelected_I;
        public unsafe void OnYearSelected (int p0)
        {
            if (id_onYearSelected_I == IntPtr.Zero)
                id_onYearSelected_I = JNIEnv.GetMethodID (class_ref, "onYearSelected", "(I)V");
            // "(I)V" means a single int argument and no result.
            JNIEnv.CallVoidMethod (Handle, id_onYearSelected_I, new JValue (p0));
        }

        static Delegate cb_registerOnDateChangedListener_Lcom_calrario_materialdatetimepicker_date_DatePickerDialog_OnDateChangedListener_;
        #pragma warning disable 0169
        static Delegate GetRegisterOnDateChangedListener_Lcom_calrario_materialdatetimepicker_date_DatePickerDialog_OnDateChangedListener_Handler ()
        {
            if (cb_registerOnDateChangedListener_Lcom_calrario_materialdatetimepicker_date_DatePickerDialog_OnDateChangedListener_ == null)
                cb_registerOnDateChangedListener_Lcom_calrario_materialdatetimepicker_date_DatePickerDialog_OnDateChangedListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_RegisterOnDateChangedListener_Lcom_calrario_materialdatetimepicker_date_DatePickerDialog_OnDateChangedListener_);
            return cb_registerOnDateChangedListener_Lcom_calrario_materialdatetimepicker_date_DatePickerDialog_OnDateChangedListener_;
        }

        static void n_RegisterOnDateChangedListener_Lcom_calrario_materialdatetimepicker_date_DatePickerDialog_OnDateChangedListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            IDatePickerController __this = global::Java.Lang.Object.GetObject<IDatePickerController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The listener argument is wrapped with DoNotTransfer as well, because its reference
            // belongs to the Java caller's frame like the receiver.
            global::Com.Calrario.Materialdatetimepicker.Date.DatePickerDialog.IOnDateChangedListener p0 = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.DatePickerDialog.IOnDateChangedListener> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.RegisterOnDateChangedListener (p0);
        }
        #pragma warning restore 0169

        IntPtr id_registerOnDateChangedListener_Lcom_calrario_materialdatetimepicker_date_DatePickerDialog_OnDateChangedListener_;
        public unsafe void RegisterOnDateChangedListener (global::Com.Calrario.Materialdatetimepicker.Date.DatePickerDialog.IOnDateChangedListener p0)
        {
            if (id_registerOnDateChangedListener_Lcom_calrario_materialdatetimepicker_date_DatePickerDialog_OnDateChangedListener_ == IntPtr.Zero)
                id_registerOnDateChangedListener_Lcom_calrario_materialdatetimepicker_date_DatePickerDialog_OnDateChangedListener_ = JNIEnv.GetMethodID (class_ref, "registerOnDateChangedListener", "(Lcom/calrario/materialdatetimepicker/date/DatePickerDialog$OnDateChangedListener;)V");
            // The managed listener goes to Java as a JValue holding its handle; the Java object
            // decides how the listener is kept.
            JNIEnv.CallVoidMethod (Handle, id_registerOnDateChangedListener_Lcom_calrario_materialdatetimepicker_date_DatePickerDialog_OnDateChangedListener_, new JValue (p0));
        }

        static Delegate cb_tryVibrate;
        #pragma warning disable 0169
        static Delegate GetTryVibrateHandler ()
        {
            if (cb_tryVibrate == null)
                cb_tryVibrate = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_TryVibrate);
            return cb_tryVibrate;
        }

        static void n_TryVibrate (IntPtr jnienv, IntPtr native__this)
        {
            IDatePickerController __this = global::Java.Lang.Object.GetObject<IDatePickerController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // No arguments and no result; whatever effect the call has depends entirely on the
            // managed implementation.
            __this.TryVibrate ();
        }
        #pragma warning restore 0169

        IntPtr id_tryVibrate;
        public unsafe void TryVibrate ()
        {
            if (id_tryVibrate == IntPtr.Zero)
                id_tryVibrate = JNIEnv.GetMethodID (class_ref, "tryVibrate", "()V");
            // "()V" takes nothing and returns nothing, so the call is made only for its side
            // effect on the Java object.
            JNIEnv.CallVoidMethod (Handle, id_tryVibrate);
        }

        static Delegate cb_unregisterOnDateChangedListener_Lcom_calrario_materialdatetimepicker_date_DatePickerDialog_OnDateChangedListener_;
        #pragma warning disable 0169
        static Delegate GetUnregisterOnDateChangedListener_Lcom_calrario_materialdatetimepicker_date_DatePickerDialog_OnDateChangedListener_Handler ()
        {
            if (cb_unregisterOnDateChangedListener_Lcom_calrario_materialdatetimepicker_date_DatePickerDialog_OnDateChangedListener_ == null)
                cb_unregisterOnDateChangedListener_Lcom_calrario_materialdatetimepicker_date_DatePickerDialog_OnDateChangedListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_UnregisterOnDateChangedListener_Lcom_calrario_materialdatetimepicker_date_DatePickerDialog_OnDateChangedListener_);
            return cb_unregisterOnDateChangedListener_Lcom_calrario_materialdatetimepicker_date_DatePickerDialog_OnDateChangedListener_;
        }

        static void n_UnregisterOnDateChangedListener_Lcom_calrario_materialdatetimepicker_date_DatePickerDialog_OnDateChangedListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            IDatePickerController __this = global::Java.Lang.Object.GetObject<IDatePickerController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Com.Calrario.Materialdatetimepicker.Date.DatePickerDialog.IOnDateChangedListener p0 = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.DatePickerDialog.IOnDateChangedListener> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.UnregisterOnDateChangedListener (p0);
        }
        #pragma warning restore 0169

        IntPtr id_unregisterOnDateChangedListener_Lcom_calrario_materialdatetimepicker_date_DatePickerDialog_OnDateChangedListener_;
        public unsafe void UnregisterOnDateChangedListener (global::Com.Calrario.Materialdatetimepicker.Date.DatePickerDialog.IOnDateChangedListener p0)
        {
            if (id_unregisterOnDateChangedListener_Lcom_calrario_materialdatetimepicker_date_DatePickerDialog_OnDateChangedListener_ == IntPtr.Zero)
                id_unregisterOnDateChangedListener_Lcom_calrario_materialdatetimepicker_date_DatePickerDialog_OnDateChangedListener_ = JNIEnv.GetMethodID (class_ref, "unregisterOnDateChangedListener", "(Lcom/calrario/materialdatetimepicker/date/DatePickerDialog$OnDateChangedListener;)V");
            // Mirrors RegisterOnDateChangedListener, with the same signature and argument passing,
            // but calls the Java unregisterOnDateChangedListener method instead.
            JNIEnv.CallVoidMethod (Handle, id_unregisterOnDateChangedListener_Lcom_calrario_materialdatetimepicker_date_DatePickerDialog_OnDateChangedListener_, new JValue (p0));
        }
    }
}
