/*
 * Exposes the Java date-picker list widget DayPickerView and its nested ScrollStateRunnable to C#,
 * so that managed code can read and write the Java object's fields, call its methods and subclass
 * it. Each field property caches a JNI field ID in a static, then reads or writes the field
 * directly on the Java object behind Handle. Each method member either calls into Java, choosing
 * virtual or nonvirtual dispatch by comparing the runtime type with ThresholdType, or is the
 * target of a static n_ callback that Java invokes to reach a managed override. All lookups go
 * through class_ref, which resolves and caches the Java class once.
 */
using System;

using Android.Runtime;

namespace Com.Calrario.Materialdatetimepicker.Date {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.calrario.materialdatetimepicker.date']/class[@name='DayPickerView']"
	[global::Android.Runtime.Register ("com/calrario/materialdatetimepicker/date/DayPickerView", DoNotGenerateAcw=true)]
	public abstract partial class DayPickerView : global::Android.Widget.ListView, global::Android.Widget.AbsListView.IOnScrollListener, global::Com.Calrario.Materialdatetimepicker.Date.DatePickerDialog.IOnDateChangedListener {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.calrario.materialdatetimepicker.date']/class[@name='DayPickerView']/field[@name='DAYS_PER_WEEK']"
		[Register ("DAYS_PER_WEEK")]
		public const int DaysPerWeek = 7;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.calrario.materialdatetimepicker.date']/class[@name='DayPickerView']/field[@name='GOTO_SCROLL_DURATION']"
		[Register ("GOTO_SCROLL_DURATION")]
		protected const int GotoScrollDuration = 250;

		/// <summary>
		/// Cached JNI ID for the static int field LIST_TOP_OFFSET. It stays IntPtr.Zero until the
		/// first get or set of ListTopOffset. Unlike the const members above, which C# copies into
		/// callers when they compile, this value is read from the Java class on every access.
		/// </summary>
		static IntPtr LIST_TOP_OFFSET_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.calrario.materialdatetimepicker.date']/class[@name='DayPickerView']/field[@name='LIST_TOP_OFFSET']"
		[Register ("LIST_TOP_OFFSET")]
		public static int ListTopOffset {
			// The field ID is looked up lazily, so class_ref and the ID are resolved only on first
			// use. After that, every read is a single JNI call on the class, not on an instance.
			get {
				if (LIST_TOP_OFFSET_jfieldId == IntPtr.Zero)
					LIST_TOP_OFFSET_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "LIST_TOP_OFFSET", "I");
				// Static field access takes the class reference, not Handle, so it works without
				// any DayPickerView instance.
				return JNIEnv.GetStaticIntField (class_ref, LIST_TOP_OFFSET_jfieldId);
			} set {
				// The setter repeats the lazy lookup because either accessor may be the first to
				// run.
				if (LIST_TOP_OFFSET_jfieldId == IntPtr.Zero)
					LIST_TOP_OFFSET_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "LIST_TOP_OFFSET", "I");
				// The write goes straight into the Java static field, so every Java and managed
				// user of the class sees the new value at once.
				JNIEnv.SetStaticField (class_ref, LIST_TOP_OFFSET_jfieldId, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.calrario.materialdatetimepicker.date']/class[@name='DayPickerView']/field[@name='SCROLL_CHANGE_DELAY']"
		[Register ("SCROLL_CHANGE_DELAY")]
		protected const int ScrollChangeDelay = 40;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.calrario.materialdatetimepicker.date']/class[@name='DayPickerView']/field[@name='SCROLL_HYST_WEEKS']"
		[Register ("SCROLL_HYST_WEEKS")]
		protected const int ScrollHystWeeks = 2;

		/// <summary>
		/// JNI field IDs belong to the class, not to an instance, so this one static cache serves
		/// every DayPickerView wrapper. The same holds for each *_jfieldId below.
		/// </summary>
		static IntPtr mAdapter_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.calrario.materialdatetimepicker.date']/class[@name='DayPickerView']/field[@name='mAdapter']"
		[Register ("mAdapter")]
		protected global::Com.Calrario.Materialdatetimepicker.Date.MonthAdapter MAdapter {
			// The descriptor string must match the Java field's declared type exactly. If it does
			// not, GetFieldID finds no field and the access fails.
			get {
				if (mAdapter_jfieldId == IntPtr.Zero)
					mAdapter_jfieldId = JNIEnv.GetFieldID (class_ref, "mAdapter", "Lcom/calrario/materialdatetimepicker/date/MonthAdapter;");
				// GetObjectField returns a new JNI local reference, or IntPtr.Zero when the Java
				// field is null.
				IntPtr __ret = JNIEnv.GetObjectField (Handle, mAdapter_jfieldId);
				// TransferLocalRef hands the local reference to GetObject, which releases it after
				// wrapping. A Java null comes back as a C# null.
				return global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.MonthAdapter> (__ret, JniHandleOwnership.TransferLocalRef);
			} set {
				if (mAdapter_jfieldId == IntPtr.Zero)
					mAdapter_jfieldId = JNIEnv.GetFieldID (class_ref, "mAdapter", "Lcom/calrario/materialdatetimepicker/date/MonthAdapter;");
				// Setting a field needs a JNI handle, so the managed wrapper is turned into a
				// fresh local reference. A null value yields IntPtr.Zero, which stores Java null.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				// The try/finally releases the temporary local reference even when SetField
				// throws. This keeps repeated writes from filling the JNI local-reference table.
				try {
					JNIEnv.SetField (Handle, mAdapter_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Cached ID for the Context field. The accessors follow the same lazy-lookup,
		/// TransferLocalRef read and local-ref-release write pattern as MAdapter.
		/// </summary>
		static IntPtr mContext_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.calrario.materialdatetimepicker.date']/class[@name='DayPickerView']/field[@name='mContext']"
		[Register ("mContext")]
		protected global::Android.Content.Context MContext {
			get {
				if (mContext_jfieldId == IntPtr.Zero)
					mContext_jfieldId = JNIEnv.GetFieldID (class_ref, "mContext", "Landroid/content/Context;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, mContext_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Android.Content.Context> (__ret, JniHandleOwnership.TransferLocalRef);
			} set {
				if (mContext_jfieldId == IntPtr.Zero)
					mContext_jfieldId = JNIEnv.GetFieldID (class_ref, "mContext", "Landroid/content/Context;");
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, mContext_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Cached ID for the int field behind MCurrentMonthDisplayed. The "I" descriptor is JNI's
		/// code for a Java int.
		/// </summary>
		static IntPtr mCurrentMonthDisplayed_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.calrario.materialdatetimepicker.date']/class[@name='DayPickerView']/field[@name='mCurrentMonthDisplayed']"
		[Register ("mCurrentMonthDisplayed")]
		protected int MCurrentMonthDisplayed {
			get {
				if (mCurrentMonthDisplayed_jfieldId == IntPtr.Zero)
					mCurrentMonthDisplayed_jfieldId = JNIEnv.GetFieldID (class_ref, "mCurrentMonthDisplayed", "I");
				// Primitive fields come back by value, so there is no reference to release, unlike
				// the object-typed properties.
				return JNIEnv.GetIntField (Handle, mCurrentMonthDisplayed_jfieldId);
			} set {
				if (mCurrentMonthDisplayed_jfieldId == IntPtr.Zero)
					mCurrentMonthDisplayed_jfieldId = JNIEnv.GetFieldID (class_ref, "mCurrentMonthDisplayed", "I");
				JNIEnv.SetField (Handle, mCurrentMonthDisplayed_jfieldId, value);
			}
		}

		/// <summary>
		/// Cached ID for the int field holding the current scroll state. The property exposes a raw
		/// int, whereas the OnScrollStateChanged callback converts its argument to
		/// Android.Widget.ScrollState.
		/// </summary>
		static IntPtr mCurrentScrollState_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.calrario.materialdatetimepicker.date']/class[@name='DayPickerView']/field[@name='mCurrentScrollState']"
		[Register ("mCurrentScrollState")]
		protected int MCurrentScrollState {
			get {
				if (mCurrentScrollState_jfieldId == IntPtr.Zero)
					mCurrentScrollState_jfieldId = JNIEnv.GetFieldID (class_ref, "mCurrentScrollState", "I");
				return JNIEnv.GetIntField (Handle, mCurrentScrollState_jfieldId);
			} set {
				if (mCurrentScrollState_jfieldId == IntPtr.Zero)
					mCurrentScrollState_jfieldId = JNIEnv.GetFieldID (class_ref, "mCurrentScrollState", "I");
				JNIEnv.SetField (Handle, mCurrentScrollState_jfieldId, value);
			}
		}

		/// <summary>
		/// Cached ID for the instance field mDaysPerWeek. This is separate from the DaysPerWeek
		/// const above: writing this property changes only one Java object's field and leaves the
		/// const unchanged.
		/// </summary>
		static IntPtr mDaysPerWeek_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.calrario.materialdatetimepicker.date']/class[@name='DayPickerView']/field[@name='mDaysPerWeek']"
		[Register ("mDaysPerWeek")]
		protected int MDaysPerWeek {
			get {
				if (mDaysPerWeek_jfieldId == IntPtr.Zero)
					mDaysPerWeek_jfieldId = JNIEnv.GetFieldID (class_ref, "mDaysPerWeek", "I");
				return JNIEnv.GetIntField (Handle, mDaysPerWeek_jfieldId);
			} set {
				if (mDaysPerWeek_jfieldId == IntPtr.Zero)
					mDaysPerWeek_jfieldId = JNIEnv.GetFieldID (class_ref, "mDaysPerWeek", "I");
				JNIEnv.SetField (Handle, mDaysPerWeek_jfieldId, value);
			}
		}

		/// <summary>
		/// Cached ID for the int field behind MFirstDayOfWeek. The value is passed through
		/// unchanged, with no conversion to a managed enum.
		/// </summary>
		static IntPtr mFirstDayOfWeek_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.calrario.materialdatetimepicker.date']/class[@name='DayPickerView']/field[@name='mFirstDayOfWeek']"
		[Register ("mFirstDayOfWeek")]
		protected int MFirstDayOfWeek {
			get {
				if (mFirstDayOfWeek_jfieldId == IntPtr.Zero)
					mFirstDayOfWeek_jfieldId = JNIEnv.GetFieldID (class_ref, "mFirstDayOfWeek", "I");
				return JNIEnv.GetIntField (Handle, mFirstDayOfWeek_jfieldId);
			} set {
				if (mFirstDayOfWeek_jfieldId == IntPtr.Zero)
					mFirstDayOfWeek_jfieldId = JNIEnv.GetFieldID (class_ref, "mFirstDayOfWeek", "I");
				JNIEnv.SetField (Handle, mFirstDayOfWeek_jfieldId, value);
			}
		}

		/// <summary>
		/// Cached ID for the float field behind MFriction. The "F" descriptor selects GetFloatField
		/// and the float overload of SetField.
		/// </summary>
		static IntPtr mFriction_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.calrario.materialdatetimepicker.date']/class[@name='DayPickerView']/field[@name='mFriction']"
		[Register ("mFriction")]
		protected float MFriction {
			get {
				if (mFriction_jfieldId == IntPtr.Zero)
					mFriction_jfieldId = JNIEnv.GetFieldID (class_ref, "mFriction", "F");
				return JNIEnv.GetFloatField (Handle, mFriction_jfieldId);
			} set {
				if (mFriction_jfieldId == IntPtr.Zero)
					mFriction_jfieldId = JNIEnv.GetFieldID (class_ref, "mFriction", "F");
				JNIEnv.SetField (Handle, mFriction_jfieldId, value);
			}
		}

		/// <summary>
		/// Cached ID for the Android.OS.Handler field. Reads wrap the Java Handler in a managed
		/// wrapper, and writes store the Java side of the given Handler.
		/// </summary>
		static IntPtr mHandler_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.calrario.materialdatetimepicker.date']/class[@name='DayPickerView']/field[@name='mHandler']"
		[Register ("mHandler")]
		protected global::Android.OS.Handler MHandler {
			get {
				if (mHandler_jfieldId == IntPtr.Zero)
					mHandler_jfieldId = JNIEnv.GetFieldID (class_ref, "mHandler", "Landroid/os/Handler;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, mHandler_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Android.OS.Handler> (__ret, JniHandleOwnership.TransferLocalRef);
			} set {
				if (mHandler_jfieldId == IntPtr.Zero)
					mHandler_jfieldId = JNIEnv.GetFieldID (class_ref, "mHandler", "Landroid/os/Handler;");
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, mHandler_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Cached ID for the int field behind MNumWeeks.
		/// </summary>
		static IntPtr mNumWeeks_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.calrario.materialdatetimepicker.date']/class[@name='DayPickerView']/field[@name='mNumWeeks']"
		[Register ("mNumWeeks")]
		protected int MNumWeeks {
			get {
				if (mNumWeeks_jfieldId == IntPtr.Zero)
					mNumWeeks_jfieldId = JNIEnv.GetFieldID (class_ref, "mNumWeeks", "I");
				return JNIEnv.GetIntField (Handle, mNumWeeks_jfieldId);
			} set {
				if (mNumWeeks_jfieldId == IntPtr.Zero)
					mNumWeeks_jfieldId = JNIEnv.GetFieldID (class_ref, "mNumWeeks", "I");
				JNIEnv.SetField (Handle, mNumWeeks_jfieldId, value);
			}
		}

		/// <summary>
		/// Cached ID for the CharSequence field. The property type is the interface ICharSequence,
		/// so a managed implementation can be stored.
		/// </summary>
		static IntPtr mPrevMonthName_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.calrario.materialdatetimepicker.date']/class[@name='DayPickerView']/field[@name='mPrevMonthName']"
		[Register ("mPrevMonthName")]
		protected global::Java.Lang.ICharSequence MPrevMonthName {
			get {
				if (mPrevMonthName_jfieldId == IntPtr.Zero)
					mPrevMonthName_jfieldId = JNIEnv.GetFieldID (class_ref, "mPrevMonthName", "Ljava/lang/CharSequence;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, mPrevMonthName_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.ICharSequence> (__ret, JniHandleOwnership.TransferLocalRef);
			} set {
				if (mPrevMonthName_jfieldId == IntPtr.Zero)
					mPrevMonthName_jfieldId = JNIEnv.GetFieldID (class_ref, "mPrevMonthName", "Ljava/lang/CharSequence;");
				// CharSequence.ToLocalJniHandle is used instead of JNIEnv.ToLocalJniHandle because
				// the value is an ICharSequence interface, not necessarily a Java.Lang.Object. The
				// local reference it returns is still released in the finally block.
				IntPtr native_value = CharSequence.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, mPrevMonthName_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Cached ID for a Java long field. The "J" descriptor maps to a 64-bit C# long, so the
		/// full range carries across without truncation.
		/// </summary>
		static IntPtr mPreviousScrollPosition_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.calrario.materialdatetimepicker.date']/class[@name='DayPickerView']/field[@name='mPreviousScrollPosition']"
		[Register ("mPreviousScrollPosition")]
		protected long MPreviousScrollPosition {
			get {
				if (mPreviousScrollPosition_jfieldId == IntPtr.Zero)
					mPreviousScrollPosition_jfieldId = JNIEnv.GetFieldID (class_ref, "mPreviousScrollPosition", "J");
				return JNIEnv.GetLongField (Handle, mPreviousScrollPosition_jfieldId);
			} set {
				if (mPreviousScrollPosition_jfieldId == IntPtr.Zero)
					mPreviousScrollPosition_jfieldId = JNIEnv.GetFieldID (class_ref, "mPreviousScrollPosition", "J");
				JNIEnv.SetField (Handle, mPreviousScrollPosition_jfieldId, value);
			}
		}

		/// <summary>
		/// Cached ID for the int field holding the previous scroll state, kept next to
		/// MCurrentScrollState.
		/// </summary>
		static IntPtr mPreviousScrollState_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.calrario.materialdatetimepicker.date']/class[@name='DayPickerView']/field[@name='mPreviousScrollState']"
		[Register ("mPreviousScrollState")]
		protected int MPreviousScrollState {
			get {
				if (mPreviousScrollState_jfieldId == IntPtr.Zero)
					mPreviousScrollState_jfieldId = JNIEnv.GetFieldID (class_ref, "mPreviousScrollState", "I");
				return JNIEnv.GetIntField (Handle, mPreviousScrollState_jfieldId);
			} set {
				if (mPreviousScrollState_jfieldId == IntPtr.Zero)
					mPreviousScrollState_jfieldId = JNIEnv.GetFieldID (class_ref, "mPreviousScrollState", "I");
				JNIEnv.SetField (Handle, mPreviousScrollState_jfieldId, value);
			}
		}

		/// <summary>
		/// The descriptor uses the JNI binary name DayPickerView$ScrollStateRunnable, with '$'
		/// marking the nested class. The getter wraps the Java object in the nested C#
		/// ScrollStateRunnable type.
		/// </summary>
		static IntPtr mScrollStateChangedRunnable_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.calrario.materialdatetimepicker.date']/class[@name='DayPickerView']/field[@name='mScrollStateChangedRunnable']"
		[Register ("mScrollStateChangedRunnable")]
		protected global::Com.Calrario.Materialdatetimepicker.Date.DayPickerView.ScrollStateRunnable MScrollStateChangedRunnable {
			get {
				if (mScrollStateChangedRunnable_jfieldId == IntPtr.Zero)
					mScrollStateChangedRunnable_jfieldId = JNIEnv.GetFieldID (class_ref, "mScrollStateChangedRunnable", "Lcom/calrario/materialdatetimepicker/date/DayPickerView$ScrollStateRunnable;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, mScrollStateChangedRunnable_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.DayPickerView.ScrollStateRunnable> (__ret, JniHandleOwnership.TransferLocalRef);
			} set {
				if (mScrollStateChangedRunnable_jfieldId == IntPtr.Zero)
					mScrollStateChangedRunnable_jfieldId = JNIEnv.GetFieldID (class_ref, "mScrollStateChangedRunnable", "Lcom/calrario/materialdatetimepicker/date/DayPickerView$ScrollStateRunnable;");
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, mScrollStateChangedRunnable_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Cached ID for a CalendarDay field. CalendarDay is nested inside MonthAdapter in Java,
		/// hence MonthAdapter$CalendarDay in the descriptor.
		/// </summary>
		static IntPtr mSelectedDay_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.calrario.materialdatetimepicker.date']/class[@name='DayPickerView']/field[@name='mSelectedDay']"
		[Register ("mSelectedDay")]
		protected global::Com.Calrario.Materialdatetimepicker.Date.MonthAdapter.CalendarDay MSelectedDay {
			get {
				if (mSelectedDay_jfieldId == IntPtr.Zero)
					mSelectedDay_jfieldId = JNIEnv.GetFieldID (class_ref, "mSelectedDay", "Lcom/calrario/materialdatetimepicker/date/MonthAdapter$CalendarDay;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, mSelectedDay_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.MonthAdapter.CalendarDay> (__ret, JniHandleOwnership.TransferLocalRef);
			} set {
				if (mSelectedDay_jfieldId == IntPtr.Zero)
					mSelectedDay_jfieldId = JNIEnv.GetFieldID (class_ref, "mSelectedDay", "Lcom/calrario/materialdatetimepicker/date/MonthAdapter$CalendarDay;");
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, mSelectedDay_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Cached ID for a Java boolean field. The "Z" descriptor is JNI's code for boolean, which
		/// is marshalled to and from C# bool.
		/// </summary>
		static IntPtr mShowWeekNumber_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.calrario.materialdatetimepicker.date']/class[@name='DayPickerView']/field[@name='mShowWeekNumber']"
		[Register ("mShowWeekNumber")]
		protected bool MShowWeekNumber {
			get {
				if (mShowWeekNumber_jfieldId == IntPtr.Zero)
					mShowWeekNumber_jfieldId = JNIEnv.GetFieldID (class_ref, "mShowWeekNumber", "Z");
				return JNIEnv.GetBooleanField (Handle, mShowWeekNumber_jfieldId);
			} set {
				if (mShowWeekNumber_jfieldId == IntPtr.Zero)
					mShowWeekNumber_jfieldId = JNIEnv.GetFieldID (class_ref, "mShowWeekNumber", "Z");
				JNIEnv.SetField (Handle, mShowWeekNumber_jfieldId, value);
			}
		}

		/// <summary>
		/// Cached ID for a second CalendarDay field. Reads return a wrapper for whatever Java
		/// object the field currently holds.
		/// </summary>
		static IntPtr mTempDay_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.calrario.materialdatetimepicker.date']/class[@name='DayPickerView']/field[@name='mTempDay']"
		[Register ("mTempDay")]
		protected global::Com.Calrario.Materialdatetimepicker.Date.MonthAdapter.CalendarDay MTempDay {
			get {
				if (mTempDay_jfieldId == IntPtr.Zero)
					mTempDay_jfieldId = JNIEnv.GetFieldID (class_ref, "mTempDay", "Lcom/calrario/materialdatetimepicker/date/MonthAdapter$CalendarDay;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, mTempDay_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.MonthAdapter.CalendarDay> (__ret, JniHandleOwnership.TransferLocalRef);
			} set {
				if (mTempDay_jfieldId == IntPtr.Zero)
					mTempDay_jfieldId = JNIEnv.GetFieldID (class_ref, "mTempDay", "Lcom/calrario/materialdatetimepicker/date/MonthAdapter$CalendarDay;");
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, mTempDay_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Holds the cached class reference that FindClass fills on first use. Each class_ref call
		/// after that returns it without another lookup.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Every field and method ID lookup in this class goes through this property. The class
		/// must therefore be loadable by its slash-separated JNI name, or each access fails.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/calrario/materialdatetimepicker/date/DayPickerView", ref java_class_handle);
			}
		}

		/// <summary>
		/// Supplies the Java class used for nonvirtual calls and method lookups when the instance
		/// is a managed subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get {
				return class_ref;
			}
		}

		/// <summary>
		/// Reference type for the dispatch check in every bound method. Only an object whose
		/// runtime type is exactly DayPickerView takes the plain virtual call path.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get {
				return typeof (DayPickerView);
			}
		}

		/// <summary>
		/// Used when an existing Java object must be wrapped. The transfer argument tells the base
		/// class whether it takes over the given reference or must leave it to its owner.
		/// </summary>
		protected DayPickerView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_;
		static IntPtr id_ctor_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_date_DatePickerController_;

		/// <summary>
		/// Cached delegate for the Java-to-managed bridge of getMostVisiblePosition. It is created
		/// on first request.
		/// </summary>
		static Delegate cb_getMostVisiblePosition;
		/// <summary>
		/// Cached JNI method ID for getMostVisiblePosition. It is filled the first time the getter
		/// of MostVisiblePosition runs.
		/// </summary>
		static IntPtr id_getMostVisiblePosition;

		/// <summary>
		/// The Register attribute on MostVisiblePosition names this method. It builds the native
		/// callback once and hands out the same delegate afterwards.
		/// </summary>
		static Delegate GetGetMostVisiblePositionHandler ()
		{
			if (cb_getMostVisiblePosition == null)
				cb_getMostVisiblePosition = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetMostVisiblePosition);
			return cb_getMostVisiblePosition;
		}

		/// <summary>
		/// Java calls this when a managed subclass overrides the property. The managed wrapper for
		/// the Java object is looked up, and the virtual property is read, so the override runs.
		/// </summary>
		static int n_GetMostVisiblePosition (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer is used because native__this belongs to the JNI call frame, and
			// deleting it here would invalidate Java's own reference.
			global::Com.Calrario.Materialdatetimepicker.Date.DayPickerView __this = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.DayPickerView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.MostVisiblePosition;
		}

		/// <summary>
		/// Reading this property always crosses into Java unless a managed subclass overrides it.
		/// </summary>
		public virtual int MostVisiblePosition {
			[global::Android.Runtime.Register ("getMostVisiblePosition", "()I", "GetGetMostVisiblePositionHandler")]
			get {
				// The "()I" signature means no arguments and an int result, matching CallIntMethod
				// below.
				if (id_getMostVisiblePosition == IntPtr.Zero)
					id_getMostVisiblePosition = JNIEnv.GetMethodID (class_ref, "getMostVisiblePosition", "()I");

				// An exact DayPickerView uses Java virtual dispatch. A managed subclass calls this
				// class's Java implementation nonvirtually, so that a base call from an override
				// does not loop back into that same override through Java. The nonvirtual method
				// ID is looked up on every such call rather than cached.
				if (((object) this).GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_getMostVisiblePosition);
				else
					return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getMostVisiblePosition", "()I"));
			}
		}

		/// <summary>
		/// Cached delegate for createMonthAdapter. Since CreateMonthAdapter is abstract, this
		/// callback path is the only way Java reaches a managed implementation.
		/// </summary>
		static Delegate cb_createMonthAdapter_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_date_DatePickerController_;
		#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on CreateMonthAdapter. The Func type parameters are
		/// JNIEnv, this, two object arguments and an object result, all passed as IntPtr.
		/// </summary>
		static Delegate GetCreateMonthAdapter_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_date_DatePickerController_Handler ()
		{
			if (cb_createMonthAdapter_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_date_DatePickerController_ == null)
				cb_createMonthAdapter_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_date_DatePickerController_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_CreateMonthAdapter_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_date_DatePickerController_);
			return cb_createMonthAdapter_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_date_DatePickerController_;
		}

		/// <summary>
		/// The bridge turns both Java arguments into managed wrappers, calls the abstract method
		/// and turns the returned adapter back into a JNI handle.
		/// </summary>
		static IntPtr n_CreateMonthAdapter_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_date_DatePickerController_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Calrario.Materialdatetimepicker.Date.DayPickerView __this = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.DayPickerView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// DoNotTransfer leaves ownership of the incoming argument references with the JNI
			// frame.
			global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Calrario.Materialdatetimepicker.Date.IDatePickerController p1 = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.IDatePickerController> (native_p1, JniHandleOwnership.DoNotTransfer);
			// The adapter is returned to Java as a new local reference, which the JNI frame
			// releases when the callback returns. A null result becomes IntPtr.Zero, a Java null.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.CreateMonthAdapter (p0, p1));
			return __ret;
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.calrario.materialdatetimepicker.date']/class[@name='DayPickerView']/method[@name='createMonthAdapter' and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.calrario.materialdatetimepicker.date.DatePickerController']]"
		[global::Android.Runtime.Register ("createMonthAdapter", "(Landroid/content/Context;Lcom/calrario/materialdatetimepicker/date/DatePickerController;)Lcom/calrario/materialdatetimepicker/date/MonthAdapter;", "GetCreateMonthAdapter_Landroid_content_Context_Lcom_calrario_materialdatetimepicker_date_DatePickerController_Handler")]
		public abstract global::Com.Calrario.Materialdatetimepicker.Date.MonthAdapter CreateMonthAdapter (global::Android.Content.Context p0, global::Com.Calrario.Materialdatetimepicker.Date.IDatePickerController p1);

		/// <summary>
		/// Cached delegate for goTo, whose ZZZ suffix records three boolean parameters after the
		/// CalendarDay.
		/// </summary>
		static Delegate cb_goTo_Lcom_calrario_materialdatetimepicker_date_MonthAdapter_CalendarDay_ZZZ;
		#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate lazily. The three bools in the Func match the Z, Z, Z part of the
		/// Java signature.
		/// </summary>
		static Delegate GetGoTo_Lcom_calrario_materialdatetimepicker_date_MonthAdapter_CalendarDay_ZZZHandler ()
		{
			if (cb_goTo_Lcom_calrario_materialdatetimepicker_date_MonthAdapter_CalendarDay_ZZZ == null)
				cb_goTo_Lcom_calrario_materialdatetimepicker_date_MonthAdapter_CalendarDay_ZZZ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool, bool, bool, bool>) n_GoTo_Lcom_calrario_materialdatetimepicker_date_MonthAdapter_CalendarDay_ZZZ);
			return cb_goTo_Lcom_calrario_materialdatetimepicker_date_MonthAdapter_CalendarDay_ZZZ;
		}

		/// <summary>
		/// Java booleans arrive already marshalled to C# bool, so only the CalendarDay argument
		/// needs wrapping before GoTo is called.
		/// </summary>
		static bool n_GoTo_Lcom_calrario_materialdatetimepicker_date_MonthAdapter_CalendarDay_ZZZ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1, bool p2, bool p3)
		{
			global::Com.Calrario.Materialdatetimepicker.Date.DayPickerView __this = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.DayPickerView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The CalendarDay reference is not taken over, so the Java object remains valid after
			// the callback returns.
			global::Com.Calrario.Materialdatetimepicker.Date.MonthAdapter.CalendarDay p0 = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.MonthAdapter.CalendarDay> (native_p0, JniHandleOwnership.DoNotTransfer);
			// GoTo's bool result is passed straight back to Java as the method's return value.
			bool __ret = __this.GoTo (p0, p1, p2, p3);
			return __ret;
		}
		#pragma warning restore 0169

		static IntPtr id_goTo_Lcom_calrario_materialdatetimepicker_date_MonthAdapter_CalendarDay_ZZZ;

		/// <summary>
		/// Cached delegate for init(Context).
		/// </summary>
		static Delegate cb_init_Landroid_content_Context_;
		#pragma warning disable 0169
		/// <summary>
		/// Creates the Action once. Its three IntPtrs are the JNI environment, the Java this and
		/// the Context argument.
		/// </summary>
		static Delegate GetInit_Landroid_content_Context_Handler ()
		{
			if (cb_init_Landroid_content_Context_ == null)
				cb_init_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Init_Landroid_content_Context_);
			return cb_init_Landroid_content_Context_;
		}

		/// <summary>
		/// Wraps the Context and forwards it to the managed Init, so a managed override receives
		/// the same Context Java passed.
		/// </summary>
		static void n_Init_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Calrario.Materialdatetimepicker.Date.DayPickerView __this = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.DayPickerView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Init (p0);
		}
		#pragma warning restore 0169

		static IntPtr id_init_Landroid_content_Context_;

		/// <summary>
		/// Cached delegate for onChange. It has no parameters, so the bridge passes only the
		/// environment and this.
		/// </summary>
		static Delegate cb_onChange;
		#pragma warning disable 0169
		/// <summary>
		/// Lazily creates the bridge delegate and keeps it in the static field, so the runtime
		/// always gets the same instance.
		/// </summary>
		static Delegate GetOnChangeHandler ()
		{
			if (cb_onChange == null)
				cb_onChange = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnChange);
			return cb_onChange;
		}

		/// <summary>
		/// Forwards Java's onChange to the managed virtual OnChange, which runs any managed
		/// override.
		/// </summary>
		static void n_OnChange (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Calrario.Materialdatetimepicker.Date.DayPickerView __this = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.DayPickerView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnChange ();
		}
		#pragma warning restore 0169

		/// <summary>
		/// Cached method ID for onChange. It is filled by the first OnChange call that crosses into
		/// Java.
		/// </summary>
		static IntPtr id_onChange;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.calrario.materialdatetimepicker.date']/class[@name='DayPickerView']/method[@name='onChange' and count(parameter)=0]"
		[global::Android.Runtime.Register ("onChange", "()V", "GetOnChangeHandler")]
		public virtual void OnChange ()
		{
			// The ID is looked up once and reused for every plain virtual call.
			if (id_onChange == IntPtr.Zero)
				id_onChange = JNIEnv.GetMethodID (class_ref, "onChange", "()V");

			// An exact DayPickerView calls onChange virtually in Java. A subclass calls this
			// class's version nonvirtually, so that base.OnChange() from an override does not
			// re-enter the override.
			try {
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_onChange);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onChange", "()V"));
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for the parameterless onDateChanged. It is the Java-side entry to the
		/// OnDateChanged listener member.
		/// </summary>
		static Delegate cb_onDateChanged;
		#pragma warning disable 0169
		/// <summary>
		/// Lazily creates the bridge delegate, following the same pattern as the other handlers in
		/// this class.
		/// </summary>
		static Delegate GetOnDateChangedHandler ()
		{
			if (cb_onDateChanged == null)
				cb_onDateChanged = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnDateChanged);
			return cb_onDateChanged;
		}

		/// <summary>
		/// Java calls this for instances whose managed type overrides OnDateChanged. It routes into
		/// the managed override.
		/// </summary>
		static void n_OnDateChanged (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Calrario.Materialdatetimepicker.Date.DayPickerView __this = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.DayPickerView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnDateChanged ();
		}
		#pragma warning restore 0169

		/// <summary>
		/// Cached method ID for onDateChanged.
		/// </summary>
		static IntPtr id_onDateChanged;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.calrario.materialdatetimepicker.date']/class[@name='DayPickerView']/method[@name='onDateChanged' and count(parameter)=0]"
		[global::Android.Runtime.Register ("onDateChanged", "()V", "GetOnDateChangedHandler")]
		public virtual void OnDateChanged ()
		{
			// The ID is resolved once, on first call, from class_ref.
			if (id_onDateChanged == IntPtr.Zero)
				id_onDateChanged = JNIEnv.GetMethodID (class_ref, "onDateChanged", "()V");

			// The same dispatch split as OnChange: a virtual call for an exact DayPickerView, a
			// nonvirtual call for a managed subclass.
			try {
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_onDateChanged);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onDateChanged", "()V"));
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for onScroll. The III suffix records three int parameters after the
		/// AbsListView.
		/// </summary>
		static Delegate cb_onScroll_Landroid_widget_AbsListView_III;
		#pragma warning disable 0169
		/// <summary>
		/// The Action type lists the JNI environment, this, the list view and three ints, matching
		/// the Java signature.
		/// </summary>
		static Delegate GetOnScroll_Landroid_widget_AbsListView_IIIHandler ()
		{
			if (cb_onScroll_Landroid_widget_AbsListView_III == null)
				cb_onScroll_Landroid_widget_AbsListView_III = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int, int, int>) n_OnScroll_Landroid_widget_AbsListView_III);
			return cb_onScroll_Landroid_widget_AbsListView_III;
		}

		/// <summary>
		/// The three int arguments are passed unchanged. Only the AbsListView reference is wrapped
		/// before the managed OnScroll runs.
		/// </summary>
		static void n_OnScroll_Landroid_widget_AbsListView_III (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2, int p3)
		{
			global::Com.Calrario.Materialdatetimepicker.Date.DayPickerView __this = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.DayPickerView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Widget.AbsListView p0 = global::Java.Lang.Object.GetObject<global::Android.Widget.AbsListView> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnScroll (p0, p1, p2, p3);
		}
		#pragma warning restore 0169

		static IntPtr id_onScroll_Landroid_widget_AbsListView_III;

		/// <summary>
		/// Cached delegate for onScrollStateChanged, which receives the list view and an int scroll
		/// state.
		/// </summary>
		static Delegate cb_onScrollStateChanged_Landroid_widget_AbsListView_I;
		#pragma warning disable 0169
		/// <summary>
		/// Creates the bridge delegate on first request and then returns the cached one.
		/// </summary>
		static Delegate GetOnScrollStateChanged_Landroid_widget_AbsListView_IHandler ()
		{
			if (cb_onScrollStateChanged_Landroid_widget_AbsListView_I == null)
				cb_onScrollStateChanged_Landroid_widget_AbsListView_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_OnScrollStateChanged_Landroid_widget_AbsListView_I);
			return cb_onScrollStateChanged_Landroid_widget_AbsListView_I;
		}

		/// <summary>
		/// The state arrives from Java as a plain int, named native_p1 because it is converted
		/// before use.
		/// </summary>
		static void n_OnScrollStateChanged_Landroid_widget_AbsListView_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int native_p1)
		{
			global::Com.Calrario.Materialdatetimepicker.Date.DayPickerView __this = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.DayPickerView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Widget.AbsListView p0 = global::Java.Lang.Object.GetObject<global::Android.Widget.AbsListView> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The int is cast straight to Android.Widget.ScrollState with no range check. A value
			// outside the enum's members still passes through as that number.
			global::Android.Widget.ScrollState p1 = (global::Android.Widget.ScrollState) native_p1;
			__this.OnScrollStateChanged (p0, p1);
		}
		#pragma warning restore 0169

		static IntPtr id_onScrollStateChanged_Landroid_widget_AbsListView_I;

		/// <summary>
		/// Cached delegate for postSetSelection(int).
		/// </summary>
		static Delegate cb_postSetSelection_I;
		#pragma warning disable 0169
		/// <summary>
		/// Creates the bridge delegate once. The single int is the Java method's only parameter.
		/// </summary>
		static Delegate GetPostSetSelection_IHandler ()
		{
			if (cb_postSetSelection_I == null)
				cb_postSetSelection_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_PostSetSelection_I);
			return cb_postSetSelection_I;
		}

		/// <summary>
		/// Forwards the int position unchanged to the managed PostSetSelection.
		/// </summary>
		static void n_PostSetSelection_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Calrario.Materialdatetimepicker.Date.DayPickerView __this = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.DayPickerView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.PostSetSelection (p0);
		}
		#pragma warning restore 0169

		static IntPtr id_postSetSelection_I;

		/// <summary>
		/// Cached delegate for refreshAdapter. It lets a managed override of RefreshAdapter be
		/// called from Java.
		/// </summary>
		static Delegate cb_refreshAdapter;
		#pragma warning disable 0169
		/// <summary>
		/// Lazily creates the delegate that the Register attribute on RefreshAdapter names.
		/// </summary>
		static Delegate GetRefreshAdapterHandler ()
		{
			if (cb_refreshAdapter == null)
				cb_refreshAdapter = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_RefreshAdapter);
			return cb_refreshAdapter;
		}

		/// <summary>
		/// Routes Java's refreshAdapter call into the protected virtual RefreshAdapter.
		/// </summary>
		static void n_RefreshAdapter (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Calrario.Materialdatetimepicker.Date.DayPickerView __this = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.DayPickerView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.RefreshAdapter ();
		}
		#pragma warning restore 0169

		/// <summary>
		/// Cached method ID for refreshAdapter.
		/// </summary>
		static IntPtr id_refreshAdapter;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.calrario.materialdatetimepicker.date']/class[@name='DayPickerView']/method[@name='refreshAdapter' and count(parameter)=0]"
		[global::Android.Runtime.Register ("refreshAdapter", "()V", "GetRefreshAdapterHandler")]
		protected virtual void RefreshAdapter ()
		{
			// The ID comes from class_ref, so the lookup always targets DayPickerView's own
			// declaration of the method.
			if (id_refreshAdapter == IntPtr.Zero)
				id_refreshAdapter = JNIEnv.GetMethodID (class_ref, "refreshAdapter", "()V");

			try {
				// The exact type takes a virtual Java call. A subclass calls DayPickerView's
				// implementation nonvirtually, so base.RefreshAdapter() from an override reaches
				// Java's version.
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_refreshAdapter);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "refreshAdapter", "()V"));
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for setController. Its parameter is the DatePickerController interface,
		/// bound in C# as IDatePickerController.
		/// </summary>
		static Delegate cb_setController_Lcom_calrario_materialdatetimepicker_date_DatePickerController_;
		#pragma warning disable 0169
		/// <summary>
		/// Lazily creates the delegate for the setController bridge.
		/// </summary>
		static Delegate GetSetController_Lcom_calrario_materialdatetimepicker_date_DatePickerController_Handler ()
		{
			if (cb_setController_Lcom_calrario_materialdatetimepicker_date_DatePickerController_ == null)
				cb_setController_Lcom_calrario_materialdatetimepicker_date_DatePickerController_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetController_Lcom_calrario_materialdatetimepicker_date_DatePickerController_);
			return cb_setController_Lcom_calrario_materialdatetimepicker_date_DatePickerController_;
		}

		/// <summary>
		/// Wraps the incoming controller reference and passes it to the managed SetController.
		/// </summary>
		static void n_SetController_Lcom_calrario_materialdatetimepicker_date_DatePickerController_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Calrario.Materialdatetimepicker.Date.DayPickerView __this = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.DayPickerView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetObject with an interface type returns a managed object that implements
			// IDatePickerController for the Java controller, without taking over its reference.
			global::Com.Calrario.Materialdatetimepicker.Date.IDatePickerController p0 = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.IDatePickerController> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetController (p0);
		}
		#pragma warning restore 0169

		static IntPtr id_setController_Lcom_calrario_materialdatetimepicker_date_DatePickerController_;

		/// <summary>
		/// Cached delegate for setMonthDisplayed(CalendarDay).
		/// </summary>
		static Delegate cb_setMonthDisplayed_Lcom_calrario_materialdatetimepicker_date_MonthAdapter_CalendarDay_;
		#pragma warning disable 0169
		/// <summary>
		/// Creates the Action on first use and caches it in the static field above.
		/// </summary>
		static Delegate GetSetMonthDisplayed_Lcom_calrario_materialdatetimepicker_date_MonthAdapter_CalendarDay_Handler ()
		{
			if (cb_setMonthDisplayed_Lcom_calrario_materialdatetimepicker_date_MonthAdapter_CalendarDay_ == null)
				cb_setMonthDisplayed_Lcom_calrario_materialdatetimepicker_date_MonthAdapter_CalendarDay_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetMonthDisplayed_Lcom_calrario_materialdatetimepicker_date_MonthAdapter_CalendarDay_);
			return cb_setMonthDisplayed_Lcom_calrario_materialdatetimepicker_date_MonthAdapter_CalendarDay_;
		}

		/// <summary>
		/// Wraps the CalendarDay argument and forwards it to the managed SetMonthDisplayed.
		/// </summary>
		static void n_SetMonthDisplayed_Lcom_calrario_materialdatetimepicker_date_MonthAdapter_CalendarDay_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Calrario.Materialdatetimepicker.Date.DayPickerView __this = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.DayPickerView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Calrario.Materialdatetimepicker.Date.MonthAdapter.CalendarDay p0 = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.MonthAdapter.CalendarDay> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetMonthDisplayed (p0);
		}
		#pragma warning restore 0169

		static IntPtr id_setMonthDisplayed_Lcom_calrario_materialdatetimepicker_date_MonthAdapter_CalendarDay_;

		/// <summary>
		/// Cached delegate for setUpListView. It lets Java reach a managed override of the
		/// protected SetUpListView.
		/// </summary>
		static Delegate cb_setUpListView;
		#pragma warning disable 0169
		/// <summary>
		/// Lazily creates the bridge delegate named by the Register attribute on SetUpListView.
		/// </summary>
		static Delegate GetSetUpListViewHandler ()
		{
			if (cb_setUpListView == null)
				cb_setUpListView = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_SetUpListView);
			return cb_setUpListView;
		}

		/// <summary>
		/// Forwards Java's parameterless setUpListView call to the managed virtual method.
		/// </summary>
		static void n_SetUpListView (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Calrario.Materialdatetimepicker.Date.DayPickerView __this = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.DayPickerView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetUpListView ();
		}
		#pragma warning restore 0169

		/// <summary>
		/// Cached method ID for setUpListView.
		/// </summary>
		static IntPtr id_setUpListView;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.calrario.materialdatetimepicker.date']/class[@name='DayPickerView']/method[@name='setUpListView' and count(parameter)=0]"
		[global::Android.Runtime.Register ("setUpListView", "()V", "GetSetUpListViewHandler")]
		protected virtual void SetUpListView ()
		{
			// The ID is resolved only once, on first call.
			if (id_setUpListView == IntPtr.Zero)
				id_setUpListView = JNIEnv.GetMethodID (class_ref, "setUpListView", "()V");

			try {
				// The same type check as the other bound methods. An exact DayPickerView calls the
				// method virtually, and a managed subclass calls it nonvirtually against
				// ThresholdClass.
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setUpListView);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setUpListView", "()V"));
			} finally {
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.calrario.materialdatetimepicker.date']/class[@name='DayPickerView.ScrollStateRunnable']"
		[global::Android.Runtime.Register ("com/calrario/materialdatetimepicker/date/DayPickerView$ScrollStateRunnable", DoNotGenerateAcw=true)]
		protected internal partial class ScrollStateRunnable : global::Java.Lang.Object, global::Java.Lang.IRunnable {
			/// <summary>
			/// The nested class keeps its own class handle cache, separate from the outer
			/// DayPickerView's one.
			/// </summary>
			internal static IntPtr java_class_handle;
			/// <summary>
			/// Resolves the nested Java class by its binary name, with '$' between the outer and
			/// inner class names. Every lookup in ScrollStateRunnable goes through this property.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/calrario/materialdatetimepicker/date/DayPickerView$ScrollStateRunnable", ref java_class_handle);
				}
			}

			/// <summary>
			/// Wraps an existing Java ScrollStateRunnable. The transfer argument decides whether
			/// the wrapper takes over the reference.
			/// </summary>
			protected ScrollStateRunnable (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Points nonvirtual calls at the nested Java class, not at DayPickerView.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get {
					return class_ref;
				}
			}

			/// <summary>
			/// Run compares against this type to choose between virtual and nonvirtual calls.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get {
					return typeof (ScrollStateRunnable);
				}
			}

			static IntPtr id_ctor_Lcom_calrario_materialdatetimepicker_date_DayPickerView_;

			/// <summary>
			/// Cached delegate for doScrollStateChange(AbsListView, int).
			/// </summary>
			static Delegate cb_doScrollStateChange_Landroid_widget_AbsListView_I;
			#pragma warning disable 0169
			/// <summary>
			/// Lazily creates the bridge delegate. Its Action signature mirrors the Java method's
			/// list-view and int parameters.
			/// </summary>
			static Delegate GetDoScrollStateChange_Landroid_widget_AbsListView_IHandler ()
			{
				if (cb_doScrollStateChange_Landroid_widget_AbsListView_I == null)
					cb_doScrollStateChange_Landroid_widget_AbsListView_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_DoScrollStateChange_Landroid_widget_AbsListView_I);
				return cb_doScrollStateChange_Landroid_widget_AbsListView_I;
			}

			/// <summary>
			/// Unlike the outer OnScrollStateChanged bridge, this one passes the int on as an int,
			/// with no conversion to ScrollState.
			/// </summary>
			static void n_DoScrollStateChange_Landroid_widget_AbsListView_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
			{
				global::Com.Calrario.Materialdatetimepicker.Date.DayPickerView.ScrollStateRunnable __this = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.DayPickerView.ScrollStateRunnable> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Android.Widget.AbsListView p0 = global::Java.Lang.Object.GetObject<global::Android.Widget.AbsListView> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.DoScrollStateChange (p0, p1);
			}
			#pragma warning restore 0169

			static IntPtr id_doScrollStateChange_Landroid_widget_AbsListView_I;

			/// <summary>
			/// Cached delegate for Runnable.run, so that a managed subclass's Run override can be
			/// called from Java.
			/// </summary>
			static Delegate cb_run;
			#pragma warning disable 0169
			/// <summary>
			/// Creates the delegate once and returns the cached instance afterwards.
			/// </summary>
			static Delegate GetRunHandler ()
			{
				if (cb_run == null)
					cb_run = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Run);
				return cb_run;
			}

			/// <summary>
			/// Java calls this when a Handler or other caller runs the runnable on a managed
			/// subclass. It forwards the call to the virtual Run.
			/// </summary>
			static void n_Run (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Calrario.Materialdatetimepicker.Date.DayPickerView.ScrollStateRunnable __this = global::Java.Lang.Object.GetObject<global::Com.Calrario.Materialdatetimepicker.Date.DayPickerView.ScrollStateRunnable> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.Run ();
			}
			#pragma warning restore 0169

			/// <summary>
			/// Cached method ID for run on the nested class.
			/// </summary>
			static IntPtr id_run;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.calrario.materialdatetimepicker.date']/class[@name='DayPickerView.ScrollStateRunnable']/method[@name='run' and count(parameter)=0]"
			[global::Android.Runtime.Register ("run", "()V", "GetRunHandler")]
			public virtual void Run ()
			{
				// The "()V" signature means no arguments and no result, matching the Java
				// Runnable.run contract.
				if (id_run == IntPtr.Zero)
					id_run = JNIEnv.GetMethodID (class_ref, "run", "()V");

				try {
					// An exact ScrollStateRunnable calls run virtually. A managed subclass calls
					// the Java implementation nonvirtually, so base.Run() from an override does
					// not loop back into that override.
					if (((object) this).GetType () == ThresholdType)
						JNIEnv.CallVoidMethod (Handle, id_run);
					else
						JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "run", "()V"));
				} finally {
				}
			}
		}
	}
}
