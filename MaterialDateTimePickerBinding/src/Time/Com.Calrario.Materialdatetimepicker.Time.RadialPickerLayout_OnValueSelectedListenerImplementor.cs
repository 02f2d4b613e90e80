/*
 * Exposes a Java time-picker view (RadialPickerLayout) to C# through JNI, and turns its single
 * value-selection listener into three C# events. Property accessors look up Java method IDs once,
 * cache them in static fields and call Java on the object's Handle. The static n_ methods go the
 * other way: Java calls them with raw handles, which are turned into wrappers before the managed
 * member runs. All three events share one listener object. It is created and installed on the
 * first subscription, and detached once its last handler is removed.
 */
using System;
using Android.Runtime;

namespace Com.Calrario.Materialdatetimepicker.Time {
	[global::Android.Runtime.Register ("com/calrario/materialdatetimepicker/time/RadialPickerLayout", DoNotGenerateAcw = true)]
	public partial class RadialPickerLayout : global::Android.Widget.FrameLayout, global::Android.Views.View.IOnTouchListener {
		/// <summary>
		/// Cache for the Java class reference; class_ref fills it on first use and reuses it
		/// afterwards.
		/// </summary>
		internal static IntPtr java_class_handle;
		static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_;
		/// <summary>
		/// Weak reference to the one IOnValueSelectedListenerImplementor shared by the
		/// AdvancePicker, EnablePicker and ValueSelected events. Because it is weak, it does not
		/// keep the listener alive from the C# side.
		/// </summary>
		WeakReference weak_implementor_SetOnValueSelectedListener;

		/// <summary>
		/// Passing java_class_handle by ref lets JNIEnv.FindClass do the class lookup only on first
		/// access and return the cached handle after that.
		/// </summary>
		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("com/calrario/materialdatetimepicker/time/RadialPickerLayout", ref java_class_handle); }
		}

		/// <summary>
		/// Every accessor compares the runtime type against ThresholdType. For the exact bound type
		/// it makes a virtual Java call. For a C# subclass it makes a nonvirtual call on this
		/// class, so a subclass override that calls base does not route back into its own Java
		/// override and recurse.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (RadialPickerLayout); }
		}

		/// <summary>
		/// Wraps an existing Java instance; transfer states whether this wrapper takes ownership of
		/// javaReference or only borrows it.
		/// </summary>
		protected RadialPickerLayout (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		static Delegate cb_getCurrentItemShowing;
		/// <summary>
		/// Builds the JNI callback delegate on first request and caches it in
		/// cb_getCurrentItemShowing, so later requests return the same instance. The other
		/// Get...Handler methods follow the same pattern.
		/// </summary>
		static Delegate GetGetCurrentItemShowingHandler ()
		{
			if (cb_getCurrentItemShowing == null)
				cb_getCurrentItemShowing = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetCurrentItemShowing);
			return cb_getCurrentItemShowing;
		}

		/// <summary>
		/// Entry point used when Java calls getCurrentItemShowing on a managed subclass.
		/// DoNotTransfer is used because native__this belongs to the calling JNI frame and must not
		/// be released by the wrapper.
		/// </summary>
		static int n_GetCurrentItemShowing (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<RadialPickerLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.CurrentItemShowing;
		}

		static IntPtr id_getCurrentItemShowing;
		public virtual int CurrentItemShowing {
			// The Register arguments give the Java method name, its JNI signature ("()I" means no
			// arguments returning int) and the name of the handler method that supplies the
			// callback delegate.
			[Register ("getCurrentItemShowing", "()I", "GetGetCurrentItemShowingHandler")]
			get {
				// The method ID is looked up once and kept in a static field, because lookups by
				// name and signature cost more than the call itself.
				if (id_getCurrentItemShowing == IntPtr.Zero)
					id_getCurrentItemShowing = JNIEnv.GetMethodID (class_ref, "getCurrentItemShowing", "()I");
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_getCurrentItemShowing);
				else
					return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getCurrentItemShowing", "()I"));
			}
		}

		static Delegate cb_getHours;
		static Delegate GetGetHoursHandler ()
		{
			if (cb_getHours == null)
				cb_getHours = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetHours);
			return cb_getHours;
		}

		static int n_GetHours (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<RadialPickerLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Hours;
		}

		static IntPtr id_getHours;
		public virtual int Hours {
			[Register ("getHours", "()I", "GetGetHoursHandler")]
			get {
				if (id_getHours == IntPtr.Zero)
					id_getHours = JNIEnv.GetMethodID (class_ref, "getHours", "()I");
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_getHours);
				else
					return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getHours", "()I"));
			}
		}

		static Delegate cb_getIsCurrentlyAmOrPm;
		static Delegate GetGetIsCurrentlyAmOrPmHandler ()
		{
			if (cb_getIsCurrentlyAmOrPm == null)
				cb_getIsCurrentlyAmOrPm = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetIsCurrentlyAmOrPm);
			return cb_getIsCurrentlyAmOrPm;
		}

		static int n_GetIsCurrentlyAmOrPm (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<RadialPickerLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsCurrentlyAmOrPm;
		}

		static IntPtr id_getIsCurrentlyAmOrPm;
		/// <summary>
		/// Returns the raw int from Java unchanged; this wrapper gives the value no meaning.
		/// </summary>
		public virtual int IsCurrentlyAmOrPm {
			[Register ("getIsCurrentlyAmOrPm", "()I", "GetGetIsCurrentlyAmOrPmHandler")]
			get {
				if (id_getIsCurrentlyAmOrPm == IntPtr.Zero)
					id_getIsCurrentlyAmOrPm = JNIEnv.GetMethodID (class_ref, "getIsCurrentlyAmOrPm", "()I");
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_getIsCurrentlyAmOrPm);
				else
					return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getIsCurrentlyAmOrPm", "()I"));
			}
		}

		static Delegate cb_getMinutes;
		static Delegate GetGetMinutesHandler ()
		{
			if (cb_getMinutes == null)
				cb_getMinutes = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetMinutes);
			return cb_getMinutes;
		}

		static int n_GetMinutes (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<RadialPickerLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Minutes;
		}

		static IntPtr id_getMinutes;
		public virtual int Minutes {
			[Register ("getMinutes", "()I", "GetGetMinutesHandler")]
			get {
				if (id_getMinutes == IntPtr.Zero)
					id_getMinutes = JNIEnv.GetMethodID (class_ref, "getMinutes", "()I");
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_getMinutes);
				else
					return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getMinutes", "()I"));
			}
		}

		static Delegate cb_getSeconds;
		static Delegate GetGetSecondsHandler ()
		{
			if (cb_getSeconds == null)
				cb_getSeconds = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetSeconds);
			return cb_getSeconds;
		}

		static int n_GetSeconds (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<RadialPickerLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Seconds;
		}

		static IntPtr id_getSeconds;
		public virtual int Seconds {
			[Register ("getSeconds", "()I", "GetGetSecondsHandler")]
			get {
				if (id_getSeconds == IntPtr.Zero)
					id_getSeconds = JNIEnv.GetMethodID (class_ref, "getSeconds", "()I");
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_getSeconds);
				else
					return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getSeconds", "()I"));
			}
		}

		static Delegate cb_getTime;
		static Delegate GetGetTimeHandler ()
		{
			if (cb_getTime == null)
				cb_getTime = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetTime);
			return cb_getTime;
		}

		/// <summary>
		/// Hands a managed Timepoint back to Java. ToLocalJniHandle yields a local reference that
		/// the Java caller receives as the return value.
		/// </summary>
		static IntPtr n_GetTime (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<RadialPickerLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Time);
		}

		static Delegate cb_setTime_Lcom_calrario_materialdatetimepicker_time_Timepoint_;
		static Delegate GetSetTime_Lcom_calrario_materialdatetimepicker_time_Timepoint_Handler ()
		{
			if (cb_setTime_Lcom_calrario_materialdatetimepicker_time_Timepoint_ == null)
				cb_setTime_Lcom_calrario_materialdatetimepicker_time_Timepoint_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetTime_Lcom_calrario_materialdatetimepicker_time_Timepoint_);
			return cb_setTime_Lcom_calrario_materialdatetimepicker_time_Timepoint_;
		}

		/// <summary>
		/// Both the layout handle and the Timepoint handle are borrowed from the Java call, so
		/// neither wrapper takes ownership.
		/// </summary>
		static void n_SetTime_Lcom_calrario_materialdatetimepicker_time_Timepoint_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<RadialPickerLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Time.Timepoint> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Time = p0;
		}

		/// <summary>
		/// Separate cached method IDs for getTime and setTime, both looked up on class_ref the
		/// first time they are needed.
		/// </summary>
		static IntPtr id_getTime;
		static IntPtr id_setTime_Lcom_calrario_materialdatetimepicker_time_Timepoint_;
		public virtual global::Com.Calrario.Materialdatetimepicker.Time.Timepoint Time {
			[Register ("getTime", "()Lcom/calrario/materialdatetimepicker/time/Timepoint;", "GetGetTimeHandler")]
			get {
				if (id_getTime == IntPtr.Zero)
					id_getTime = JNIEnv.GetMethodID (class_ref, "getTime", "()Lcom/calrario/materialdatetimepicker/time/Timepoint;");
				// TransferLocalRef lets the returned Timepoint wrapper take over the local
				// reference produced by CallObjectMethod, so that reference is not leaked.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Time.Timepoint> (JNIEnv.CallObjectMethod (Handle, id_getTime), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Time.Timepoint> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getTime", "()Lcom/calrario/materialdatetimepicker/time/Timepoint;")), JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setTime", "(Lcom/calrario/materialdatetimepicker/time/Timepoint;)V", "GetSetTime_Lcom_calrario_materialdatetimepicker_time_Timepoint_Handler")]
			set {
				if (id_setTime_Lcom_calrario_materialdatetimepicker_time_Timepoint_ == IntPtr.Zero)
					id_setTime_Lcom_calrario_materialdatetimepicker_time_Timepoint_ = JNIEnv.GetMethodID (class_ref, "setTime", "(Lcom/calrario/materialdatetimepicker/time/Timepoint;)V");
				// A single-element JValue array carries the Timepoint's JNI handle as the one
				// argument of setTime.
				JValue[] __args = new JValue[1];
				__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setTime_Lcom_calrario_materialdatetimepicker_time_Timepoint_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setTime", "(Lcom/calrario/materialdatetimepicker/time/Timepoint;)V"), __args);
			}
		}

		static Delegate cb_initialize_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_time_TimePickerDialog_Lcom_calrario_materialdatetimepicker_time_Timepoint_Z;
		static Delegate GetInitialize_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_time_TimePickerDialog_Lcom_calrario_materialdatetimepicker_time_Timepoint_ZHandler ()
		{
			if (cb_initialize_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_time_TimePickerDialog_Lcom_calrario_materialdatetimepicker_time_Timepoint_Z == null)
				cb_initialize_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_time_TimePickerDialog_Lcom_calrario_materialdatetimepicker_time_Timepoint_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, bool>) n_Initialize_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_time_TimePickerDialog_Lcom_calrario_materialdatetimepicker_time_Timepoint_Z);
			return cb_initialize_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_time_TimePickerDialog_Lcom_calrario_materialdatetimepicker_time_Timepoint_Z;
		}

		/// <summary>
		/// Java passes a Context, a TimePickerDialog, a Timepoint and a boolean. Each object handle
		/// is resolved to its wrapper without taking ownership before Initialize is called.
		/// </summary>
		static void n_Initialize_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_time_TimePickerDialog_Lcom_calrario_materialdatetimepicker_time_Timepoint_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, bool p3)
		{
			var __this = global::Java.Lang.Object.GetObject<RadialPickerLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			var p1 = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Time.TimePickerDialog> (native_p1, JniHandleOwnership.DoNotTransfer);
			var p2 = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Time.Timepoint> (native_p2, JniHandleOwnership.DoNotTransfer);
			__this.Initialize (p0, p1, p2, p3);
		}

		static Delegate cb_onTouch_Landroid_view_View_Landroid_view_MotionEvent_;
		static Delegate GetOnTouch_Landroid_view_View_Landroid_view_MotionEvent_Handler ()
		{
			if (cb_onTouch_Landroid_view_View_Landroid_view_MotionEvent_ == null)
				cb_onTouch_Landroid_view_View_Landroid_view_MotionEvent_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, bool>) n_OnTouch_Landroid_view_View_Landroid_view_MotionEvent_);
			return cb_onTouch_Landroid_view_View_Landroid_view_MotionEvent_;
		}

		/// <summary>
		/// Touch callback from Java. The bool that OnTouch returns goes straight back to Java as
		/// the listener result.
		/// </summary>
		static bool n_OnTouch_Landroid_view_View_Landroid_view_MotionEvent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<RadialPickerLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_p0, JniHandleOwnership.DoNotTransfer);
			var p1 = global::Java.Lang.Object.GetObject<global::Android.Views.MotionEvent> (native_p1, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.OnTouch (p0, p1);
			return __ret;
		}

		static Delegate cb_setAmOrPm_I;
		static Delegate GetSetAmOrPm_IHandler ()
		{
			if (cb_setAmOrPm_I == null)
				cb_setAmOrPm_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetAmOrPm_I);
			return cb_setAmOrPm_I;
		}

		static void n_SetAmOrPm_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<RadialPickerLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetAmOrPm (p0);
		}

		static Delegate cb_setCurrentItemShowing_IZ;
		static Delegate GetSetCurrentItemShowing_IZHandler ()
		{
			if (cb_setCurrentItemShowing_IZ == null)
				cb_setCurrentItemShowing_IZ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, bool>) n_SetCurrentItemShowing_IZ);
			return cb_setCurrentItemShowing_IZ;
		}

		static void n_SetCurrentItemShowing_IZ (IntPtr jnienv, IntPtr native__this, int p0, bool p1)
		{
			var __this = global::Java.Lang.Object.GetObject<RadialPickerLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetCurrentItemShowing (p0, p1);
		}

		static Delegate cb_setOnValueSelectedListener_Lcom_calrario_materialdatetimepicker_time_RadialPickerLayout_OnValueSelectedListener_;
		static Delegate GetSetOnValueSelectedListener_Lcom_calrario_materialdatetimepicker_time_RadialPickerLayout_OnValueSelectedListener_Handler ()
		{
			if (cb_setOnValueSelectedListener_Lcom_calrario_materialdatetimepicker_time_RadialPickerLayout_OnValueSelectedListener_ == null)
				cb_setOnValueSelectedListener_Lcom_calrario_materialdatetimepicker_time_RadialPickerLayout_OnValueSelectedListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetOnValueSelectedListener_Lcom_calrario_materialdatetimepicker_time_RadialPickerLayout_OnValueSelectedListener_);
			return cb_setOnValueSelectedListener_Lcom_calrario_materialdatetimepicker_time_RadialPickerLayout_OnValueSelectedListener_;
		}

		static void n_SetOnValueSelectedListener_Lcom_calrario_materialdatetimepicker_time_RadialPickerLayout_OnValueSelectedListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<RadialPickerLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<IOnValueSelectedListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetOnValueSelectedListener (p0);
		}

		static Delegate cb_trySettingInputEnabled_Z;
		static Delegate GetTrySettingInputEnabled_ZHandler ()
		{
			if (cb_trySettingInputEnabled_Z == null)
				cb_trySettingInputEnabled_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, bool>) n_TrySettingInputEnabled_Z);
			return cb_trySettingInputEnabled_Z;
		}

		/// <summary>
		/// The bool result of TrySettingInputEnabled is returned to Java unchanged.
		/// </summary>
		static bool n_TrySettingInputEnabled_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			var __this = global::Java.Lang.Object.GetObject<RadialPickerLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.TrySettingInputEnabled (p0);
		}

		/// <summary>
		/// Static slots for the JNI method IDs of initialize, onTouch, setAmOrPm,
		/// setCurrentItemShowing, setOnValueSelectedListener and trySettingInputEnabled; each
		/// starts as IntPtr.Zero.
		/// </summary>
		static IntPtr id_initialize_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_time_TimePickerDialog_Lcom_calrario_materialdatetimepicker_time_Timepoint_Z;
		static IntPtr id_onTouch_Landroid_view_View_Landroid_view_MotionEvent_;
		static IntPtr id_setAmOrPm_I;
		static IntPtr id_setCurrentItemShowing_IZ;
		static IntPtr id_setOnValueSelectedListener_Lcom_calrario_materialdatetimepicker_time_RadialPickerLayout_OnValueSelectedListener_;
		static IntPtr id_trySettingInputEnabled_Z;

		/// <summary>
		/// On add, EventHelper reuses the implementor held by the weak reference. If there is none,
		/// it creates one with __CreateIOnValueSelectedListenerImplementor and installs it on the
		/// Java view through SetOnValueSelectedListener. The handler is then appended to
		/// AdvancePickerHandler.
		/// </summary>
		public event EventHandler<AdvancePickerEventArgs> AdvancePicker {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<IOnValueSelectedListener, IOnValueSelectedListenerImplementor> (
						ref weak_implementor_SetOnValueSelectedListener,
						__CreateIOnValueSelectedListenerImplementor,
						SetOnValueSelectedListener,
						__h => __h.AdvancePickerHandler += value);
			}
			// On remove, the handler is taken off. If __IsEmpty then reports that none of the
			// three handler fields holds anything, SetOnValueSelectedListener(null) detaches the
			// listener from the Java view.
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<IOnValueSelectedListener, IOnValueSelectedListenerImplementor> (
						ref weak_implementor_SetOnValueSelectedListener,
						IOnValueSelectedListenerImplementor.__IsEmpty,
						__v => SetOnValueSelectedListener (null),
						__h => __h.AdvancePickerHandler -= value);
			}
		}

		/// <summary>
		/// Shares the same implementor as AdvancePicker and ValueSelected. Subscribing here after
		/// another event already has handlers does not install a second Java listener.
		/// </summary>
		public event EventHandler EnablePicker {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<IOnValueSelectedListener, IOnValueSelectedListenerImplementor> (
						ref weak_implementor_SetOnValueSelectedListener,
						__CreateIOnValueSelectedListenerImplementor,
						SetOnValueSelectedListener,
						__h => __h.EnablePickerHandler += value);
			}
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<IOnValueSelectedListener, IOnValueSelectedListenerImplementor> (
						ref weak_implementor_SetOnValueSelectedListener,
						IOnValueSelectedListenerImplementor.__IsEmpty,
						__v => SetOnValueSelectedListener (null),
						__h => __h.EnablePickerHandler -= value);
			}
		}

		/// <summary>
		/// Maps the Java onValueSelected callback; handlers receive the selected Timepoint in
		/// ValueSelectedEventArgs.P0.
		/// </summary>
		public event EventHandler<ValueSelectedEventArgs> ValueSelected {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<IOnValueSelectedListener, IOnValueSelectedListenerImplementor> (
						ref weak_implementor_SetOnValueSelectedListener,
						__CreateIOnValueSelectedListenerImplementor,
						SetOnValueSelectedListener,
						__h => __h.OnValueSelectedHandler += value);
			}
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<IOnValueSelectedListener, IOnValueSelectedListenerImplementor> (
						ref weak_implementor_SetOnValueSelectedListener,
						IOnValueSelectedListenerImplementor.__IsEmpty,
						__v => SetOnValueSelectedListener (null),
						__h => __h.OnValueSelectedHandler -= value);
			}
		}

		/// <summary>
		/// Passes this layout as the sender that every raised event will report.
		/// </summary>
		IOnValueSelectedListenerImplementor __CreateIOnValueSelectedListenerImplementor ()
		{
			return new IOnValueSelectedListenerImplementor (this);
		}

		[global::Android.Runtime.Register ("com/calrario/materialdatetimepicker/time/RadialPickerLayout$OnValueSelectedListener", "", "Com.Calrario.Materialdatetimepicker.Time.RadialPickerLayout/IOnValueSelectedListenerInvoker")]
		public interface IOnValueSelectedListener : IJavaObject {
			[Register ("advancePicker", "(I)V", "GetAdvancePicker_IHandler:Com.Calrario.Materialdatetimepicker.Time.RadialPickerLayout/IOnValueSelectedListenerInvoker, MaterialDateTimePickerBinding")]
			void AdvancePicker (int p0);

			[Register ("enablePicker", "()V", "GetEnablePickerHandler:Com.Calrario.Materialdatetimepicker.Time.RadialPickerLayout/IOnValueSelectedListenerInvoker, MaterialDateTimePickerBinding")]
			void EnablePicker ();

			[Register ("onValueSelected", "(Lcom/calrario/materialdatetimepicker/time/Timepoint;)V", "GetOnValueSelected_Lcom_calrario_materialdatetimepicker_time_Timepoint_Handler:Com.Calrario.Materialdatetimepicker.Time.RadialPickerLayout/IOnValueSelectedListenerInvoker, MaterialDateTimePickerBinding")]
			void OnValueSelected (global::Com.Calrario.Materialdatetimepicker.Time.Timepoint p0);
		}

		[global::Android.Runtime.Register ("com/calrario/materialdatetimepicker/time/RadialPickerLayout$OnValueSelectedListener", DoNotGenerateAcw = true)]
		internal partial class IOnValueSelectedListenerInvoker : global::Java.Lang.Object, IOnValueSelectedListener {
			/// <summary>
			/// Resolved once, when the type is first used. Validate uses it to check that a handle
			/// really implements the listener interface.
			/// </summary>
			static IntPtr java_class_ref = JNIEnv.FindClass ("com/calrario/materialdatetimepicker/time/RadialPickerLayout$OnValueSelectedListener");

			/// <summary>
			/// Global reference to the concrete Java class of this particular wrapped object, not
			/// the interface. Method IDs are therefore looked up per instance.
			/// </summary>
			IntPtr class_ref;

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (IOnValueSelectedListenerInvoker); }
			}

			/// <summary>
			/// Resolves a handle through the runtime's object mapping instead of always
			/// constructing a new invoker.
			/// </summary>
			public static IOnValueSelectedListener GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IOnValueSelectedListener> (handle, transfer);
			}

			/// <summary>
			/// Runs before the base constructor so a handle of the wrong Java type fails with
			/// InvalidCastException. This happens before any wrapper is built around it.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
								JNIEnv.GetClassNameFromInstance (handle), "com.calrario.materialdatetimepicker.time.RadialPickerLayout.OnValueSelectedListener"));
				return handle;
			}

			/// <summary>
			/// Releases the global class reference exactly once. Zeroing it afterwards makes a
			/// second Dispose skip DeleteGlobalRef.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (class_ref);
				class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IOnValueSelectedListenerInvoker (IntPtr handle, JniHandleOwnership transfer)
				: base (Validate (handle), transfer)
			{
				// GetObjectClass returns a local reference. It is promoted to a global one so it
				// stays valid beyond the current JNI frame, and then the local reference is freed.
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			static Delegate cb_advancePicker_I;
			static Delegate GetAdvancePicker_IHandler ()
			{
				if (cb_advancePicker_I == null)
					cb_advancePicker_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_AdvancePicker_I);
				return cb_advancePicker_I;
			}

			/// <summary>
			/// Called from Java when a managed listener's advancePicker runs; the wrapper borrows
			/// the handle and forwards the int unchanged.
			/// </summary>
			static void n_AdvancePicker_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				var __this = global::Java.Lang.Object.GetObject<IOnValueSelectedListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.AdvancePicker (p0);
			}

			IntPtr id_advancePicker_I;

			static Delegate cb_enablePicker;
			static Delegate GetEnablePickerHandler ()
			{
				if (cb_enablePicker == null)
					cb_enablePicker = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_EnablePicker);
				return cb_enablePicker;
			}

			static void n_EnablePicker (IntPtr jnienv, IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<IOnValueSelectedListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.EnablePicker ();
			}

			IntPtr id_enablePicker;
			/// <summary>
			/// Looks up enablePicker on the instance's own class the first time, caches the ID on
			/// this invoker, then calls it with no arguments.
			/// </summary>
			public void EnablePicker ()
			{
				if (id_enablePicker == IntPtr.Zero)
					id_enablePicker = JNIEnv.GetMethodID (class_ref, "enablePicker", "()V");
				JNIEnv.CallVoidMethod (Handle, id_enablePicker);
			}

			static Delegate cb_onValueSelected_Lcom_calrario_materialdatetimepicker_time_Timepoint_;
			static Delegate GetOnValueSelected_Lcom_calrario_materialdatetimepicker_time_Timepoint_Handler ()
			{
				if (cb_onValueSelected_Lcom_calrario_materialdatetimepicker_time_Timepoint_ == null)
					cb_onValueSelected_Lcom_calrario_materialdatetimepicker_time_Timepoint_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnValueSelected_Lcom_calrario_materialdatetimepicker_time_Timepoint_);
				return cb_onValueSelected_Lcom_calrario_materialdatetimepicker_time_Timepoint_;
			}

			/// <summary>
			/// Resolves the Timepoint handle without taking ownership and passes the wrapper to the
			/// managed OnValueSelected.
			/// </summary>
			static void n_OnValueSelected_Lcom_calrario_materialdatetimepicker_time_Timepoint_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				var __this = global::Java.Lang.Object.GetObject<IOnValueSelectedListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				var p0 = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Time.Timepoint> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnValueSelected (p0);
			}

			IntPtr id_onValueSelected_Lcom_calrario_materialdatetimepicker_time_Timepoint_;
		}

		/// <summary>
		/// Carries the int that Java passed to advancePicker, exposed read-only as P0.
		/// </summary>
		public class AdvancePickerEventArgs : EventArgs {
			int p0;

			public AdvancePickerEventArgs (int p0)
			{
				this.p0 = p0;
			}

			public int P0 {
				get { return p0; }
			}
		}

		/// <summary>
		/// Carries the Timepoint that Java passed to onValueSelected, exposed read-only as P0. It
		/// may be null if Java passed null.
		/// </summary>
		public class ValueSelectedEventArgs : EventArgs {
			global::Com.Calrario.Materialdatetimepicker.Time.Timepoint p0;

			public ValueSelectedEventArgs (global::Com.Calrario.Materialdatetimepicker.Time.Timepoint p0)
			{
				this.p0 = p0;
			}

			public global::Com.Calrario.Materialdatetimepicker.Time.Timepoint P0 {
				get { return p0; }
			}
		}

		/// <summary>
		/// Java-visible listener that the layout receives when C# code subscribes to its events.
		/// Each Java callback raises the matching C# delegate field.
		/// </summary>
		[global::Android.Runtime.Register ("mono/com/calrario/materialdatetimepicker/time/RadialPickerLayout_OnValueSelectedListenerImplementor")]
		internal sealed class IOnValueSelectedListenerImplementor : Java.Lang.Object, IJavaObject, IOnValueSelectedListener {
			/// <summary>
			/// The object reported as sender; __CreateIOnValueSelectedListenerImplementor sets it
			/// to the owning RadialPickerLayout.
			/// </summary>
			object sender;

			public EventHandler<AdvancePickerEventArgs> AdvancePickerHandler;
			public EventHandler EnablePickerHandler;
			public EventHandler<ValueSelectedEventArgs> OnValueSelectedHandler;

			/// <summary>
			/// StartCreateInstance and FinishCreateInstance construct the Java peer through its
			/// no-argument constructor. The wrapper takes ownership of the returned local
			/// reference.
			/// </summary>
			public IOnValueSelectedListenerImplementor (object sender)
				: base (
					JNIEnv.StartCreateInstance ("mono/com/calrario/materialdatetimepicker/time/RadialPickerLayout_OnValueSelectedListenerImplementor", "()V"),
					JniHandleOwnership.TransferLocalRef)
			{
				global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
				this.sender = sender;
			}

			public void AdvancePicker (int p0)
			{
				// The delegate is copied to a local before the null check, so a handler removed on
				// another thread between the check and the call cannot cause a null invocation.
				var __h = AdvancePickerHandler;
				if (__h != null)
					__h (sender, new AdvancePickerEventArgs (p0));
			}

			public void EnablePicker ()
			{
				var __h = EnablePickerHandler;
				if (__h != null)
					__h (sender, new EventArgs ());
			}

			public void OnValueSelected (global::Com.Calrario.Materialdatetimepicker.Time.Timepoint p0)
			{
				var __h = OnValueSelectedHandler;
				if (__h != null)
					__h (sender, new ValueSelectedEventArgs (p0));
			}

			/// <summary>
			/// True only when all three handler fields are null. The event remove accessors rely on
			/// this to decide when to detach the listener from the Java view.
			/// </summary>
			internal static bool __IsEmpty (IOnValueSelectedListenerImplementor value)
			{
				return value.AdvancePickerHandler == null && value.EnablePickerHandler == null && value.OnValueSelectedHandler == null;
			}
		}
	}
}
