/*
 * Exposes the Java MonthAdapter class and its nested CalendarDay class to managed code as wrapper
 * types. Each type keeps its own cached JNI class reference and reports it through ThresholdClass,
 * with the matching ThresholdType. Each can only be built around an existing Java instance,
 * through its handle constructor.
 */
using System;
using Android.Runtime;

namespace Com.Calrario.Materialdatetimepicker.Date {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.calrario.materialdatetimepicker.date']/class[@name='MonthAdapter']"
	[global::Android.Runtime.Register ("com/calrario/materialdatetimepicker/date/MonthAdapter", DoNotGenerateAcw=true)]
	public abstract partial class MonthAdapter : global::Android.Widget.BaseAdapter {
		/// <summary>
		/// FindClass fills this on its first call, and later reads of class_ref reuse it instead of
		/// repeating the class lookup.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("com/calrario/materialdatetimepicker/date/MonthAdapter", ref java_class_handle); }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (MonthAdapter); }
		}

		/// <summary>
		/// The runtime uses this to wrap a Java object it already holds; transfer says whether the
		/// wrapper takes over that JNI reference.
		/// </summary>
		protected MonthAdapter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.calrario.materialdatetimepicker.date']/class[@name='MonthAdapter.CalendarDay']"
		[global::Android.Runtime.Register ("com/calrario/materialdatetimepicker/date/MonthAdapter$CalendarDay", DoNotGenerateAcw=true)]
		public partial class CalendarDay : global::Java.Lang.Object {
			/// <summary>
			/// This cache is separate from MonthAdapter's, since CalendarDay is bound to the nested
			/// Java class MonthAdapter$CalendarDay.
			/// </summary>
			internal static new IntPtr java_class_handle;
			internal static new IntPtr class_ref {
				get { return JNIEnv.FindClass ("com/calrario/materialdatetimepicker/date/MonthAdapter$CalendarDay", ref java_class_handle); }
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (CalendarDay); }
			}

			protected CalendarDay (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}
	}
}
