/*
 * Exposes the Java TapTargetView view and its nested Listener to C# by forwarding calls across JNI
 * in both directions. Outgoing calls go through one static member table per class, which maps a
 * name-and-signature key to a cached method ID. Object arguments travel as Java handles, zero for
 * null, and are kept alive until the call returns. Incoming Java calls land in static n_ methods,
 * which find the managed wrappers for the handles and call the virtual member, so managed
 * subclasses can override it. The constructors here only wrap existing Java references, and the
 * static ShowFor factories return views obtained from Java.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace GetRenreVan.TapTargetViewLib {
	[global::Android.Runtime.Register ("com/getrenrevan/taptargetview/TapTargetView", DoNotGenerateAcw=true)]
	public partial class TapTargetView : global::Android.Views.View {
		/// <summary>
		/// One table per class caches the JNI class reference and the method IDs looked up by the
		/// string keys below. Every instance and static call in TapTargetView goes through it,
		/// while Listener keeps its own separate table.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/getrenrevan/taptargetview/TapTargetView", typeof (TapTargetView));

		/// <summary>
		/// Raw JNI handle of the Java class, resolved through the member table. It hides the
		/// inherited member of the same name, so code asking this type gets TapTargetView's class
		/// rather than View's.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the shared table to the runtime, which uses it to identify this type's Java class
		/// and its cached members.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, tells the runtime which Java class and managed type this
		/// wrapper binds, so it can tell an instance of exactly TapTargetView from a managed
		/// subclass when dispatching calls.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object instead of creating one. The runtime uses it when a handle
		/// crosses into managed code, and transfer says whether the wrapper takes over that
		/// reference or leaves it with the caller.
		/// </summary>
		protected TapTargetView (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Delegate built lazily on first request and reused afterwards; it stays null until
		/// GetIsVisibleHandler runs.
		/// </summary>
		static Delegate? cb_isVisible;
		#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on IsVisible. The runtime asks for it when a managed
		/// subclass overrides IsVisible, so Java calls to isVisible() are routed into n_IsVisible;
		/// CreateDelegate wraps the callback so managed exceptions are handled before control
		/// returns to Java.
		/// </summary>
		static Delegate GetIsVisibleHandler ()
		{
			if (cb_isVisible == null)
				cb_isVisible = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsVisible);
			return cb_isVisible;
		}

		/// <summary>
		/// Entry point from Java: jnienv is the JNI environment and native__this the Java instance.
		/// DoNotTransfer is used because that reference belongs to the JNI caller and must not be
		/// released here.
		/// </summary>
		static bool n_IsVisible (IntPtr jnienv, IntPtr native__this)
		{
			global::GetRenreVan.TapTargetViewLib.TapTargetView __this = global::Java.Lang.Object.GetObject<global::GetRenreVan.TapTargetViewLib.TapTargetView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Reads the virtual property, so the managed override's value is what Java receives as
			// its boolean result.
			return __this.IsVisible;
		}
#pragma warning restore 0169

		/// <summary>
		/// Overridable view of Java isVisible(). The Register attribute maps it to the Java name
		/// and the ()Z signature, meaning no arguments and a boolean result.
		/// </summary>
		public virtual unsafe bool IsVisible {
			// Metadata.xml XPath method reference: path="/android-support-source/package[@name='com.getrenrevan.taptargetview']/class[@name='TapTargetView']/method[@name='isVisible' and count(parameter)=0]"
			[global::Android.Runtime.Register ("isVisible", "()Z", "GetIsVisibleHandler")]
			get {
				// Key made of the Java name and JNI signature joined by a dot. The member table
				// resolves it to a method ID once and reuses it, so the text must match the Java
				// declaration exactly.
				const string __id = "isVisible.()Z";
			try {
				// No arguments, so a null argument pointer is passed. The virtual-invoke helper
				// checks the instance's runtime type against this class, so a managed subclass
				// calling base.IsVisible reaches the Java implementation rather than its own
				// override again.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			} finally {
			}
			}
		}

		/// <summary>
		/// Cached delegate for applyTargetOptions callbacks from Java, created on first use by the
		/// handler below.
		/// </summary>
		static Delegate? cb_applyTargetOptions_Landroid_content_Context_;
		#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on ApplyTargetOptions. It supplies the callback the
		/// runtime binds when a managed subclass overrides that method.
		/// </summary>
		static Delegate GetApplyTargetOptions_Landroid_content_Context_Handler ()
		{
			if (cb_applyTargetOptions_Landroid_content_Context_ == null)
				cb_applyTargetOptions_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_ApplyTargetOptions_Landroid_content_Context_);
			return cb_applyTargetOptions_Landroid_content_Context_;
		}

		/// <summary>
		/// native_context is a second Java handle. Both it and the instance are looked up without
		/// taking ownership, and a zero context handle yields a null Context.
		/// </summary>
		static void n_ApplyTargetOptions_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context)
		{
			global::GetRenreVan.TapTargetViewLib.TapTargetView __this = global::Java.Lang.Object.GetObject<global::GetRenreVan.TapTargetViewLib.TapTargetView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Content.Context? context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer)!;
			// Passes the possibly null context to the virtual method, so a managed override runs
			// with it.
			__this.ApplyTargetOptions (context);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/android-support-source/package[@name='com.getrenrevan.taptargetview']/class[@name='TapTargetView']/method[@name='applyTargetOptions' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.Register ("applyTargetOptions", "(Landroid/content/Context;)V", "GetApplyTargetOptions_Landroid_content_Context_Handler")]
		protected virtual unsafe void ApplyTargetOptions (global::Android.Content.Context? context)
		{
			// Signature (Landroid/content/Context;)V: one Context object argument and no result.
			const string __id = "applyTargetOptions.(Landroid/content/Context;)V";
			try {
				// Arguments live on the stack for the duration of the call, and the buffer size
				// must equal the parameter count in the signature.
				var __args = stackalloc JniArgumentValue [1];
				// A null context is sent as a zero handle, which Java receives as null.
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// Calls the Java applyTargetOptions on this instance. Because the member is
				// protected, on the managed side only subclasses can reach it.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the managed Context alive until the Java call returns, so it cannot be
				// collected and its handle released while Java is still using it.
				global::System.GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// Cached delegate for dismiss callbacks, filled in on first request.
		/// </summary>
		static Delegate? cb_dismiss_Z;
		#pragma warning disable 0169
		/// <summary>
		/// Uses the _JniMarshal_PPZ_V shape: environment, instance and one boolean, with no result.
		/// </summary>
		static Delegate GetDismiss_ZHandler ()
		{
			if (cb_dismiss_Z == null)
				cb_dismiss_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_Dismiss_Z);
			return cb_dismiss_Z;
		}

		/// <summary>
		/// The Java boolean arrives as a managed bool and is forwarded unchanged to the virtual
		/// Dismiss.
		/// </summary>
		static void n_Dismiss_Z (IntPtr jnienv, IntPtr native__this, bool tappedTarget)
		{
			global::GetRenreVan.TapTargetViewLib.TapTargetView __this = global::Java.Lang.Object.GetObject<global::GetRenreVan.TapTargetViewLib.TapTargetView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Dismiss (tappedTarget);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/android-support-source/package[@name='com.getrenrevan.taptargetview']/class[@name='TapTargetView']/method[@name='dismiss' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[global::Android.Runtime.Register ("dismiss", "(Z)V", "GetDismiss_ZHandler")]
		public virtual unsafe void Dismiss (bool tappedTarget)
		{
			// Signature (Z)V: one boolean in, nothing returned.
			const string __id = "dismiss.(Z)V";
			try {
				var __args = stackalloc JniArgumentValue [1];
				// The boolean is passed by value and no object handle is involved, so nothing
				// needs to be kept alive afterward.
				__args [0] = new JniArgumentValue (tappedTarget);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for setDrawDebug callbacks, built on first request.
		/// </summary>
		static Delegate? cb_setDrawDebug_Z;
		#pragma warning disable 0169
		/// <summary>
		/// Shares the environment, instance and boolean callback shape with the dismiss handler.
		/// </summary>
		static Delegate GetSetDrawDebug_ZHandler ()
		{
			if (cb_setDrawDebug_Z == null)
				cb_setDrawDebug_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetDrawDebug_Z);
			return cb_setDrawDebug_Z;
		}

		/// <summary>
		/// Finds the managed wrapper for the Java instance and passes the boolean flag to the
		/// virtual SetDrawDebug.
		/// </summary>
		static void n_SetDrawDebug_Z (IntPtr jnienv, IntPtr native__this, bool status)
		{
			global::GetRenreVan.TapTargetViewLib.TapTargetView __this = global::Java.Lang.Object.GetObject<global::GetRenreVan.TapTargetViewLib.TapTargetView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetDrawDebug (status);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/android-support-source/package[@name='com.getrenrevan.taptargetview']/class[@name='TapTargetView']/method[@name='setDrawDebug' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[global::Android.Runtime.Register ("setDrawDebug", "(Z)V", "GetSetDrawDebug_ZHandler")]
		public virtual unsafe void SetDrawDebug (bool status)
		{
			// Key for setDrawDebug, which takes a single boolean and returns void.
			const string __id = "setDrawDebug.(Z)V";
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (status);
				// Sends the flag to the Java setDrawDebug through the virtual-invoke helper, so a
				// managed override that calls base does not re-enter itself.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/android-support-source/package[@name='com.getrenrevan.taptargetview']/class[@name='TapTargetView']/method[@name='showFor' and count(parameter)=2 and parameter[1][@type='android.app.Activity'] and parameter[2][@type='com.getrenrevan.taptargetview.TapTarget']]"
		[global::Android.Runtime.Register ("showFor", "(Landroid/app/Activity;Lcom/getrenrevan/taptargetview/TapTarget;)Lcom/getrenrevan/taptargetview/TapTargetView;", "")]
		public static unsafe global::GetRenreVan.TapTargetViewLib.TapTargetView? ShowFor (global::Android.App.Activity? activity, global::GetRenreVan.TapTargetViewLib.TapTarget? target)
		{
			// Static factory keyed by name and full signature: it takes an Activity and a
			// TapTarget and returns a TapTargetView. Because it is static, its Register attribute
			// names no callback handler.
			const string __id = "showFor.(Landroid/app/Activity;Lcom/getrenrevan/taptargetview/TapTarget;)Lcom/getrenrevan/taptargetview/TapTargetView;";
			try {
				var __args = stackalloc JniArgumentValue [2];
				// A null activity or target is sent as a zero handle and reaches Java as null.
				__args [0] = new JniArgumentValue ((activity == null) ? IntPtr.Zero : ((global::Java.Lang.Object) activity).Handle);
				__args [1] = new JniArgumentValue ((target == null) ? IntPtr.Zero : ((global::Java.Lang.Object) target).Handle);
				// Static call through the table. It returns a local JNI reference to the view, or
				// a zero reference if Java returns null.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// TransferLocalRef hands the local reference to the wrapper lookup, which releases
				// it after finding or creating the managed TapTargetView. A zero handle gives
				// null, which matches the nullable return type.
				return global::Java.Lang.Object.GetObject<global::GetRenreVan.TapTargetViewLib.TapTargetView> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				// Both arguments stay reachable until the static call has returned, so their Java
				// handles remain valid during it.
				global::System.GC.KeepAlive (activity);
				global::System.GC.KeepAlive (target);
			}
		}

		// Metadata.xml XPath method reference: path="/android-support-source/package[@name='com.getrenrevan.taptargetview']/class[@name='TapTargetView']/method[@name='showFor' and count(parameter)=3 and parameter[1][@type='android.app.Activity'] and parameter[2][@type='com.getrenrevan.taptargetview.TapTarget'] and parameter[3][@type='com.getrenrevan.taptargetview.TapTargetView.Listener']]"
		[global::Android.Runtime.Register ("showFor", "(Landroid/app/Activity;Lcom/getrenrevan/taptargetview/TapTarget;Lcom/getrenrevan/taptargetview/TapTargetView$Listener;)Lcom/getrenrevan/taptargetview/TapTargetView;", "")]
		public static unsafe global::GetRenreVan.TapTargetViewLib.TapTargetView? ShowFor (global::Android.App.Activity? activity, global::GetRenreVan.TapTargetViewLib.TapTarget? target, global::GetRenreVan.TapTargetViewLib.TapTargetView.Listener? listener)
		{
			// Same factory with a third Listener argument. The $ in TapTargetView$Listener is how
			// JNI spells the nested Java class.
			const string __id = "showFor.(Landroid/app/Activity;Lcom/getrenrevan/taptargetview/TapTarget;Lcom/getrenrevan/taptargetview/TapTargetView$Listener;)Lcom/getrenrevan/taptargetview/TapTargetView;";
			try {
				var __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((activity == null) ? IntPtr.Zero : ((global::Java.Lang.Object) activity).Handle);
				__args [1] = new JniArgumentValue ((target == null) ? IntPtr.Zero : ((global::Java.Lang.Object) target).Handle);
				// The listener travels as its Java handle, zero when null, in the third slot to
				// match the signature order.
				__args [2] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// Same ownership rule as the two-argument form: the lookup consumes the returned
				// local reference.
				return global::Java.Lang.Object.GetObject<global::GetRenreVan.TapTargetViewLib.TapTargetView> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				global::System.GC.KeepAlive (activity);
				global::System.GC.KeepAlive (target);
				// The listener is also kept alive through the end of the call.
				global::System.GC.KeepAlive (listener);
			}
		}

		// Metadata.xml XPath method reference: path="/android-support-source/package[@name='com.getrenrevan.taptargetview']/class[@name='TapTargetView']/method[@name='showFor' and count(parameter)=2 and parameter[1][@type='android.app.Dialog'] and parameter[2][@type='com.getrenrevan.taptargetview.TapTarget']]"
		[global::Android.Runtime.Register ("showFor", "(Landroid/app/Dialog;Lcom/getrenrevan/taptargetview/TapTarget;)Lcom/getrenrevan/taptargetview/TapTargetView;", "")]
		public static unsafe global::GetRenreVan.TapTargetViewLib.TapTargetView? ShowFor (global::Android.App.Dialog? dialog, global::GetRenreVan.TapTargetViewLib.TapTarget? target)
		{
			// Dialog variant of the two-argument factory. Only the first parameter type in the
			// signature differs, and that difference lets the table resolve this overload apart
			// from the Activity form.
			const string __id = "showFor.(Landroid/app/Dialog;Lcom/getrenrevan/taptargetview/TapTarget;)Lcom/getrenrevan/taptargetview/TapTargetView;";
			try {
				var __args = stackalloc JniArgumentValue [2];
				// The Dialog handle, zero when null, goes in the first argument slot.
				__args [0] = new JniArgumentValue ((dialog == null) ? IntPtr.Zero : ((global::Java.Lang.Object) dialog).Handle);
				__args [1] = new JniArgumentValue ((target == null) ? IntPtr.Zero : ((global::Java.Lang.Object) target).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::GetRenreVan.TapTargetViewLib.TapTargetView> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				global::System.GC.KeepAlive (dialog);
				global::System.GC.KeepAlive (target);
			}
		}

		// Metadata.xml XPath method reference: path="/android-support-source/package[@name='com.getrenrevan.taptargetview']/class[@name='TapTargetView']/method[@name='showFor' and count(parameter)=3 and parameter[1][@type='android.app.Dialog'] and parameter[2][@type='com.getrenrevan.taptargetview.TapTarget'] and parameter[3][@type='com.getrenrevan.taptargetview.TapTargetView.Listener']]"
		[global::Android.Runtime.Register ("showFor", "(Landroid/app/Dialog;Lcom/getrenrevan/taptargetview/TapTarget;Lcom/getrenrevan/taptargetview/TapTargetView$Listener;)Lcom/getrenrevan/taptargetview/TapTargetView;", "")]
		public static unsafe global::GetRenreVan.TapTargetViewLib.TapTargetView? ShowFor (global::Android.App.Dialog? dialog, global::GetRenreVan.TapTargetViewLib.TapTarget? target, global::GetRenreVan.TapTargetViewLib.TapTargetView.Listener? listener)
		{
			// Dialog plus Listener variant; its three argument slots follow the signature order
			// dialog, target, listener.
			const string __id = "showFor.(Landroid/app/Dialog;Lcom/getrenrevan/taptargetview/TapTarget;Lcom/getrenrevan/taptargetview/TapTargetView$Listener;)Lcom/getrenrevan/taptargetview/TapTargetView;";
			try {
				var __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((dialog == null) ? IntPtr.Zero : ((global::Java.Lang.Object) dialog).Handle);
				__args [1] = new JniArgumentValue ((target == null) ? IntPtr.Zero : ((global::Java.Lang.Object) target).Handle);
				__args [2] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				// Returns a local reference, which the next line consumes as in the other
				// factories.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::GetRenreVan.TapTargetViewLib.TapTargetView> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				global::System.GC.KeepAlive (dialog);
				global::System.GC.KeepAlive (target);
				global::System.GC.KeepAlive (listener);
			}
		}
		
		[global::Android.Runtime.Register ("com/getrenrevan/taptargetview/TapTargetView$Listener", DoNotGenerateAcw=true)]
		public partial class Listener : global::Java.Lang.Object {
			/// <summary>
			/// Listener's own member table, keyed to the nested Java class. Its instance calls
			/// resolve here, not in TapTargetView's table.
			/// </summary>
			static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/getrenrevan/taptargetview/TapTargetView$Listener", typeof (Listener));

			/// <summary>
			/// JNI handle of the Listener Java class, taken from its own table.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Same threshold pair as TapTargetView, so the runtime can tell a plain Listener
			/// wrapper from a managed subclass that overrides the callbacks.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java listener; the transfer flag decides who owns the incoming
			/// reference.
			/// </summary>
			protected Listener (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

			#pragma warning disable 0169
			/// <summary>
			/// Marked UnmanagedCallersOnly so native code can call it directly through a function
			/// pointer. It is the boundary entry for onOuterCircleClick.
			/// </summary>
			[global::System.Runtime.InteropServices.UnmanagedCallersOnly]
			static void n_OnOuterCircleClick_Lcom_getrenrevan_taptargetview_TapTargetView__mm_wrapper (IntPtr jnienv, IntPtr native__this, IntPtr native_view)
			{
				// Waits while the garbage collection bridge is running, so the handle-to-object
				// lookups below see a consistent state.
				global::Android.Runtime.AndroidRuntimeInternal.WaitForBridgeProcessing ();
				try {
					n_OnOuterCircleClick_Lcom_getrenrevan_taptargetview_TapTargetView_ (jnienv, native__this, native_view);
				} catch (global::System.Exception __e) {
					// Exceptions must not unwind into native frames, so any managed exception goes
					// to the runtime's unhandled-exception handling instead.
					global::Android.Runtime.AndroidEnvironmentInternal.UnhandledException (__e);
				} finally {
				}
			}
#pragma warning restore 0169

#pragma warning disable 0169
			/// <summary>
			/// Resolves the listener and the view from their handles without taking ownership, then
			/// calls the virtual method so a managed override receives the event.
			/// </summary>
			static void n_OnOuterCircleClick_Lcom_getrenrevan_taptargetview_TapTargetView_ (IntPtr jnienv, IntPtr native__this, IntPtr native_view)
			{
				global::GetRenreVan.TapTargetViewLib.TapTargetView.Listener __this = global::Java.Lang.Object.GetObject<global::GetRenreVan.TapTargetViewLib.TapTargetView.Listener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::GetRenreVan.TapTargetViewLib.TapTargetView? view = global::Java.Lang.Object.GetObject<global::GetRenreVan.TapTargetViewLib.TapTargetView> (native_view, JniHandleOwnership.DoNotTransfer)!;
				__this.OnOuterCircleClick (view);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/android-support-source/package[@name='com.getrenrevan.taptargetview']/class[@name='TapTargetView.Listener']/method[@name='onOuterCircleClick' and count(parameter)=1 and parameter[1][@type='com.getrenrevan.taptargetview.TapTargetView']]"
			[global::Android.Runtime.Register ("onOuterCircleClick", "(Lcom/getrenrevan/taptargetview/TapTargetView;)V", "GetOnOuterCircleClick_Lcom_getrenrevan_taptargetview_TapTargetView_Handler")]
			public virtual unsafe void OnOuterCircleClick (global::GetRenreVan.TapTargetViewLib.TapTargetView? view)
			{
				// Key for onOuterCircleClick, which takes the TapTargetView and returns void.
				const string __id = "onOuterCircleClick.(Lcom/getrenrevan/taptargetview/TapTargetView;)V";
				try {
					var __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
					// Forwards to the Java method. The virtual-invoke helper makes a base call
					// from an override reach Java rather than loop back.
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					// Keeps the view wrapper alive until Java has returned.
					global::System.GC.KeepAlive (view);
				}
			}

			#pragma warning disable 0169
			/// <summary>
			/// Native entry for onTargetCancel, built the same way as the outer-circle wrapper.
			/// </summary>
			[global::System.Runtime.InteropServices.UnmanagedCallersOnly]
			static void n_OnTargetCancel_Lcom_getrenrevan_taptargetview_TapTargetView__mm_wrapper (IntPtr jnienv, IntPtr native__this, IntPtr native_view)
			{
				global::Android.Runtime.AndroidRuntimeInternal.WaitForBridgeProcessing ();
				try {
					n_OnTargetCancel_Lcom_getrenrevan_taptargetview_TapTargetView_ (jnienv, native__this, native_view);
				} catch (global::System.Exception __e) {
					global::Android.Runtime.AndroidEnvironmentInternal.UnhandledException (__e);
				} finally {
				}
			}
#pragma warning restore 0169

#pragma warning disable 0169
			/// <summary>
			/// The view handle may be zero, in which case the override is called with null.
			/// </summary>
			static void n_OnTargetCancel_Lcom_getrenrevan_taptargetview_TapTargetView_ (IntPtr jnienv, IntPtr native__this, IntPtr native_view)
			{
				global::GetRenreVan.TapTargetViewLib.TapTargetView.Listener __this = global::Java.Lang.Object.GetObject<global::GetRenreVan.TapTargetViewLib.TapTargetView.Listener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::GetRenreVan.TapTargetViewLib.TapTargetView? view = global::Java.Lang.Object.GetObject<global::GetRenreVan.TapTargetViewLib.TapTargetView> (native_view, JniHandleOwnership.DoNotTransfer)!;
				__this.OnTargetCancel (view);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/android-support-source/package[@name='com.getrenrevan.taptargetview']/class[@name='TapTargetView.Listener']/method[@name='onTargetCancel' and count(parameter)=1 and parameter[1][@type='com.getrenrevan.taptargetview.TapTargetView']]"
			[global::Android.Runtime.Register ("onTargetCancel", "(Lcom/getrenrevan/taptargetview/TapTargetView;)V", "GetOnTargetCancel_Lcom_getrenrevan_taptargetview_TapTargetView_Handler")]
			public virtual unsafe void OnTargetCancel (global::GetRenreVan.TapTargetViewLib.TapTargetView? view)
			{
				// Key for onTargetCancel: one TapTargetView argument and no result.
				const string __id = "onTargetCancel.(Lcom/getrenrevan/taptargetview/TapTargetView;)V";
				try {
					var __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					global::System.GC.KeepAlive (view);
				}
			}

			#pragma warning disable 0169
			/// <summary>
			/// Native entry for onTargetClick, with the same wait, call and exception-forwarding
			/// steps as the other callbacks.
			/// </summary>
			[global::System.Runtime.InteropServices.UnmanagedCallersOnly]
			static void n_OnTargetClick_Lcom_getrenrevan_taptargetview_TapTargetView__mm_wrapper (IntPtr jnienv, IntPtr native__this, IntPtr native_view)
			{
				global::Android.Runtime.AndroidRuntimeInternal.WaitForBridgeProcessing ();
				try {
					n_OnTargetClick_Lcom_getrenrevan_taptargetview_TapTargetView_ (jnienv, native__this, native_view);
				} catch (global::System.Exception __e) {
					global::Android.Runtime.AndroidEnvironmentInternal.UnhandledException (__e);
				} finally {
				}
			}
#pragma warning restore 0169

#pragma warning disable 0169
			/// <summary>
			/// Looks up both wrappers with DoNotTransfer, because the references belong to the JNI
			/// frame and Java frees them when the call returns.
			/// </summary>
			static void n_OnTargetClick_Lcom_getrenrevan_taptargetview_TapTargetView_ (IntPtr jnienv, IntPtr native__this, IntPtr native_view)
			{
				global::GetRenreVan.TapTargetViewLib.TapTargetView.Listener __this = global::Java.Lang.Object.GetObject<global::GetRenreVan.TapTargetViewLib.TapTargetView.Listener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::GetRenreVan.TapTargetViewLib.TapTargetView? view = global::Java.Lang.Object.GetObject<global::GetRenreVan.TapTargetViewLib.TapTargetView> (native_view, JniHandleOwnership.DoNotTransfer)!;
				__this.OnTargetClick (view);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/android-support-source/package[@name='com.getrenrevan.taptargetview']/class[@name='TapTargetView.Listener']/method[@name='onTargetClick' and count(parameter)=1 and parameter[1][@type='com.getrenrevan.taptargetview.TapTargetView']]"
			[global::Android.Runtime.Register ("onTargetClick", "(Lcom/getrenrevan/taptargetview/TapTargetView;)V", "GetOnTargetClick_Lcom_getrenrevan_taptargetview_TapTargetView_Handler")]
			public virtual unsafe void OnTargetClick (global::GetRenreVan.TapTargetViewLib.TapTargetView? view)
			{
				// Key for onTargetClick, which takes the view and returns void.
				const string __id = "onTargetClick.(Lcom/getrenrevan/taptargetview/TapTargetView;)V";
				try {
					var __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					global::System.GC.KeepAlive (view);
				}
			}

			#pragma warning disable 0169
			/// <summary>
			/// The boolean arrives as a byte because JNI's jboolean is one unsigned byte. Any
			/// nonzero value becomes true when it is converted for the inner method.
			/// </summary>
			[global::System.Runtime.InteropServices.UnmanagedCallersOnly]
			static void n_OnTargetDismissed_Lcom_getrenrevan_taptargetview_TapTargetView_Z_mm_wrapper (IntPtr jnienv, IntPtr native__this, IntPtr native_view, byte userInitiated)
			{
				global::Android.Runtime.AndroidRuntimeInternal.WaitForBridgeProcessing ();
				try {
					n_OnTargetDismissed_Lcom_getrenrevan_taptargetview_TapTargetView_Z (jnienv, native__this, native_view, userInitiated != 0);
				} catch (global::System.Exception __e) {
					global::Android.Runtime.AndroidEnvironmentInternal.UnhandledException (__e);
				} finally {
				}
			}
#pragma warning restore 0169

#pragma warning disable 0169
			/// <summary>
			/// Forwards the converted flag, together with the view, to the virtual
			/// OnTargetDismissed.
			/// </summary>
			static void n_OnTargetDismissed_Lcom_getrenrevan_taptargetview_TapTargetView_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_view, bool userInitiated)
			{
				global::GetRenreVan.TapTargetViewLib.TapTargetView.Listener __this = global::Java.Lang.Object.GetObject<global::GetRenreVan.TapTargetViewLib.TapTargetView.Listener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::GetRenreVan.TapTargetViewLib.TapTargetView? view = global::Java.Lang.Object.GetObject<global::GetRenreVan.TapTargetViewLib.TapTargetView> (native_view, JniHandleOwnership.DoNotTransfer)!;
				__this.OnTargetDismissed (view, userInitiated);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/android-support-source/package[@name='com.getrenrevan.taptargetview']/class[@name='TapTargetView.Listener']/method[@name='onTargetDismissed' and count(parameter)=2 and parameter[1][@type='com.getrenrevan.taptargetview.TapTargetView'] and parameter[2][@type='boolean']]"
			[global::Android.Runtime.Register ("onTargetDismissed", "(Lcom/getrenrevan/taptargetview/TapTargetView;Z)V", "GetOnTargetDismissed_Lcom_getrenrevan_taptargetview_TapTargetView_ZHandler")]
			public virtual unsafe void OnTargetDismissed (global::GetRenreVan.TapTargetViewLib.TapTargetView? view, bool userInitiated)
			{
				// The signature lists the view and then a boolean, so the argument buffer holds
				// two slots in that order.
				const string __id = "onTargetDismissed.(Lcom/getrenrevan/taptargetview/TapTargetView;Z)V";
				try {
					var __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue ((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
					// The flag goes by value in the second slot, so only the view needs KeepAlive
					// afterward.
					__args [1] = new JniArgumentValue (userInitiated);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					global::System.GC.KeepAlive (view);
				}
			}

			#pragma warning disable 0169
			/// <summary>
			/// Native entry for onTargetLongClick, mirroring the other single-view callbacks.
			/// </summary>
			[global::System.Runtime.InteropServices.UnmanagedCallersOnly]
			static void n_OnTargetLongClick_Lcom_getrenrevan_taptargetview_TapTargetView__mm_wrapper (IntPtr jnienv, IntPtr native__this, IntPtr native_view)
			{
				global::Android.Runtime.AndroidRuntimeInternal.WaitForBridgeProcessing ();
				try {
					n_OnTargetLongClick_Lcom_getrenrevan_taptargetview_TapTargetView_ (jnienv, native__this, native_view);
				} catch (global::System.Exception __e) {
					global::Android.Runtime.AndroidEnvironmentInternal.UnhandledException (__e);
				} finally {
				}
			}
#pragma warning restore 0169

#pragma warning disable 0169
			static void n_OnTargetLongClick_Lcom_getrenrevan_taptargetview_TapTargetView_ (IntPtr jnienv, IntPtr native__this, IntPtr native_view)
			{
				global::GetRenreVan.TapTargetViewLib.TapTargetView.Listener __this = global::Java.Lang.Object.GetObject<global::GetRenreVan.TapTargetViewLib.TapTargetView.Listener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::GetRenreVan.TapTargetViewLib.TapTargetView? view = global::Java.Lang.Object.GetObject<global::GetRenreVan.TapTargetViewLib.TapTargetView> (native_view, JniHandleOwnership.DoNotTransfer)!;
				__this.OnTargetLongClick (view);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/android-support-source/package[@name='com.getrenrevan.taptargetview']/class[@name='TapTargetView.Listener']/method[@name='onTargetLongClick' and count(parameter)=1 and parameter[1][@type='com.getrenrevan.taptargetview.TapTargetView']]"
			[global::Android.Runtime.Register ("onTargetLongClick", "(Lcom/getrenrevan/taptargetview/TapTargetView;)V", "GetOnTargetLongClick_Lcom_getrenrevan_taptargetview_TapTargetView_Handler")]
			public virtual unsafe void OnTargetLongClick (global::GetRenreVan.TapTargetViewLib.TapTargetView? view)
			{
				// Key for onTargetLongClick: one TapTargetView in and no result.
				const string __id = "onTargetLongClick.(Lcom/getrenrevan/taptargetview/TapTargetView;)V";
				try {
					var __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
					// Invokes the Java listener method; if the view argument was null, Java
					// receives null.
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					// Holds the view wrapper until after the call so its handle stays valid.
					global::System.GC.KeepAlive (view);
				}
			}
		}
	}
}
