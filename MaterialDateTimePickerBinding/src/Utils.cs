/*
 * Binds a Java utility class of static helpers: alpha and animation constants, an Android version
 * check, and an accessibility announcement that accepts a .NET string. Static members reach Java
 * through JNI, looking up each static method ID on first use and caching it in a static field. The
 * constructor and class_ref follow the same create-and-cache pattern as TypefaceHelper.
 */
using System;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Com.Calrario.Materialdatetimepicker.Date;

namespace Com.Calrario.Materialdatetimepicker {
	[global::Android.Runtime.Register ("com/calrario/materialdatetimepicker/Utils", DoNotGenerateAcw=true)]
	public partial class Utils : global::Java.Lang.Object {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.calrario.materialdatetimepicker']/class[@name='Utils']/field[@name='FULL_ALPHA']"
		[Register ("FULL_ALPHA")]
		public const int FullAlpha = (int) 255;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.calrario.materialdatetimepicker']/class[@name='Utils']/field[@name='PULSE_ANIMATOR_DURATION']"
		[Register ("PULSE_ANIMATOR_DURATION")]
		public const int PulseAnimatorDuration = (int) 544;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.calrario.materialdatetimepicker']/class[@name='Utils']/field[@name='SELECTED_ALPHA']"
		[Register ("SELECTED_ALPHA")]
		public const int SelectedAlpha = (int) 255;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.calrario.materialdatetimepicker']/class[@name='Utils']/field[@name='SELECTED_ALPHA_THEME_DARK']"
		[Register ("SELECTED_ALPHA_THEME_DARK")]
		public const int SelectedAlphaThemeDark = (int) 255;
		/// <summary>
		/// new hides the base class field, so this class caches its own Java class reference.
		/// </summary>
		internal static new IntPtr java_class_handle;

		protected Utils (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.calrario.materialdatetimepicker']/class[@name='Utils']/constructor[@name='Utils' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public Utils () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				// An existing handle wins first; then a managed subclass is created by its Type,
				// and only a direct Utils instance uses the cached <init> ID.
				if (GetType () != typeof (Utils)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "()V", new JValue [] {
							}),
							JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V", new JValue [] {
							});
					return;
				}

				// The constructor ID is looked up once and reused. SetHandle with TransferLocalRef
				// lets the runtime take over the JNI local reference returned by
				// StartCreateInstance.
				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor, new JValue [] {
						}),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor, new JValue [] {
						});
			} finally {
			}
		}

		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/calrario/materialdatetimepicker/Utils", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType let the runtime tell a direct Utils from a managed
		/// subclass when it dispatches Java calls.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (Utils); }
		}

		static IntPtr id_isJellybeanOrLater;
		public static unsafe bool IsJellybeanOrLater {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.calrario.materialdatetimepicker']/class[@name='Utils']/method[@name='isJellybeanOrLater' and count(parameter)=0]"
			[Register ("isJellybeanOrLater", "()Z", "GetIsJellybeanOrLaterHandler")]
			get {
				// Only the method ID is cached; the Java method runs on every read, so the result
				// is never stored in C#.
				if (id_isJellybeanOrLater == IntPtr.Zero)
					id_isJellybeanOrLater = JNIEnv.GetStaticMethodID (class_ref, "isJellybeanOrLater", "()Z");
				try {
					return JNIEnv.CallStaticBooleanMethod (class_ref, id_isJellybeanOrLater);
				} finally {
				}
			}
		}

		static IntPtr id_darkenColor_I;
		static IntPtr id_dpToPx_FLandroid_content_res_Resources_;
		static IntPtr id_getAccentColorFromThemeIfAvailable_Landroid_content_Context_;
		static IntPtr id_getPulseAnimator_Landroid_view_View_FF;
		static IntPtr id_isDarkTheme_Landroid_content_Context_Z;
		static IntPtr id_tryAccessibilityAnnounce_Landroid_view_View_Ljava_lang_CharSequence_;

		public static void TryAccessibilityAnnounce (global::Android.Views.View p0, string p1)
		{
			// A null p1 stays null. Otherwise the .NET string becomes a Java string, and the cast
			// makes the next call pick the ICharSequence overload instead of recursing into this
			// one. The wrapper is then disposed to release its JNI reference at once.
			var str = p1 == null ? null : new Java.Lang.String (p1);
			Utils.TryAccessibilityAnnounce (p0, (Java.Lang.ICharSequence) str);
			str?.Dispose ();
		}
	}
}
