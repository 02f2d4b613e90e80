/*
 * Exposes the Java MonthView calendar view to C# through JNI. Protected properties read and write
 * the Java object's fields, virtual wrappers call its Java methods, and static n_ callbacks let
 * the Java side run managed overrides. Every field and method ID is looked up by name and JNI type
 * signature on first use and cached in a static IntPtr, where IntPtr.Zero means not yet resolved,
 * and all of them are resolved against class_ref. Each call into Java chooses between virtual
 * dispatch and a nonvirtual call to the Java implementation by comparing the runtime type with
 * ThresholdType. Day clicks come from Java through the OnDayClickListener interface: the invoker
 * wraps Java listener objects for C# callers and supplies the callback that reaches managed
 * listeners, and the DayClick event installs a managed implementor that turns each click into a
 * DayClickEventArgs.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Com.Calrario.Materialdatetimepicker.Date;
using Android.Content;
using Widget=Android.Widget;

namespace Com.Calrario.Materialdatetimepicker.Date
{
	[global::Android.Runtime.Register ("com/calrario/materialdatetimepicker/date/MonthView", DoNotGenerateAcw=true)]
	public abstract partial class MonthView : global::Android.Views.View
	{
		/// <summary>
		/// These values are C# constants, so reading them makes no JNI call and they stay at these
		/// numbers no matter what the Java class holds at run time. The static properties further
		/// down are different: each one reads the live Java field on every access.
		/// </summary>
		[Register ("DEFAULT_FOCUS_MONTH")]
		protected const int DefaultFocusMonth = -1;

		[Register ("DEFAULT_NUM_DAYS")]
		protected const int DefaultNumDays = 7;

		[Register ("DEFAULT_NUM_ROWS")]
		protected const int DefaultNumRows = 6;

		[Register ("DEFAULT_SELECTED_DAY")]
		protected const int DefaultSelectedDay = -1;

		/// <summary>
		/// Held as a plain int rather than a bool, so callers compare against 0 instead of testing
		/// true or false.
		/// </summary>
		[Register ("DEFAULT_SHOW_WK_NUM")]
		protected const int DefaultShowWkNum = 0;

		[Register ("DEFAULT_WEEK_START")]
		protected const int DefaultWeekStart = 1;

		[Register ("MAX_NUM_ROWS")]
		protected const int MaxNumRows = 6;

		/// <summary>
		/// Each key is a plain string. The map that the SetMonthParams callback converts has string
		/// keys and java.lang.Integer values, so a key like these paired with a boxed integer fits
		/// that map's type.
		/// </summary>
		[Register ("VIEW_PARAMS_FOCUS_MONTH")]
		public const string ViewParamsFocusMonth = "focus_month";

		[Register ("VIEW_PARAMS_HEIGHT")]
		public const string ViewParamsHeight = "height";

		[Register ("VIEW_PARAMS_MONTH")]
		public const string ViewParamsMonth = "month";

		[Register ("VIEW_PARAMS_NUM_DAYS")]
		public const string ViewParamsNumDays = "num_days";

		[Register ("VIEW_PARAMS_SELECTED_DAY")]
		public const string ViewParamsSelectedDay = "selected_day";

		[Register ("VIEW_PARAMS_SHOW_WK_NUM")]
		public const string ViewParamsShowWkNum = "show_wk_num";

		[Register ("VIEW_PARAMS_WEEK_START")]
		public const string ViewParamsWeekStart = "week_start";

		[Register ("VIEW_PARAMS_YEAR")]
		public const string ViewParamsYear = "year";

		/// <summary>
		/// Cached JNI field ID for the Java static DAY_SELECTED_CIRCLE_SIZE. It stays IntPtr.Zero
		/// until the property is first used, and every field property below follows the same
		/// pattern with its own cache.
		/// </summary>
		static IntPtr DAY_SELECTED_CIRCLE_SIZE_jfieldId;

		/// <summary>
		/// The property is static, so reads and writes go to the single Java class field shared by
		/// every MonthView instance, and a set changes the value all views see. The signature "I"
		/// asks JNI for a Java int field.
		/// </summary>
		[Register ("DAY_SELECTED_CIRCLE_SIZE")]
		protected static int DaySelectedCircleSize {
			get {
				// The field ID is resolved only once and later accesses reuse it. GetStaticFieldID
				// is used instead of GetFieldID because the Java field is static, and the lookup
				// throws if no static int with this name exists.
				if (DAY_SELECTED_CIRCLE_SIZE_jfieldId == IntPtr.Zero)
					DAY_SELECTED_CIRCLE_SIZE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DAY_SELECTED_CIRCLE_SIZE", "I");
				// The value is fetched from Java on every read and no managed copy is kept, so a
				// change made on the Java side shows up here immediately.
				return JNIEnv.GetStaticIntField (class_ref, DAY_SELECTED_CIRCLE_SIZE_jfieldId);
			}
			set {
				if (DAY_SELECTED_CIRCLE_SIZE_jfieldId == IntPtr.Zero)
					DAY_SELECTED_CIRCLE_SIZE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DAY_SELECTED_CIRCLE_SIZE", "I");
				try {
					// The value is written straight into the Java static through class_ref. No
					// instance Handle is involved.
					JNIEnv.SetStaticField (class_ref, DAY_SELECTED_CIRCLE_SIZE_jfieldId, value);
				} finally {
				}
			}
		}

		static IntPtr DAY_SEPARATOR_WIDTH_jfieldId;

		[Register ("DAY_SEPARATOR_WIDTH")]
		protected static int DaySeparatorWidth {
			get {
				if (DAY_SEPARATOR_WIDTH_jfieldId == IntPtr.Zero)
					DAY_SEPARATOR_WIDTH_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DAY_SEPARATOR_WIDTH", "I");
				return JNIEnv.GetStaticIntField (class_ref, DAY_SEPARATOR_WIDTH_jfieldId);
			}
			set {
				if (DAY_SEPARATOR_WIDTH_jfieldId == IntPtr.Zero)
					DAY_SEPARATOR_WIDTH_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DAY_SEPARATOR_WIDTH", "I");
				try {
					JNIEnv.SetStaticField (class_ref, DAY_SEPARATOR_WIDTH_jfieldId, value);
				} finally {
				}
			}
		}

		/// <summary>
		/// DEFAULT_HEIGHT is read from Java at run time, unlike the const members above, so it
		/// reports whatever the Java class currently holds. Writing it affects every view at once.
		/// </summary>
		static IntPtr DEFAULT_HEIGHT_jfieldId;

		[Register ("DEFAULT_HEIGHT")]
		protected static int DefaultHeight {
			get {
				if (DEFAULT_HEIGHT_jfieldId == IntPtr.Zero)
					DEFAULT_HEIGHT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DEFAULT_HEIGHT", "I");
				return JNIEnv.GetStaticIntField (class_ref, DEFAULT_HEIGHT_jfieldId);
			}
			set {
				if (DEFAULT_HEIGHT_jfieldId == IntPtr.Zero)
					DEFAULT_HEIGHT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DEFAULT_HEIGHT", "I");
				try {
					JNIEnv.SetStaticField (class_ref, DEFAULT_HEIGHT_jfieldId, value);
				} finally {
				}
			}
		}

		static IntPtr MINI_DAY_NUMBER_TEXT_SIZE_jfieldId;

		[Register ("MINI_DAY_NUMBER_TEXT_SIZE")]
		protected static int MiniDayNumberTextSize {
			get {
				if (MINI_DAY_NUMBER_TEXT_SIZE_jfieldId == IntPtr.Zero)
					MINI_DAY_NUMBER_TEXT_SIZE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MINI_DAY_NUMBER_TEXT_SIZE", "I");
				return JNIEnv.GetStaticIntField (class_ref, MINI_DAY_NUMBER_TEXT_SIZE_jfieldId);
			}
			set {
				if (MINI_DAY_NUMBER_TEXT_SIZE_jfieldId == IntPtr.Zero)
					MINI_DAY_NUMBER_TEXT_SIZE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MINI_DAY_NUMBER_TEXT_SIZE", "I");
				try {
					JNIEnv.SetStaticField (class_ref, MINI_DAY_NUMBER_TEXT_SIZE_jfieldId, value);
				} finally {
				}
			}
		}

		/// <summary>
		/// This is another Java static int shared by all instances. A set here changes it for every
		/// MonthView, not just one.
		/// </summary>
		static IntPtr MIN_HEIGHT_jfieldId;

		[Register ("MIN_HEIGHT")]
		protected static int MinHeight {
			get {
				if (MIN_HEIGHT_jfieldId == IntPtr.Zero)
					MIN_HEIGHT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MIN_HEIGHT", "I");
				return JNIEnv.GetStaticIntField (class_ref, MIN_HEIGHT_jfieldId);
			}
			set {
				if (MIN_HEIGHT_jfieldId == IntPtr.Zero)
					MIN_HEIGHT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MIN_HEIGHT", "I");
				try {
					JNIEnv.SetStaticField (class_ref, MIN_HEIGHT_jfieldId, value);
				} finally {
				}
			}
		}

		static IntPtr MONTH_DAY_LABEL_TEXT_SIZE_jfieldId;

		[Register ("MONTH_DAY_LABEL_TEXT_SIZE")]
		protected static int MonthDayLabelTextSize {
			get {
				if (MONTH_DAY_LABEL_TEXT_SIZE_jfieldId == IntPtr.Zero)
					MONTH_DAY_LABEL_TEXT_SIZE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MONTH_DAY_LABEL_TEXT_SIZE", "I");
				return JNIEnv.GetStaticIntField (class_ref, MONTH_DAY_LABEL_TEXT_SIZE_jfieldId);
			}
			set {
				if (MONTH_DAY_LABEL_TEXT_SIZE_jfieldId == IntPtr.Zero)
					MONTH_DAY_LABEL_TEXT_SIZE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MONTH_DAY_LABEL_TEXT_SIZE", "I");
				try {
					JNIEnv.SetStaticField (class_ref, MONTH_DAY_LABEL_TEXT_SIZE_jfieldId, value);
				} finally {
				}
			}
		}

		static IntPtr MONTH_LABEL_TEXT_SIZE_jfieldId;

		[Register ("MONTH_LABEL_TEXT_SIZE")]
		protected static int MonthLabelTextSize {
			get {
				if (MONTH_LABEL_TEXT_SIZE_jfieldId == IntPtr.Zero)
					MONTH_LABEL_TEXT_SIZE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MONTH_LABEL_TEXT_SIZE", "I");
				return JNIEnv.GetStaticIntField (class_ref, MONTH_LABEL_TEXT_SIZE_jfieldId);
			}
			set {
				if (MONTH_LABEL_TEXT_SIZE_jfieldId == IntPtr.Zero)
					MONTH_LABEL_TEXT_SIZE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MONTH_LABEL_TEXT_SIZE", "I");
				try {
					JNIEnv.SetStaticField (class_ref, MONTH_LABEL_TEXT_SIZE_jfieldId, value);
				} finally {
				}
			}
		}

		/// <summary>
		/// Field ID for the instance field mController. Its signature names the Java
		/// DatePickerController interface, so the lookup throws if the Java field is declared with
		/// any other type.
		/// </summary>
		static IntPtr mController_jfieldId;

		[Register ("mController")]
		protected IDatePickerController MController {
			get {
				if (mController_jfieldId == IntPtr.Zero)
					mController_jfieldId = JNIEnv.GetFieldID (class_ref, "mController", "Lcom/calrario/materialdatetimepicker/date/DatePickerController;");
				// GetObjectField returns a JNI local reference. TransferLocalRef hands that
				// reference to GetObject, which takes ownership of it, so no DeleteLocalRef is
				// needed here. A null Java field comes back as null.
				IntPtr __ret = JNIEnv.GetObjectField (Handle, mController_jfieldId);
				return global::Java.Lang.Object.GetObject<IDatePickerController> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (mController_jfieldId == IntPtr.Zero)
					mController_jfieldId = JNIEnv.GetFieldID (class_ref, "mController", "Lcom/calrario/materialdatetimepicker/date/DatePickerController;");
				// ToLocalJniHandle creates a new local reference for the value, or IntPtr.Zero for
				// null, which stores a Java null. The finally block deletes it after SetField
				// whether or not SetField throws, so repeated sets don't pile up local references.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					// SetField on Handle targets this view's own Java object, whereas the static
					// setters above target class_ref.
					JNIEnv.SetField (Handle, mController_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Object field of type java.util.Calendar. Its getter and setter handle local references
		/// exactly as MController does.
		/// </summary>
		static IntPtr mDayLabelCalendar_jfieldId;

		[Register ("mDayLabelCalendar")]
		protected global::Java.Util.Calendar MDayLabelCalendar {
			get {
				if (mDayLabelCalendar_jfieldId == IntPtr.Zero)
					mDayLabelCalendar_jfieldId = JNIEnv.GetFieldID (class_ref, "mDayLabelCalendar", "Ljava/util/Calendar;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, mDayLabelCalendar_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Java.Util.Calendar> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (mDayLabelCalendar_jfieldId == IntPtr.Zero)
					mDayLabelCalendar_jfieldId = JNIEnv.GetFieldID (class_ref, "mDayLabelCalendar", "Ljava/util/Calendar;");
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, mDayLabelCalendar_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Instance int fields go through GetIntField and SetField on Handle. There is nothing to
		/// release afterwards, because ints cross JNI by value.
		/// </summary>
		static IntPtr mDayTextColor_jfieldId;

		[Register ("mDayTextColor")]
		protected int MDayTextColor {
			get {
				if (mDayTextColor_jfieldId == IntPtr.Zero)
					mDayTextColor_jfieldId = JNIEnv.GetFieldID (class_ref, "mDayTextColor", "I");
				return JNIEnv.GetIntField (Handle, mDayTextColor_jfieldId);
			}
			set {
				if (mDayTextColor_jfieldId == IntPtr.Zero)
					mDayTextColor_jfieldId = JNIEnv.GetFieldID (class_ref, "mDayTextColor", "I");
				try {
					JNIEnv.SetField (Handle, mDayTextColor_jfieldId, value);
				} finally {
				}
			}
		}

		static IntPtr mDisabledDayTextColor_jfieldId;

		[Register ("mDisabledDayTextColor")]
		protected int MDisabledDayTextColor {
			get {
				if (mDisabledDayTextColor_jfieldId == IntPtr.Zero)
					mDisabledDayTextColor_jfieldId = JNIEnv.GetFieldID (class_ref, "mDisabledDayTextColor", "I");
				return JNIEnv.GetIntField (Handle, mDisabledDayTextColor_jfieldId);
			}
			set {
				if (mDisabledDayTextColor_jfieldId == IntPtr.Zero)
					mDisabledDayTextColor_jfieldId = JNIEnv.GetFieldID (class_ref, "mDisabledDayTextColor", "I");
				try {
					JNIEnv.SetField (Handle, mDisabledDayTextColor_jfieldId, value);
				} finally {
				}
			}
		}

		static IntPtr mEdgePadding_jfieldId;

		[Register ("mEdgePadding")]
		protected int MEdgePadding {
			get {
				if (mEdgePadding_jfieldId == IntPtr.Zero)
					mEdgePadding_jfieldId = JNIEnv.GetFieldID (class_ref, "mEdgePadding", "I");
				return JNIEnv.GetIntField (Handle, mEdgePadding_jfieldId);
			}
			set {
				if (mEdgePadding_jfieldId == IntPtr.Zero)
					mEdgePadding_jfieldId = JNIEnv.GetFieldID (class_ref, "mEdgePadding", "I");
				try {
					JNIEnv.SetField (Handle, mEdgePadding_jfieldId, value);
				} finally {
				}
			}
		}

		static IntPtr mFirstJulianDay_jfieldId;

		[Register ("mFirstJulianDay")]
		protected int MFirstJulianDay {
			get {
				if (mFirstJulianDay_jfieldId == IntPtr.Zero)
					mFirstJulianDay_jfieldId = JNIEnv.GetFieldID (class_ref, "mFirstJulianDay", "I");
				return JNIEnv.GetIntField (Handle, mFirstJulianDay_jfieldId);
			}
			set {
				if (mFirstJulianDay_jfieldId == IntPtr.Zero)
					mFirstJulianDay_jfieldId = JNIEnv.GetFieldID (class_ref, "mFirstJulianDay", "I");
				try {
					JNIEnv.SetField (Handle, mFirstJulianDay_jfieldId, value);
				} finally {
				}
			}
		}

		static IntPtr mFirstMonth_jfieldId;

		[Register ("mFirstMonth")]
		protected int MFirstMonth {
			get {
				if (mFirstMonth_jfieldId == IntPtr.Zero)
					mFirstMonth_jfieldId = JNIEnv.GetFieldID (class_ref, "mFirstMonth", "I");
				return JNIEnv.GetIntField (Handle, mFirstMonth_jfieldId);
			}
			set {
				if (mFirstMonth_jfieldId == IntPtr.Zero)
					mFirstMonth_jfieldId = JNIEnv.GetFieldID (class_ref, "mFirstMonth", "I");
				try {
					JNIEnv.SetField (Handle, mFirstMonth_jfieldId, value);
				} finally {
				}
			}
		}

		/// <summary>
		/// "Z" is the JNI signature for a Java boolean, so this field is read with GetBooleanField
		/// rather than GetIntField.
		/// </summary>
		static IntPtr mHasToday_jfieldId;

		[Register ("mHasToday")]
		protected bool MHasToday {
			get {
				if (mHasToday_jfieldId == IntPtr.Zero)
					mHasToday_jfieldId = JNIEnv.GetFieldID (class_ref, "mHasToday", "Z");
				return JNIEnv.GetBooleanField (Handle, mHasToday_jfieldId);
			}
			set {
				if (mHasToday_jfieldId == IntPtr.Zero)
					mHasToday_jfieldId = JNIEnv.GetFieldID (class_ref, "mHasToday", "Z");
				try {
					JNIEnv.SetField (Handle, mHasToday_jfieldId, value);
				} finally {
				}
			}
		}

		static IntPtr mHighlightedDayTextColor_jfieldId;

		[Register ("mHighlightedDayTextColor")]
		protected int MHighlightedDayTextColor {
			get {
				if (mHighlightedDayTextColor_jfieldId == IntPtr.Zero)
					mHighlightedDayTextColor_jfieldId = JNIEnv.GetFieldID (class_ref, "mHighlightedDayTextColor", "I");
				return JNIEnv.GetIntField (Handle, mHighlightedDayTextColor_jfieldId);
			}
			set {
				if (mHighlightedDayTextColor_jfieldId == IntPtr.Zero)
					mHighlightedDayTextColor_jfieldId = JNIEnv.GetFieldID (class_ref, "mHighlightedDayTextColor", "I");
				try {
					JNIEnv.SetField (Handle, mHighlightedDayTextColor_jfieldId, value);
				} finally {
				}
			}
		}

		static IntPtr mLastMonth_jfieldId;

		[Register ("mLastMonth")]
		protected int MLastMonth {
			get {
				if (mLastMonth_jfieldId == IntPtr.Zero)
					mLastMonth_jfieldId = JNIEnv.GetFieldID (class_ref, "mLastMonth", "I");
				return JNIEnv.GetIntField (Handle, mLastMonth_jfieldId);
			}
			set {
				if (mLastMonth_jfieldId == IntPtr.Zero)
					mLastMonth_jfieldId = JNIEnv.GetFieldID (class_ref, "mLastMonth", "I");
				try {
					JNIEnv.SetField (Handle, mLastMonth_jfieldId, value);
				} finally {
				}
			}
		}

		/// <summary>
		/// This is the raw Java field. The Month property further down calls the Java getMonth
		/// method instead, and a subclass may override that method.
		/// </summary>
		static IntPtr mMonth_jfieldId;

		[Register ("mMonth")]
		protected int MMonth {
			get {
				if (mMonth_jfieldId == IntPtr.Zero)
					mMonth_jfieldId = JNIEnv.GetFieldID (class_ref, "mMonth", "I");
				return JNIEnv.GetIntField (Handle, mMonth_jfieldId);
			}
			set {
				if (mMonth_jfieldId == IntPtr.Zero)
					mMonth_jfieldId = JNIEnv.GetFieldID (class_ref, "mMonth", "I");
				try {
					JNIEnv.SetField (Handle, mMonth_jfieldId, value);
				} finally {
				}
			}
		}

		/// <summary>
		/// The getter wraps a reference to the Paint object stored in the Java field; it does not
		/// create a new Paint. Changing that Paint's settings therefore changes the one held by the
		/// Java view.
		/// </summary>
		static IntPtr mMonthDayLabelPaint_jfieldId;

		[Register ("mMonthDayLabelPaint")]
		protected global::Android.Graphics.Paint MMonthDayLabelPaint {
			get {
				if (mMonthDayLabelPaint_jfieldId == IntPtr.Zero)
					mMonthDayLabelPaint_jfieldId = JNIEnv.GetFieldID (class_ref, "mMonthDayLabelPaint", "Landroid/graphics/Paint;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, mMonthDayLabelPaint_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Paint> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (mMonthDayLabelPaint_jfieldId == IntPtr.Zero)
					mMonthDayLabelPaint_jfieldId = JNIEnv.GetFieldID (class_ref, "mMonthDayLabelPaint", "Landroid/graphics/Paint;");
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, mMonthDayLabelPaint_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		static IntPtr mMonthDayTextColor_jfieldId;

		[Register ("mMonthDayTextColor")]
		protected int MMonthDayTextColor {
			get {
				if (mMonthDayTextColor_jfieldId == IntPtr.Zero)
					mMonthDayTextColor_jfieldId = JNIEnv.GetFieldID (class_ref, "mMonthDayTextColor", "I");
				return JNIEnv.GetIntField (Handle, mMonthDayTextColor_jfieldId);
			}
			set {
				if (mMonthDayTextColor_jfieldId == IntPtr.Zero)
					mMonthDayTextColor_jfieldId = JNIEnv.GetFieldID (class_ref, "mMonthDayTextColor", "I");
				try {
					JNIEnv.SetField (Handle, mMonthDayTextColor_jfieldId, value);
				} finally {
				}
			}
		}

		static IntPtr mMonthNumPaint_jfieldId;

		[Register ("mMonthNumPaint")]
		protected global::Android.Graphics.Paint MMonthNumPaint {
			get {
				if (mMonthNumPaint_jfieldId == IntPtr.Zero)
					mMonthNumPaint_jfieldId = JNIEnv.GetFieldID (class_ref, "mMonthNumPaint", "Landroid/graphics/Paint;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, mMonthNumPaint_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Paint> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (mMonthNumPaint_jfieldId == IntPtr.Zero)
					mMonthNumPaint_jfieldId = JNIEnv.GetFieldID (class_ref, "mMonthNumPaint", "Landroid/graphics/Paint;");
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, mMonthNumPaint_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		static IntPtr mMonthTitleColor_jfieldId;

		[Register ("mMonthTitleColor")]
		protected int MMonthTitleColor {
			get {
				if (mMonthTitleColor_jfieldId == IntPtr.Zero)
					mMonthTitleColor_jfieldId = JNIEnv.GetFieldID (class_ref, "mMonthTitleColor", "I");
				return JNIEnv.GetIntField (Handle, mMonthTitleColor_jfieldId);
			}
			set {
				if (mMonthTitleColor_jfieldId == IntPtr.Zero)
					mMonthTitleColor_jfieldId = JNIEnv.GetFieldID (class_ref, "mMonthTitleColor", "I");
				try {
					JNIEnv.SetField (Handle, mMonthTitleColor_jfieldId, value);
				} finally {
				}
			}
		}

		static IntPtr mMonthTitlePaint_jfieldId;

		[Register ("mMonthTitlePaint")]
		protected global::Android.Graphics.Paint MMonthTitlePaint {
			get {
				if (mMonthTitlePaint_jfieldId == IntPtr.Zero)
					mMonthTitlePaint_jfieldId = JNIEnv.GetFieldID (class_ref, "mMonthTitlePaint", "Landroid/graphics/Paint;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, mMonthTitlePaint_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Paint> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (mMonthTitlePaint_jfieldId == IntPtr.Zero)
					mMonthTitlePaint_jfieldId = JNIEnv.GetFieldID (class_ref, "mMonthTitlePaint", "Landroid/graphics/Paint;");
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, mMonthTitlePaint_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		static IntPtr mNumCells_jfieldId;

		[Register ("mNumCells")]
		protected int MNumCells {
			get {
				if (mNumCells_jfieldId == IntPtr.Zero)
					mNumCells_jfieldId = JNIEnv.GetFieldID (class_ref, "mNumCells", "I");
				return JNIEnv.GetIntField (Handle, mNumCells_jfieldId);
			}
			set {
				if (mNumCells_jfieldId == IntPtr.Zero)
					mNumCells_jfieldId = JNIEnv.GetFieldID (class_ref, "mNumCells", "I");
				try {
					JNIEnv.SetField (Handle, mNumCells_jfieldId, value);
				} finally {
				}
			}
		}

		/// <summary>
		/// Unlike the DefaultNumDays constant, this is a per-view value read from the Java instance
		/// each time.
		/// </summary>
		static IntPtr mNumDays_jfieldId;

		[Register ("mNumDays")]
		protected int MNumDays {
			get {
				if (mNumDays_jfieldId == IntPtr.Zero)
					mNumDays_jfieldId = JNIEnv.GetFieldID (class_ref, "mNumDays", "I");
				return JNIEnv.GetIntField (Handle, mNumDays_jfieldId);
			}
			set {
				if (mNumDays_jfieldId == IntPtr.Zero)
					mNumDays_jfieldId = JNIEnv.GetFieldID (class_ref, "mNumDays", "I");
				try {
					JNIEnv.SetField (Handle, mNumDays_jfieldId, value);
				} finally {
				}
			}
		}

		static IntPtr mNumRows_jfieldId;

		[Register ("mNumRows")]
		protected int MNumRows {
			get {
				if (mNumRows_jfieldId == IntPtr.Zero)
					mNumRows_jfieldId = JNIEnv.GetFieldID (class_ref, "mNumRows", "I");
				return JNIEnv.GetIntField (Handle, mNumRows_jfieldId);
			}
			set {
				if (mNumRows_jfieldId == IntPtr.Zero)
					mNumRows_jfieldId = JNIEnv.GetFieldID (class_ref, "mNumRows", "I");
				try {
					JNIEnv.SetField (Handle, mNumRows_jfieldId, value);
				} finally {
				}
			}
		}

		/// <summary>
		/// Reads or replaces the Java listener field directly. Assigning it does not update
		/// weak_implementor_SetOnDayClickListener, which the DayClick event uses to find its own
		/// implementor.
		/// </summary>
		static IntPtr mOnDayClickListener_jfieldId;

		[Register ("mOnDayClickListener")]
		protected global::Com.Calrario.Materialdatetimepicker.Date.MonthView.IOnDayClickListener MOnDayClickListener {
			get {
				if (mOnDayClickListener_jfieldId == IntPtr.Zero)
					mOnDayClickListener_jfieldId = JNIEnv.GetFieldID (class_ref, "mOnDayClickListener", "Lcom/calrario/materialdatetimepicker/date/MonthView$OnDayClickListener;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, mOnDayClickListener_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.MonthView.IOnDayClickListener> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (mOnDayClickListener_jfieldId == IntPtr.Zero)
					mOnDayClickListener_jfieldId = JNIEnv.GetFieldID (class_ref, "mOnDayClickListener", "Lcom/calrario/materialdatetimepicker/date/MonthView$OnDayClickListener;");
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, mOnDayClickListener_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		static IntPtr mRowHeight_jfieldId;

		[Register ("mRowHeight")]
		protected int MRowHeight {
			get {
				if (mRowHeight_jfieldId == IntPtr.Zero)
					mRowHeight_jfieldId = JNIEnv.GetFieldID (class_ref, "mRowHeight", "I");
				return JNIEnv.GetIntField (Handle, mRowHeight_jfieldId);
			}
			set {
				if (mRowHeight_jfieldId == IntPtr.Zero)
					mRowHeight_jfieldId = JNIEnv.GetFieldID (class_ref, "mRowHeight", "I");
				try {
					JNIEnv.SetField (Handle, mRowHeight_jfieldId, value);
				} finally {
				}
			}
		}

		/// <summary>
		/// mScale is a Java static float (signature "F"), unlike the instance fields around it. It
		/// therefore uses the static field calls, and one value is shared by all views.
		/// </summary>
		static IntPtr mScale_jfieldId;

		[Register ("mScale")]
		protected static float MScale {
			get {
				if (mScale_jfieldId == IntPtr.Zero)
					mScale_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "mScale", "F");
				return JNIEnv.GetStaticFloatField (class_ref, mScale_jfieldId);
			}
			set {
				if (mScale_jfieldId == IntPtr.Zero)
					mScale_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "mScale", "F");
				try {
					JNIEnv.SetStaticField (class_ref, mScale_jfieldId, value);
				} finally {
				}
			}
		}

		static IntPtr mSelectedCirclePaint_jfieldId;

		[Register ("mSelectedCirclePaint")]
		protected global::Android.Graphics.Paint MSelectedCirclePaint {
			get {
				if (mSelectedCirclePaint_jfieldId == IntPtr.Zero)
					mSelectedCirclePaint_jfieldId = JNIEnv.GetFieldID (class_ref, "mSelectedCirclePaint", "Landroid/graphics/Paint;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, mSelectedCirclePaint_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Paint> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (mSelectedCirclePaint_jfieldId == IntPtr.Zero)
					mSelectedCirclePaint_jfieldId = JNIEnv.GetFieldID (class_ref, "mSelectedCirclePaint", "Landroid/graphics/Paint;");
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, mSelectedCirclePaint_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		static IntPtr mSelectedDay_jfieldId;

		[Register ("mSelectedDay")]
		protected int MSelectedDay {
			get {
				if (mSelectedDay_jfieldId == IntPtr.Zero)
					mSelectedDay_jfieldId = JNIEnv.GetFieldID (class_ref, "mSelectedDay", "I");
				return JNIEnv.GetIntField (Handle, mSelectedDay_jfieldId);
			}
			set {
				if (mSelectedDay_jfieldId == IntPtr.Zero)
					mSelectedDay_jfieldId = JNIEnv.GetFieldID (class_ref, "mSelectedDay", "I");
				try {
					JNIEnv.SetField (Handle, mSelectedDay_jfieldId, value);
				} finally {
				}
			}
		}

		static IntPtr mSelectedDayTextColor_jfieldId;

		[Register ("mSelectedDayTextColor")]
		protected int MSelectedDayTextColor {
			get {
				if (mSelectedDayTextColor_jfieldId == IntPtr.Zero)
					mSelectedDayTextColor_jfieldId = JNIEnv.GetFieldID (class_ref, "mSelectedDayTextColor", "I");
				return JNIEnv.GetIntField (Handle, mSelectedDayTextColor_jfieldId);
			}
			set {
				if (mSelectedDayTextColor_jfieldId == IntPtr.Zero)
					mSelectedDayTextColor_jfieldId = JNIEnv.GetFieldID (class_ref, "mSelectedDayTextColor", "I");
				try {
					JNIEnv.SetField (Handle, mSelectedDayTextColor_jfieldId, value);
				} finally {
				}
			}
		}

		static IntPtr mSelectedLeft_jfieldId;

		[Register ("mSelectedLeft")]
		protected int MSelectedLeft {
			get {
				if (mSelectedLeft_jfieldId == IntPtr.Zero)
					mSelectedLeft_jfieldId = JNIEnv.GetFieldID (class_ref, "mSelectedLeft", "I");
				return JNIEnv.GetIntField (Handle, mSelectedLeft_jfieldId);
			}
			set {
				if (mSelectedLeft_jfieldId == IntPtr.Zero)
					mSelectedLeft_jfieldId = JNIEnv.GetFieldID (class_ref, "mSelectedLeft", "I");
				try {
					JNIEnv.SetField (Handle, mSelectedLeft_jfieldId, value);
				} finally {
				}
			}
		}

		static IntPtr mSelectedRight_jfieldId;

		[Register ("mSelectedRight")]
		protected int MSelectedRight {
			get {
				if (mSelectedRight_jfieldId == IntPtr.Zero)
					mSelectedRight_jfieldId = JNIEnv.GetFieldID (class_ref, "mSelectedRight", "I");
				return JNIEnv.GetIntField (Handle, mSelectedRight_jfieldId);
			}
			set {
				if (mSelectedRight_jfieldId == IntPtr.Zero)
					mSelectedRight_jfieldId = JNIEnv.GetFieldID (class_ref, "mSelectedRight", "I");
				try {
					JNIEnv.SetField (Handle, mSelectedRight_jfieldId, value);
				} finally {
				}
			}
		}

		static IntPtr mToday_jfieldId;

		[Register ("mToday")]
		protected int MToday {
			get {
				if (mToday_jfieldId == IntPtr.Zero)
					mToday_jfieldId = JNIEnv.GetFieldID (class_ref, "mToday", "I");
				return JNIEnv.GetIntField (Handle, mToday_jfieldId);
			}
			set {
				if (mToday_jfieldId == IntPtr.Zero)
					mToday_jfieldId = JNIEnv.GetFieldID (class_ref, "mToday", "I");
				try {
					JNIEnv.SetField (Handle, mToday_jfieldId, value);
				} finally {
				}
			}
		}

		static IntPtr mTodayNumberColor_jfieldId;

		[Register ("mTodayNumberColor")]
		protected int MTodayNumberColor {
			get {
				if (mTodayNumberColor_jfieldId == IntPtr.Zero)
					mTodayNumberColor_jfieldId = JNIEnv.GetFieldID (class_ref, "mTodayNumberColor", "I");
				return JNIEnv.GetIntField (Handle, mTodayNumberColor_jfieldId);
			}
			set {
				if (mTodayNumberColor_jfieldId == IntPtr.Zero)
					mTodayNumberColor_jfieldId = JNIEnv.GetFieldID (class_ref, "mTodayNumberColor", "I");
				try {
					JNIEnv.SetField (Handle, mTodayNumberColor_jfieldId, value);
				} finally {
				}
			}
		}

		static IntPtr mWeekStart_jfieldId;

		[Register ("mWeekStart")]
		protected int MWeekStart {
			get {
				if (mWeekStart_jfieldId == IntPtr.Zero)
					mWeekStart_jfieldId = JNIEnv.GetFieldID (class_ref, "mWeekStart", "I");
				return JNIEnv.GetIntField (Handle, mWeekStart_jfieldId);
			}
			set {
				if (mWeekStart_jfieldId == IntPtr.Zero)
					mWeekStart_jfieldId = JNIEnv.GetFieldID (class_ref, "mWeekStart", "I");
				try {
					JNIEnv.SetField (Handle, mWeekStart_jfieldId, value);
				} finally {
				}
			}
		}

		static IntPtr mWidth_jfieldId;

		[Register ("mWidth")]
		protected int MWidth {
			get {
				if (mWidth_jfieldId == IntPtr.Zero)
					mWidth_jfieldId = JNIEnv.GetFieldID (class_ref, "mWidth", "I");
				return JNIEnv.GetIntField (Handle, mWidth_jfieldId);
			}
			set {
				if (mWidth_jfieldId == IntPtr.Zero)
					mWidth_jfieldId = JNIEnv.GetFieldID (class_ref, "mWidth", "I");
				try {
					JNIEnv.SetField (Handle, mWidth_jfieldId, value);
				} finally {
				}
			}
		}

		/// <summary>
		/// Raw Java field. The Year property calls getYear instead.
		/// </summary>
		static IntPtr mYear_jfieldId;

		[Register ("mYear")]
		protected int MYear {
			get {
				if (mYear_jfieldId == IntPtr.Zero)
					mYear_jfieldId = JNIEnv.GetFieldID (class_ref, "mYear", "I");
				return JNIEnv.GetIntField (Handle, mYear_jfieldId);
			}
			set {
				if (mYear_jfieldId == IntPtr.Zero)
					mYear_jfieldId = JNIEnv.GetFieldID (class_ref, "mYear", "I");
				try {
					JNIEnv.SetField (Handle, mYear_jfieldId, value);
				} finally {
				}
			}
		}

		/// <summary>
		/// Holds the Java class handle that JNIEnv.FindClass fills in on first use. class_ref
		/// passes it by ref, so the lookup happens once and every later access returns the stored
		/// handle.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/calrario/materialdatetimepicker/date/MonthView", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType mark where the Java class ends and managed subclasses
		/// begin. Each wrapper method compares GetType() with ThresholdType to pick its call path.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (MonthView); }
		}

		/// <summary>
		/// Runtime entry point for wrapping a Java object that already exists. transfer tells the
		/// base class whether it now owns javaReference and must release it.
		/// </summary>
		protected MonthView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor_Landroid_content_Context_;
		static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_Lcom_calrario_materialdatetimepicker_date_DatePickerController_;

		/// <summary>
		/// Abstract, so every C# subclass must implement it. It takes a Canvas and nine Java ints.
		/// When Java calls drawMonthDay on a managed subclass, the handler named in Register routes
		/// the call through n_DrawMonthDay_Landroid_graphics_Canvas_IIIIIIIII to this override.
		/// </summary>
		[Register ("drawMonthDay", "(Landroid/graphics/Canvas;IIIIIIIII)V", "GetDrawMonthDay_Landroid_graphics_Canvas_IIIIIIIIIHandler")]
		public abstract void DrawMonthDay (global::Android.Graphics.Canvas p0, int p1, int p2, int p3, int p4, int p5, int p6, int p7, int p8, int p9);

		/// <summary>
		/// This cached method ID is used only on the virtual path. The nonvirtual branch looks up
		/// its ID from ThresholdClass on every call, because that ID is not stored in this static
		/// field.
		/// </summary>
		static IntPtr id_findDayOffset;
		[Android.Runtime.Register("findDayOffset", "()I", "GetFindDayOffsetHandler")]
		protected virtual int FindDayOffset ()
		{
			if (id_findDayOffset == IntPtr.Zero)
				id_findDayOffset = JNIEnv.GetMethodID (class_ref, "findDayOffset", "()I");
			try {
				// Because MonthView is abstract, GetType() can equal ThresholdType only when a
				// subclass overrides ThresholdType to report its own type; in that case a normal
				// virtual Java call is made. Otherwise, when a C# override calls
				// base.FindDayOffset(), a virtual call would go to the Java override, which
				// forwards back into the C# override and recurses without end.
				// CallNonvirtualIntMethod instead runs the Java MonthView implementation directly.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_findDayOffset);
				else
					return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "findDayOffset", "()I"));
			} finally {
			}
		}

		static IntPtr id_initView;
		[Android.Runtime.Register("initView", "()V", "GetInitViewHandler")]
		protected virtual void InitView ()
		{
			// Same dispatch rule as FindDayOffset. A managed override that calls base.InitView()
			// reaches the Java initView through the nonvirtual branch.
			if (id_initView == IntPtr.Zero)
				id_initView = JNIEnv.GetMethodID (class_ref, "initView", "()V");
			try {
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_initView);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "initView", "()V"));
			} finally {
			}
		}

		static IntPtr id_clearAccessibilityFocus;
		[Android.Runtime.Register("clearAccessibilityFocus", "()V", "GetClearAccessibilityFocusHandler")]
		public virtual void ClearAccessibilityFocus ()
		{
			// ClearAccessibilityFocus chooses its path the same way, and so does Reuse below.
			// Neither takes arguments or returns anything.
			if (id_clearAccessibilityFocus == IntPtr.Zero)
				id_clearAccessibilityFocus = JNIEnv.GetMethodID (class_ref, "clearAccessibilityFocus", "()V");
			try {
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_clearAccessibilityFocus);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "clearAccessibilityFocus", "()V"));
			} finally {
			}
		}

		static IntPtr id_reuse;
		[Android.Runtime.Register("reuse", "()V", "GetReuseHandler")]
		public virtual void Reuse ()
		{
			// The nonvirtual branch runs Java's own reuse, even when a C# subclass has overridden
			// Reuse.
			if (id_reuse == IntPtr.Zero)
				id_reuse = JNIEnv.GetMethodID (class_ref, "reuse", "()V");
			try {
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_reuse);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "reuse", "()V"));
			} finally {
			}
		}

		/// <summary>
		/// Holds the delegate handed to the Java runtime for getAccessibilityFocus. Keeping it in a
		/// static field keeps it reachable, so the garbage collector cannot free it while Java may
		/// still call it.
		/// </summary>
		static Delegate cb_getAccessibilityFocus;
		#pragma warning disable 0169
		static Delegate GetGetAccessibilityFocusHandler ()
		{
			if (cb_getAccessibilityFocus == null)
				cb_getAccessibilityFocus = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAccessibilityFocus);
			return cb_getAccessibilityFocus;
		}

		static IntPtr n_GetAccessibilityFocus (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer is used because the this reference belongs to the calling Java frame,
			// so the wrapper must not delete it.
			global::Com.Calrario.Materialdatetimepicker.Date.MonthView __this = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.MonthView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The returned day is turned into a new local reference, which Java receives as the
			// method's return value. A null result becomes IntPtr.Zero, which Java sees as null.
			return JNIEnv.ToLocalJniHandle (__this.AccessibilityFocus);
		}
#pragma warning restore 0169

		static IntPtr id_getAccessibilityFocus;
		/// <summary>
		/// Property form of the Java getAccessibilityFocus. The Register attribute sits on the
		/// getter, so an override of this property is what Java reaches through
		/// GetGetAccessibilityFocusHandler. The result is null when the Java method returns null.
		/// </summary>
		public virtual unsafe global::Com.Calrario.Materialdatetimepicker.Date.MonthAdapter.CalendarDay AccessibilityFocus {
			[Register ("getAccessibilityFocus", "()Lcom/calrario/materialdatetimepicker/date/MonthAdapter$CalendarDay;", "GetGetAccessibilityFocusHandler")]
			get {
				if (id_getAccessibilityFocus == IntPtr.Zero)
					id_getAccessibilityFocus = JNIEnv.GetMethodID (class_ref, "getAccessibilityFocus", "()Lcom/calrario/materialdatetimepicker/date/MonthAdapter$CalendarDay;");
				try {

					// Both branches receive a new local reference from Java, and TransferLocalRef
					// lets GetObject take it over.
					if (GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.MonthAdapter.CalendarDay> (JNIEnv.CallObjectMethod  (Handle, id_getAccessibilityFocus), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.MonthAdapter.CalendarDay> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getAccessibilityFocus", "()Lcom/calrario/materialdatetimepicker/date/MonthAdapter$CalendarDay;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate cb_getMonth;
		#pragma warning disable 0169
		static Delegate GetGetMonthHandler ()
		{
			if (cb_getMonth == null)
				cb_getMonth = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetMonth);
			return cb_getMonth;
		}

		/// <summary>
		/// Java reaches this through GetGetMonthHandler. It returns the managed Month value, which
		/// for a subclass that does not override Month is the Java getMonth result read through the
		/// wrapper below.
		/// </summary>
		static int n_GetMonth (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Calrario.Materialdatetimepicker.Date.MonthView __this = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.MonthView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Month;
		}
#pragma warning restore 0169

		static IntPtr id_getMonth;
		/// <summary>
		/// Calls Java getMonth on every read; no value is cached on the managed side.
		/// </summary>
		public virtual unsafe int Month {
			[Register ("getMonth", "()I", "GetGetMonthHandler")]
			get {
				if (id_getMonth == IntPtr.Zero)
					id_getMonth = JNIEnv.GetMethodID (class_ref, "getMonth", "()I");
				try {

					if (GetType () == ThresholdType)
						return JNIEnv.CallIntMethod  (Handle, id_getMonth);
					else
						return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getMonth", "()I"));
				} finally {
				}
			}
		}

		static Delegate cb_getMonthHeaderSize;
		#pragma warning disable 0169
		static Delegate GetGetMonthHeaderSizeHandler ()
		{
			if (cb_getMonthHeaderSize == null)
				cb_getMonthHeaderSize = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetMonthHeaderSize);
			return cb_getMonthHeaderSize;
		}

		static int n_GetMonthHeaderSize (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Calrario.Materialdatetimepicker.Date.MonthView __this = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.MonthView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.MonthHeaderSize;
		}
#pragma warning restore 0169

		static IntPtr id_getMonthHeaderSize;
		/// <summary>
		/// Protected, matching its Java visibility. Java calls to getMonthHeaderSize on a managed
		/// subclass reach an override of this property through n_GetMonthHeaderSize.
		/// </summary>
		protected virtual unsafe int MonthHeaderSize {
			[Register ("getMonthHeaderSize", "()I", "GetGetMonthHeaderSizeHandler")]
			get {
				if (id_getMonthHeaderSize == IntPtr.Zero)
					id_getMonthHeaderSize = JNIEnv.GetMethodID (class_ref, "getMonthHeaderSize", "()I");
				try {

					if (GetType () == ThresholdType)
						return JNIEnv.CallIntMethod  (Handle, id_getMonthHeaderSize);
					else
						return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getMonthHeaderSize", "()I"));
				} finally {
				}
			}
		}

		static Delegate cb_getYear;
		#pragma warning disable 0169
		static Delegate GetGetYearHandler ()
		{
			if (cb_getYear == null)
				cb_getYear = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetYear);
			return cb_getYear;
		}

		static int n_GetYear (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Calrario.Materialdatetimepicker.Date.MonthView __this = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.MonthView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Year;
		}
#pragma warning restore 0169

		static IntPtr id_getYear;
		/// <summary>
		/// Like Month, this calls the Java getter on every read and follows the same virtual or
		/// nonvirtual rule.
		/// </summary>
		public virtual unsafe int Year {
			[Register ("getYear", "()I", "GetGetYearHandler")]
			get {
				if (id_getYear == IntPtr.Zero)
					id_getYear = JNIEnv.GetMethodID (class_ref, "getYear", "()I");
				try {

					if (GetType () == ThresholdType)
						return JNIEnv.CallIntMethod  (Handle, id_getYear);
					else
						return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getYear", "()I"));
				} finally {
				}
			}
		}

		static Delegate cb_clearAccessibilityFocus;
		#pragma warning disable 0169
		static Delegate GetClearAccessibilityFocusHandler ()
		{
			if (cb_clearAccessibilityFocus == null)
				cb_clearAccessibilityFocus = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ClearAccessibilityFocus);
			return cb_clearAccessibilityFocus;
		}

		/// <summary>
		/// Java-to-managed path for clearAccessibilityFocus. It runs the managed
		/// ClearAccessibilityFocus, which in turn decides between a subclass override and the Java
		/// base method.
		/// </summary>
		static void n_ClearAccessibilityFocus (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Calrario.Materialdatetimepicker.Date.MonthView __this = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.MonthView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ClearAccessibilityFocus ();
		}
#pragma warning restore 0169

		static Delegate cb_dispatchHoverEvent_Landroid_view_MotionEvent_;
		#pragma warning disable 0169
		static Delegate GetDispatchHoverEvent_Landroid_view_MotionEvent_Handler ()
		{
			if (cb_dispatchHoverEvent_Landroid_view_MotionEvent_ == null)
				cb_dispatchHoverEvent_Landroid_view_MotionEvent_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_DispatchHoverEvent_Landroid_view_MotionEvent_);
			return cb_dispatchHoverEvent_Landroid_view_MotionEvent_;
		}

		/// <summary>
		/// Callback for dispatchHoverEvent on a managed subclass. It wraps the MotionEvent handle
		/// without taking ownership and returns the result of DispatchHoverEvent to Java unchanged.
		/// </summary>
		static bool n_DispatchHoverEvent_Landroid_view_MotionEvent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Calrario.Materialdatetimepicker.Date.MonthView __this = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.MonthView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Views.MotionEvent p0 = global::Java.Lang.Object.GetObject<global::Android.Views.MotionEvent> (native_p0, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.DispatchHoverEvent (p0);
			return __ret;
		}
#pragma warning restore 0169

		static IntPtr id_dispatchHoverEvent_Landroid_view_MotionEvent_;

		static Delegate cb_drawMonthDay_Landroid_graphics_Canvas_IIIIIIIII;
#pragma warning disable 0169
		static Delegate GetDrawMonthDay_Landroid_graphics_Canvas_IIIIIIIIIHandler ()
		{
			if (cb_drawMonthDay_Landroid_graphics_Canvas_IIIIIIIII == null)
				cb_drawMonthDay_Landroid_graphics_Canvas_IIIIIIIII = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int, int, int, int, int, int, int, int, int>) n_DrawMonthDay_Landroid_graphics_Canvas_IIIIIIIII);
			return cb_drawMonthDay_Landroid_graphics_Canvas_IIIIIIIII;
		}

		/// <summary>
		/// Receives the canvas as a raw handle plus nine ints and forwards them in the same order
		/// to the abstract DrawMonthDay. So p1 to p9 in the override match the Java arguments
		/// position for position.
		/// </summary>
		static void n_DrawMonthDay_Landroid_graphics_Canvas_IIIIIIIII (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2, int p3, int p4, int p5, int p6, int p7, int p8, int p9)
		{
			global::Com.Calrario.Materialdatetimepicker.Date.MonthView __this = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.MonthView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.Canvas p0 = global::Java.Lang.Object.GetObject<global::Android.Graphics.Canvas> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.DrawMonthDay (p0, p1, p2, p3, p4, p5, p6, p7, p8, p9);
		}
#pragma warning restore 0169

		static Delegate cb_drawMonthDayLabels_Landroid_graphics_Canvas_;
#pragma warning disable 0169
		static Delegate GetDrawMonthDayLabels_Landroid_graphics_Canvas_Handler ()
		{
			if (cb_drawMonthDayLabels_Landroid_graphics_Canvas_ == null)
				cb_drawMonthDayLabels_Landroid_graphics_Canvas_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_DrawMonthDayLabels_Landroid_graphics_Canvas_);
			return cb_drawMonthDayLabels_Landroid_graphics_Canvas_;
		}

		/// <summary>
		/// Forwards Java drawMonthDayLabels to DrawMonthDayLabels. The Canvas wrapper does not own
		/// the handle, which is a JNI argument reference valid only during this call.
		/// </summary>
		static void n_DrawMonthDayLabels_Landroid_graphics_Canvas_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Calrario.Materialdatetimepicker.Date.MonthView __this = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.MonthView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.Canvas p0 = global::Java.Lang.Object.GetObject<global::Android.Graphics.Canvas> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.DrawMonthDayLabels (p0);
		}
#pragma warning restore 0169

		static IntPtr id_drawMonthDayLabels_Landroid_graphics_Canvas_;

		static Delegate cb_drawMonthNums_Landroid_graphics_Canvas_;
#pragma warning disable 0169
		static Delegate GetDrawMonthNums_Landroid_graphics_Canvas_Handler ()
		{
			if (cb_drawMonthNums_Landroid_graphics_Canvas_ == null)
				cb_drawMonthNums_Landroid_graphics_Canvas_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_DrawMonthNums_Landroid_graphics_Canvas_);
			return cb_drawMonthNums_Landroid_graphics_Canvas_;
		}

		/// <summary>
		/// Same forwarding for drawMonthNums. The canvas handle is not kept past the call.
		/// </summary>
		static void n_DrawMonthNums_Landroid_graphics_Canvas_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Calrario.Materialdatetimepicker.Date.MonthView __this = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.MonthView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.Canvas p0 = global::Java.Lang.Object.GetObject<global::Android.Graphics.Canvas> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.DrawMonthNums (p0);
		}
#pragma warning restore 0169

		static IntPtr id_drawMonthNums_Landroid_graphics_Canvas_;

		static Delegate cb_drawMonthTitle_Landroid_graphics_Canvas_;
#pragma warning disable 0169
		static Delegate GetDrawMonthTitle_Landroid_graphics_Canvas_Handler ()
		{
			if (cb_drawMonthTitle_Landroid_graphics_Canvas_ == null)
				cb_drawMonthTitle_Landroid_graphics_Canvas_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_DrawMonthTitle_Landroid_graphics_Canvas_);
			return cb_drawMonthTitle_Landroid_graphics_Canvas_;
		}

		/// <summary>
		/// Same forwarding for drawMonthTitle.
		/// </summary>
		static void n_DrawMonthTitle_Landroid_graphics_Canvas_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Calrario.Materialdatetimepicker.Date.MonthView __this = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.MonthView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.Canvas p0 = global::Java.Lang.Object.GetObject<global::Android.Graphics.Canvas> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.DrawMonthTitle (p0);
		}
#pragma warning restore 0169

		static IntPtr id_drawMonthTitle_Landroid_graphics_Canvas_;

		static Delegate cb_findDayOffset;
		#pragma warning disable 0169
		static Delegate GetFindDayOffsetHandler ()
		{
			if (cb_findDayOffset == null)
				cb_findDayOffset = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_FindDayOffset);
			return cb_findDayOffset;
		}

		/// <summary>
		/// Java-to-managed half of FindDayOffset. A Java call on a managed subclass lands here and
		/// runs the C# override, which may in turn call base.FindDayOffset() and take the
		/// nonvirtual path above.
		/// </summary>
		static int n_FindDayOffset (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Calrario.Materialdatetimepicker.Date.MonthView __this = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.MonthView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.FindDayOffset ();
		}
#pragma warning restore 0169

		static Delegate cb_getDayFromLocation_FF;
		#pragma warning disable 0169
		static Delegate GetGetDayFromLocation_FFHandler ()
		{
			if (cb_getDayFromLocation_FF == null)
				cb_getDayFromLocation_FF = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float, float, int>) n_GetDayFromLocation_FF);
			return cb_getDayFromLocation_FF;
		}

		/// <summary>
		/// Passes the two Java floats through unchanged to GetDayFromLocation and hands its int
		/// back to Java.
		/// </summary>
		static int n_GetDayFromLocation_FF (IntPtr jnienv, IntPtr native__this, float p0, float p1)
		{
			global::Com.Calrario.Materialdatetimepicker.Date.MonthView __this = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.MonthView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.GetDayFromLocation (p0, p1);
		}
#pragma warning restore 0169

		static IntPtr id_getDayFromLocation_FF;

		static Delegate cb_getInternalDayFromLocation_FF;
		#pragma warning disable 0169
		static Delegate GetGetInternalDayFromLocation_FFHandler ()
		{
			if (cb_getInternalDayFromLocation_FF == null)
				cb_getInternalDayFromLocation_FF = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float, float, int>) n_GetInternalDayFromLocation_FF);
			return cb_getInternalDayFromLocation_FF;
		}

		/// <summary>
		/// Same shape as the callback above, but forwards to GetInternalDayFromLocation.
		/// </summary>
		static int n_GetInternalDayFromLocation_FF (IntPtr jnienv, IntPtr native__this, float p0, float p1)
		{
			global::Com.Calrario.Materialdatetimepicker.Date.MonthView __this = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.MonthView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.GetInternalDayFromLocation (p0, p1);
		}
#pragma warning restore 0169

		static IntPtr id_getInternalDayFromLocation_FF;

		static Delegate cb_initView;
		#pragma warning disable 0169
		static Delegate GetInitViewHandler ()
		{
			if (cb_initView == null)
				cb_initView = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_InitView);
			return cb_initView;
		}

		static void n_InitView (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Calrario.Materialdatetimepicker.Date.MonthView __this = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.MonthView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.InitView ();
		}
#pragma warning restore 0169

		static Delegate cb_isHighlighted_III;
		#pragma warning disable 0169
		static Delegate GetIsHighlighted_IIIHandler ()
		{
			if (cb_isHighlighted_III == null)
				cb_isHighlighted_III = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int, int, bool>) n_IsHighlighted_III);
			return cb_isHighlighted_III;
		}

		/// <summary>
		/// Takes three ints and returns a boolean: the managed IsHighlighted result goes straight
		/// back as the Java boolean.
		/// </summary>
		static bool n_IsHighlighted_III (IntPtr jnienv, IntPtr native__this, int p0, int p1, int p2)
		{
			global::Com.Calrario.Materialdatetimepicker.Date.MonthView __this = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.MonthView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsHighlighted (p0, p1, p2);
		}
#pragma warning restore 0169

		static IntPtr id_isHighlighted_III;

		static Delegate cb_restoreAccessibilityFocus_Lcom_calrario_materialdatetimepicker_date_MonthAdapter_CalendarDay_;
		#pragma warning disable 0169
		static Delegate GetRestoreAccessibilityFocus_Lcom_calrario_materialdatetimepicker_date_MonthAdapter_CalendarDay_Handler ()
		{
			if (cb_restoreAccessibilityFocus_Lcom_calrario_materialdatetimepicker_date_MonthAdapter_CalendarDay_ == null)
				cb_restoreAccessibilityFocus_Lcom_calrario_materialdatetimepicker_date_MonthAdapter_CalendarDay_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_RestoreAccessibilityFocus_Lcom_calrario_materialdatetimepicker_date_MonthAdapter_CalendarDay_);
			return cb_restoreAccessibilityFocus_Lcom_calrario_materialdatetimepicker_date_MonthAdapter_CalendarDay_;
		}

		/// <summary>
		/// The CalendarDay argument is wrapped without taking ownership, and a null Java argument
		/// arrives as null. The bool result is returned to Java unchanged.
		/// </summary>
		static bool n_RestoreAccessibilityFocus_Lcom_calrario_materialdatetimepicker_date_MonthAdapter_CalendarDay_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Calrario.Materialdatetimepicker.Date.MonthView __this = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.MonthView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Calrario.Materialdatetimepicker.Date.MonthAdapter.CalendarDay p0 = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.MonthAdapter.CalendarDay> (native_p0, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.RestoreAccessibilityFocus (p0);
			return __ret;
		}
#pragma warning restore 0169

		static IntPtr id_restoreAccessibilityFocus_Lcom_calrario_materialdatetimepicker_date_MonthAdapter_CalendarDay_;

		static Delegate cb_reuse;
		#pragma warning disable 0169
		static Delegate GetReuseHandler ()
		{
			if (cb_reuse == null)
				cb_reuse = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Reuse);
			return cb_reuse;
		}

		/// <summary>
		/// Called when Java runs reuse on a managed subclass. It dispatches to Reuse, so a C#
		/// override sees the call first.
		/// </summary>
		static void n_Reuse (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Calrario.Materialdatetimepicker.Date.MonthView __this = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.MonthView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Reuse ();
		}
#pragma warning restore 0169

		static Delegate cb_setDatePickerController_Lcom_calrario_materialdatetimepicker_date_DatePickerController_;
		#pragma warning disable 0169
		static Delegate GetSetDatePickerController_Lcom_calrario_materialdatetimepicker_date_DatePickerController_Handler ()
		{
			if (cb_setDatePickerController_Lcom_calrario_materialdatetimepicker_date_DatePickerController_ == null)
				cb_setDatePickerController_Lcom_calrario_materialdatetimepicker_date_DatePickerController_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetDatePickerController_Lcom_calrario_materialdatetimepicker_date_DatePickerController_);
			return cb_setDatePickerController_Lcom_calrario_materialdatetimepicker_date_DatePickerController_;
		}

		/// <summary>
		/// Wraps the controller handle as an IDatePickerController without taking ownership and
		/// passes it to SetDatePickerController.
		/// </summary>
		static void n_SetDatePickerController_Lcom_calrario_materialdatetimepicker_date_DatePickerController_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Calrario.Materialdatetimepicker.Date.MonthView __this = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.MonthView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Calrario.Materialdatetimepicker.Date.IDatePickerController p0 = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.IDatePickerController> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetDatePickerController (p0);
		}
#pragma warning restore 0169

		static IntPtr id_setDatePickerController_Lcom_calrario_materialdatetimepicker_date_DatePickerController_;

		static Delegate cb_setMonthParams_Ljava_util_HashMap_;
		#pragma warning disable 0169
		static Delegate GetSetMonthParams_Ljava_util_HashMap_Handler ()
		{
			if (cb_setMonthParams_Ljava_util_HashMap_ == null)
				cb_setMonthParams_Ljava_util_HashMap_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetMonthParams_Ljava_util_HashMap_);
			return cb_setMonthParams_Ljava_util_HashMap_;
		}

		/// <summary>
		/// Converts the Java HashMap handle into a JavaDictionary with string keys and
		/// java.lang.Integer values. DoNotTransfer leaves the map's reference owned by the Java
		/// caller.
		/// </summary>
		static void n_SetMonthParams_Ljava_util_HashMap_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Calrario.Materialdatetimepicker.Date.MonthView __this = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.MonthView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			System.Collections.Generic.IDictionary<string, Java.Lang.Integer> p0 = global::Android.Runtime.JavaDictionary<string, Java.Lang.Integer>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetMonthParams (p0);
		}
#pragma warning restore 0169

		static IntPtr id_setMonthParams_Ljava_util_HashMap_;

		static Delegate cb_setOnDayClickListener_Lcom_calrario_materialdatetimepicker_date_MonthView_OnDayClickListener_;
		#pragma warning disable 0169
		static Delegate GetSetOnDayClickListener_Lcom_calrario_materialdatetimepicker_date_MonthView_OnDayClickListener_Handler ()
		{
			if (cb_setOnDayClickListener_Lcom_calrario_materialdatetimepicker_date_MonthView_OnDayClickListener_ == null)
				cb_setOnDayClickListener_Lcom_calrario_materialdatetimepicker_date_MonthView_OnDayClickListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetOnDayClickListener_Lcom_calrario_materialdatetimepicker_date_MonthView_OnDayClickListener_);
			return cb_setOnDayClickListener_Lcom_calrario_materialdatetimepicker_date_MonthView_OnDayClickListener_;
		}

		/// <summary>
		/// Called when Java invokes setOnDayClickListener on a managed subclass. The handle is
		/// wrapped as IOnDayClickListener; a Java-side listener comes back as an
		/// IOnDayClickListenerInvoker, because the interface's Register attribute names that type.
		/// </summary>
		static void n_SetOnDayClickListener_Lcom_calrario_materialdatetimepicker_date_MonthView_OnDayClickListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Calrario.Materialdatetimepicker.Date.MonthView __this = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.MonthView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Calrario.Materialdatetimepicker.Date.MonthView.IOnDayClickListener p0 = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.MonthView.IOnDayClickListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetOnDayClickListener (p0);
		}
#pragma warning restore 0169

		static IntPtr id_setOnDayClickListener_Lcom_calrario_materialdatetimepicker_date_MonthView_OnDayClickListener_;

		static Delegate cb_setSelectedDay_I;
		#pragma warning disable 0169
		static Delegate GetSetSelectedDay_IHandler ()
		{
			if (cb_setSelectedDay_I == null)
				cb_setSelectedDay_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetSelectedDay_I);
			return cb_setSelectedDay_I;
		}

		/// <summary>
		/// Forwards the Java int unchanged to SetSelectedDay.
		/// </summary>
		static void n_SetSelectedDay_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Calrario.Materialdatetimepicker.Date.MonthView __this = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.MonthView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetSelectedDay (p0);
		}
#pragma warning restore 0169

		static IntPtr id_setSelectedDay_I;

		/// <summary>
		/// Bridges the Java listener to a .NET event. The first subscription creates an
		/// IOnDayClickListenerImplementor through __CreateIOnDayClickListenerImplementor and
		/// installs it with SetOnDayClickListener. Later subscriptions add their handlers to that
		/// same implementor for as long as weak_implementor_SetOnDayClickListener still refers to
		/// it.
		/// </summary>
		public event EventHandler<DayClickEventArgs> DayClick {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Calrario.Materialdatetimepicker.Date.MonthView.IOnDayClickListener , IOnDayClickListenerImplementor>(
						ref this.weak_implementor_SetOnDayClickListener,
						__CreateIOnDayClickListenerImplementor,
						SetOnDayClickListener,
						(h) => h.Handler += value);
			}
			// Removes the handler from the implementor. Once __IsEmpty reports that no handlers
			// are left, SetOnDayClickListener(null) clears the Java listener, so Java stops
			// calling an implementor that has nobody to notify.
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Calrario.Materialdatetimepicker.Date.MonthView.IOnDayClickListener, IOnDayClickListenerImplementor>(
						ref this.weak_implementor_SetOnDayClickListener,
						global::Com.Calrario.Materialdatetimepicker.Date.MonthView.IOnDayClickListenerImplementor.__IsEmpty,
						(v) => SetOnDayClickListener (null),
						(h) => h.Handler -= value);
			}
		}

		/// <summary>
		/// Passes this view as the sender, so every DayClick handler receives this MonthView as
		/// sender. P0 in the event args is whatever view Java passed to onDayClick.
		/// </summary>
		IOnDayClickListenerImplementor __CreateIOnDayClickListenerImplementor ()
		{
			return new IOnDayClickListenerImplementor (this);
		}

		/// <summary>
		/// Weak, so this field alone does not keep the implementor alive. If the implementor has
		/// been collected, the next subscription builds a fresh one.
		/// </summary>
		System.WeakReference weak_implementor_SetOnDayClickListener;

		/// <summary>
		/// Carries the two onDayClick arguments unchanged: P0 is the view Java reported and P1 the
		/// clicked CalendarDay. Both are fixed once the args object is constructed.
		/// </summary>
		public class DayClickEventArgs : global::System.EventArgs
		{

			public DayClickEventArgs (global::Com.Calrario.Materialdatetimepicker.Date.MonthView p0, global::Com.Calrario.Materialdatetimepicker.Date.MonthAdapter.CalendarDay p1)
			{
				this.p0 = p0;
				this.p1 = p1;
			}

			global::Com.Calrario.Materialdatetimepicker.Date.MonthView p0;
			public global::Com.Calrario.Materialdatetimepicker.Date.MonthView P0 {
				get { return p0; }
			}

			global::Com.Calrario.Materialdatetimepicker.Date.MonthAdapter.CalendarDay p1;
			public global::Com.Calrario.Materialdatetimepicker.Date.MonthAdapter.CalendarDay P1 {
				get { return p1; }
			}
		}

		[global::Android.Runtime.Register ("com/calrario/materialdatetimepicker/date/MonthView$OnDayClickListener", DoNotGenerateAcw=true)]
		internal partial class IOnDayClickListenerInvoker : global::Java.Lang.Object, IOnDayClickListener {

			/// <summary>
			/// Resolved once when the invoker type is initialised. Validate checks every wrapped
			/// handle against this class.
			/// </summary>
			static IntPtr java_class_ref = JNIEnv.FindClass ("com/calrario/materialdatetimepicker/date/MonthView$OnDayClickListener");
			/// <summary>
			/// Per-instance global reference to the actual runtime class of the wrapped object,
			/// which may be any Java class implementing the interface. It serves as this invoker's
			/// ThresholdClass.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// Validate runs while the base constructor argument is evaluated, so a handle of the
			/// wrong Java type throws InvalidCastException before any wrapper state exists.
			/// </summary>
			public IOnDayClickListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// GetObjectClass returns a local reference. It is promoted to a global reference
				// so it outlives this call, and the local one is deleted straight away.
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (IOnDayClickListenerInvoker); }
			}

			/// <summary>
			/// Hides the inherited GetObject and delegates to Java.Lang.Object.GetObject with the
			/// interface type, so callers get an IOnDayClickListener for the handle.
			/// </summary>
			public static new IOnDayClickListener GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IOnDayClickListener> (handle, transfer);
			}

			/// <summary>
			/// Throws with both the actual Java class name and the expected interface name when the
			/// handle's object does not implement OnDayClickListener. Otherwise the handle is
			/// returned untouched.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.calrario.materialdatetimepicker.date.MonthView.OnDayClickListener"));
				return handle;
			}

			/// <summary>
			/// Releases the global class reference and sets it to IntPtr.Zero, so a second Dispose
			/// does not delete it again. The base Dispose then releases the wrapped object itself.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (class_ref);
				class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			static Delegate cb_onDayClick_Lcom_calrario_materialdatetimepicker_date_MonthView_Lcom_calrario_materialdatetimepicker_date_MonthAdapter_CalendarDay_;
#pragma warning disable 0169
			static Delegate GetOnDayClick_Lcom_calrario_materialdatetimepicker_date_MonthView_Lcom_calrario_materialdatetimepicker_date_MonthAdapter_CalendarDay_Handler ()
			{
				if (cb_onDayClick_Lcom_calrario_materialdatetimepicker_date_MonthView_Lcom_calrario_materialdatetimepicker_date_MonthAdapter_CalendarDay_ == null)
					cb_onDayClick_Lcom_calrario_materialdatetimepicker_date_MonthView_Lcom_calrario_materialdatetimepicker_date_MonthAdapter_CalendarDay_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_OnDayClick_Lcom_calrario_materialdatetimepicker_date_MonthView_Lcom_calrario_materialdatetimepicker_date_MonthAdapter_CalendarDay_);
				return cb_onDayClick_Lcom_calrario_materialdatetimepicker_date_MonthView_Lcom_calrario_materialdatetimepicker_date_MonthAdapter_CalendarDay_;
			}

			/// <summary>
			/// Entry point for Java calls to onDayClick on a managed listener, including
			/// IOnDayClickListenerImplementor. All three handles are wrapped without taking
			/// ownership and passed to the listener's OnDayClick.
			/// </summary>
			static void n_OnDayClick_Lcom_calrario_materialdatetimepicker_date_MonthView_Lcom_calrario_materialdatetimepicker_date_MonthAdapter_CalendarDay_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
			{
				global::Com.Calrario.Materialdatetimepicker.Date.MonthView.IOnDayClickListener __this = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.MonthView.IOnDayClickListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Com.Calrario.Materialdatetimepicker.Date.MonthView p0 = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.MonthView> (native_p0, JniHandleOwnership.DoNotTransfer);
				global::Com.Calrario.Materialdatetimepicker.Date.MonthAdapter.CalendarDay p1 = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.MonthAdapter.CalendarDay> (native_p1, JniHandleOwnership.DoNotTransfer);
				__this.OnDayClick (p0, p1);
			}
#pragma warning restore 0169

			IntPtr id_onDayClick_Lcom_calrario_materialdatetimepicker_date_MonthView_Lcom_calrario_materialdatetimepicker_date_MonthAdapter_CalendarDay_;

		}

		/// <summary>
		/// Managed implementation of the listener, with a Java peer registered under its own class
		/// name. This is what the DayClick event installs as the Java listener.
		/// </summary>
		[global::Android.Runtime.Register ("mono/com/calrario/materialdatetimepicker/date/MonthView_OnDayClickListenerImplementor")]
		internal sealed class IOnDayClickListenerImplementor : global::Java.Lang.Object, IOnDayClickListener {
			object sender;

			/// <summary>
			/// StartCreateInstance creates the Java peer through its no-argument constructor.
			/// FinishCreateInstance completes construction once the base constructor has bound
			/// Handle, and sender is stored only after that.
			/// </summary>
			public IOnDayClickListenerImplementor (object sender)
				: base (
					global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/calrario/materialdatetimepicker/date/MonthView_OnDayClickListenerImplementor", "()V"),
					JniHandleOwnership.TransferLocalRef)
			{
				global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
				this.sender = sender;
			}

			/// <summary>
			/// Multicast delegate that the DayClick add and remove accessors combine handlers into
			/// and out of. A null value means there are no subscribers.
			/// </summary>
			public EventHandler<DayClickEventArgs> Handler;

			public void OnDayClick (global::Com.Calrario.Materialdatetimepicker.Date.MonthView p0, global::Com.Calrario.Materialdatetimepicker.Date.MonthAdapter.CalendarDay p1)
			{
				// Copying into a local first means a handler removed on another thread between the
				// check and the call cannot turn this into an invocation of null.
				var __h = Handler;
				if (__h != null)
					__h (sender, new DayClickEventArgs (p0, p1));
			}

			/// <summary>
			/// DayClick's remove accessor uses this to decide whether to detach the listener from
			/// Java.
			/// </summary>
			internal static bool __IsEmpty (IOnDayClickListenerImplementor value)
			{
				return value.Handler == null;
			}
		}

		/// <summary>
		/// The Register attribute names IOnDayClickListenerInvoker as the type used to wrap Java
		/// objects that implement OnDayClickListener.
		/// </summary>
		[global::Android.Runtime.Register ("com/calrario/materialdatetimepicker/date/MonthView$OnDayClickListener", "", "Com.Calrario.Materialdatetimepicker.Date.MonthView/IOnDayClickListenerInvoker")]
		public interface IOnDayClickListener : IJavaObject {
			/// <summary>
			/// The handler string points to the invoker's connector method. That is how Java
			/// reaches OnDayClick on any managed implementation of this interface.
			/// </summary>
			[global::Android.Runtime.Register ("onDayClick", "(Lcom/calrario/materialdatetimepicker/date/MonthView;Lcom/calrario/materialdatetimepicker/date/MonthAdapter$CalendarDay;)V", "GetOnDayClick_Lcom_calrario_materialdatetimepicker_date_MonthView_Lcom_calrario_materialdatetimepicker_date_MonthAdapter_CalendarDay_Handler:Com.Calrario.Materialdatetimepicker.Date.MonthView/IOnDayClickListenerInvoker, MaterialDateTimePickerBinding")]
			void OnDayClick (global::Com.Calrario.Materialdatetimepicker.Date.MonthView p0, global::Com.Calrario.Materialdatetimepicker.Date.MonthAdapter.CalendarDay p1);
		}
	}
}
