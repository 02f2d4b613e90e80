/*
 * Binds the Java Timepoint class and its nested TYPE enum as wrapper types that hold only the
 * class lookup, threshold values and handle constructor. Each type caches its own class handle.
 * TYPE resolves against Timepoint$TYPE, the JNI name for the nested class.
 */
using System;
using Android.Runtime;

namespace Com.Calrario.Materialdatetimepicker.Time {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.calrario.materialdatetimepicker.time']/class[@name='Timepoint']"
	[global::Android.Runtime.Register ("com/calrario/materialdatetimepicker/time/Timepoint", DoNotGenerateAcw=true)]
	public partial class Timepoint : global::Java.Lang.Object {
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("com/calrario/materialdatetimepicker/time/Timepoint", ref java_class_handle); }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (Timepoint); }
		}

		protected Timepoint (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.calrario.materialdatetimepicker.time']/class[@name='Timepoint.TYPE']"
		[global::Android.Runtime.Register ("com/calrario/materialdatetimepicker/time/Timepoint$TYPE", DoNotGenerateAcw=true)]
		public sealed partial class TYPE : global::Java.Lang.Enum {
			/// <summary>
			/// The nested class's field shadows the outer one, so Timepoint and TYPE never share a
			/// cached class handle.
			/// </summary>
			internal static IntPtr java_class_handle;
			internal static IntPtr class_ref {
				get { return JNIEnv.FindClass ("com/calrario/materialdatetimepicker/time/Timepoint$TYPE", ref java_class_handle); }
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (TYPE); }
			}

			/// <summary>
			/// Because the constructor is internal, only this assembly can wrap an existing Java
			/// enum handle as a TYPE.
			/// </summary>
			internal TYPE (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}
	}
}
