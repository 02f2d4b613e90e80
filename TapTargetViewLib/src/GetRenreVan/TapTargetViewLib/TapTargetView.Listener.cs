using System;
using Android.Runtime;
using Java.Interop;

namespace GetRenreVan.TapTargetViewLib {
	public partial class TapTargetView {
		/// <summary>
		/// The rest of the listener binding: the public constructor, which makes the Java listener
		/// a subclass extends, and the connectors that hand Java the callbacks of such a subclass.
		/// </summary>
		public partial class Listener {
			// Metadata.xml XPath constructor reference: path="/android-support-source/package[@name='com.getrenrevan.taptargetview']/class[@name='TapTargetView.Listener']/constructor[@name='TapTargetView.Listener' and count(parameter)=0]"
			[global::Android.Runtime.Register (".ctor", "()V", "")]
			public unsafe Listener () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
			{
				const string __id = "()V";

				if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
					return;

				try {
					var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, null);
				} finally {
				}
			}

			static Delegate? cb_onOuterCircleClick_Lcom_getrenrevan_taptargetview_TapTargetView_;
#pragma warning disable 0169
			/// <summary>
			/// Connector for a tap outside the target: built once, then reused.
			/// </summary>
			static Delegate GetOnOuterCircleClick_Lcom_getrenrevan_taptargetview_TapTargetView_Handler ()
			{
				if (cb_onOuterCircleClick_Lcom_getrenrevan_taptargetview_TapTargetView_ == null)
					cb_onOuterCircleClick_Lcom_getrenrevan_taptargetview_TapTargetView_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnOuterCircleClick_Lcom_getrenrevan_taptargetview_TapTargetView_);
				return cb_onOuterCircleClick_Lcom_getrenrevan_taptargetview_TapTargetView_;
			}
#pragma warning restore 0169

			static Delegate? cb_onTargetCancel_Lcom_getrenrevan_taptargetview_TapTargetView_;
#pragma warning disable 0169
			/// <summary>
			/// Connector for a cancel of the overlay: built once, then reused.
			/// </summary>
			static Delegate GetOnTargetCancel_Lcom_getrenrevan_taptargetview_TapTargetView_Handler ()
			{
				if (cb_onTargetCancel_Lcom_getrenrevan_taptargetview_TapTargetView_ == null)
					cb_onTargetCancel_Lcom_getrenrevan_taptargetview_TapTargetView_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnTargetCancel_Lcom_getrenrevan_taptargetview_TapTargetView_);
				return cb_onTargetCancel_Lcom_getrenrevan_taptargetview_TapTargetView_;
			}
#pragma warning restore 0169

			static Delegate? cb_onTargetClick_Lcom_getrenrevan_taptargetview_TapTargetView_;
#pragma warning disable 0169
			/// <summary>
			/// Connector for a tap on the target: built once, then reused.
			/// </summary>
			static Delegate GetOnTargetClick_Lcom_getrenrevan_taptargetview_TapTargetView_Handler ()
			{
				if (cb_onTargetClick_Lcom_getrenrevan_taptargetview_TapTargetView_ == null)
					cb_onTargetClick_Lcom_getrenrevan_taptargetview_TapTargetView_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnTargetClick_Lcom_getrenrevan_taptargetview_TapTargetView_);
				return cb_onTargetClick_Lcom_getrenrevan_taptargetview_TapTargetView_;
			}
#pragma warning restore 0169

			static Delegate? cb_onTargetDismissed_Lcom_getrenrevan_taptargetview_TapTargetView_Z;
#pragma warning disable 0169
			/// <summary>
			/// Connector for the dismissal of the overlay: built once, then reused.
			/// </summary>
			static Delegate GetOnTargetDismissed_Lcom_getrenrevan_taptargetview_TapTargetView_ZHandler ()
			{
				if (cb_onTargetDismissed_Lcom_getrenrevan_taptargetview_TapTargetView_Z == null)
					cb_onTargetDismissed_Lcom_getrenrevan_taptargetview_TapTargetView_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLZ_V) n_OnTargetDismissed_Lcom_getrenrevan_taptargetview_TapTargetView_Z);
				return cb_onTargetDismissed_Lcom_getrenrevan_taptargetview_TapTargetView_Z;
			}
#pragma warning restore 0169

			static Delegate? cb_onTargetLongClick_Lcom_getrenrevan_taptargetview_TapTargetView_;
#pragma warning disable 0169
			/// <summary>
			/// Connector for a long press on the target: built once, then reused.
			/// </summary>
			static Delegate GetOnTargetLongClick_Lcom_getrenrevan_taptargetview_TapTargetView_Handler ()
			{
				if (cb_onTargetLongClick_Lcom_getrenrevan_taptargetview_TapTargetView_ == null)
					cb_onTargetLongClick_Lcom_getrenrevan_taptargetview_TapTargetView_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnTargetLongClick_Lcom_getrenrevan_taptargetview_TapTargetView_);
				return cb_onTargetLongClick_Lcom_getrenrevan_taptargetview_TapTargetView_;
			}
#pragma warning restore 0169
		}
	}
}
