/*
 * Binds a Java helper class so C# can create or subclass it, with DoNotGenerateAcw meaning no Java
 * callable wrapper is generated for this class itself. The parameterless constructor creates the
 * Java object over JNI and attaches its handle. It reuses class_ref and a cached constructor ID to
 * avoid repeat lookups.
 */
using System;
using Android.Runtime;

namespace Com.Calrario.Materialdatetimepicker {
	[global::Android.Runtime.Register ("com/calrario/materialdatetimepicker/TypefaceHelper", DoNotGenerateAcw=true)]
	public class TypefaceHelper : global::Java.Lang.Object {
		internal static new IntPtr java_class_handle;

		protected TypefaceHelper (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor;
		static IntPtr id_get_Landroid_content_Context_Ljava_lang_String_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.calrario.materialdatetimepicker']/class[@name='TypefaceHelper']/constructor[@name='TypefaceHelper' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public TypefaceHelper () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle means a Java object is already attached to this instance, so the
			// constructor returns instead of creating a second one.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// A managed subclass needs a Java object of its own generated Java type, so it is
				// created by its Type rather than by this class's constructor ID.
				if (GetType () != typeof (TypefaceHelper)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "()V", new JValue [] {
							}),
							JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V", new JValue [] {
							});
					return;
				}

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
				// FindClass keeps the class reference in java_class_handle after the first lookup
				// and reuses it on later reads.
				return JNIEnv.FindClass ("com/calrario/materialdatetimepicker/TypefaceHelper", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (TypefaceHelper); }
		}

	}
}
