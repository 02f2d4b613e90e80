/*
 * Managed peer of a Java model object that this file only wraps and never creates. The internal
 * constructor takes over an existing Java reference. Each property read is a fresh nonvirtual JNI
 * call to the matching Java getter, and nothing is cached on the managed side.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace MobileVario.Android.Models {

	// The Java half of the class: a virtual card as the SDK hands it out, its code already drawn.
	[global::Android.Runtime.Register ("mobilevario/android/models/VirtualCard", DoNotGenerateAcw=true)]
	public sealed partial class VirtualCard : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("mobilevario/android/models/VirtualCard", typeof (VirtualCard));

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// transfer says whether the given reference becomes this peer's own.
		/// </summary>
		internal VirtualCard (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public unsafe global::Android.Graphics.Bitmap CodeBitmap {
			[Register ("getCodeBitmap", "()Landroid/graphics/Bitmap;", "")]
			get {
				const string __id = "getCodeBitmap.()Landroid/graphics/Bitmap;";
				try {
					// The null argument list matches a getter that takes none, and the returned
					// local reference is handed to a Bitmap wrapper.
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// How long the code stays valid, in seconds.
		/// </summary>
		public unsafe long TimeToLive {
			[Register ("getTimeToLive", "()J", "")]
			get {
				const string __id = "getTimeToLive.()J";
				try {
					// A primitive long comes back directly, so there is no reference to release.
					var __rm = _members.InstanceMethods.InvokeNonvirtualInt64Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}
	}
}
