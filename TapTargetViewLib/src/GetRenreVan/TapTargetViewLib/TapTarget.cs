/*
 * Exposes a Java tap-target class to .NET through JNI. The static For* factories build a Java
 * object for a view, a rectangle or part of a toolbar, and the instance methods forward each
 * chained setting to the matching Java method, then wrap the Java object it returns. Every call
 * goes through the shared _members cache, which finds Java methods by the "name.signature" strings
 * passed to it. String overloads wrap text in Java strings, call the ICharSequence overloads, and
 * then dispose the wrappers. Each overridable Java method also has a static Get…Handler and n_
 * pair that lets Java call into a managed override, and those delegates are cached in the static
 * cb_ fields.
 */
using System;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Graphics;
using Android.Graphics.Drawables;
using Java.Interop;
using Java.Lang;
using Java.Util;
using AndroidX.AppCompat.Widget;

namespace GetRenreVan.TapTargetViewLib
{
	/// <summary>
	/// Maps this managed type to the Java class of that name. DoNotGenerateAcw = true stops a Java
	/// wrapper class from being produced for it, so a Java class with this exact name must already
	/// be packaged with the app.
	/// </summary>
	[Register("com/getrenrevan/taptargetview/TapTarget", DoNotGenerateAcw = true)]
	public class TapTarget : Java.Lang.Object
	{
		/// <summary>
		/// One member cache for the whole class. Each invoke below passes a "name.signature" key
		/// that is resolved against the Java class when first used. A typo or a signature that does
		/// not match the Java method only shows up at run time, as a failed lookup on that call.
		/// </summary>
		private static readonly JniPeerMembers _members = new XAPeerMembers("com/getrenrevan/taptargetview/TapTarget", typeof(TapTarget));

		private static System.Delegate cb_bounds;
		private static System.Delegate cb_cancelable_Z;
		private static System.Delegate cb_descriptionTextAlpha_F;
		private static System.Delegate cb_descriptionTextColor_I;
		private static System.Delegate cb_descriptionTextColorInt_I;
		private static System.Delegate cb_descriptionTextDimen_I;
		private static System.Delegate cb_descriptionTextSize_I;
		private static System.Delegate cb_descriptionTypeface_Landroid_graphics_Typeface_;
		private static System.Delegate cb_dimColor_I;
		private static System.Delegate cb_dimColorInt_I;
		private static System.Delegate cb_drawShadow_Z;
		private static System.Delegate cb_icon_Landroid_graphics_drawable_Drawable_;
		private static System.Delegate cb_icon_Landroid_graphics_drawable_Drawable_Z;
		/// <summary>
		/// The two id fields are separate because Java has two id methods with different
		/// signatures, a getter "()I" and a setter "(I)…TapTarget;", and each needs its own
		/// callback.
		/// </summary>
		private static System.Delegate cb_id;
		private static System.Delegate cb_id_I;
		private static System.Delegate cb_onReady_Ljava_lang_Runnable_;
		private static System.Delegate cb_outerCircleAlpha_F;
		private static System.Delegate cb_outerCircleColor_I;
		private static System.Delegate cb_outerCircleColorInt_I;
		private static System.Delegate cb_targetCircleColor_I;
		private static System.Delegate cb_targetCircleColorInt_I;
		private static System.Delegate cb_targetRadius_I;
		private static System.Delegate cb_textColor_I;
		private static System.Delegate cb_textColorInt_I;
		private static System.Delegate cb_textTypeface_Landroid_graphics_Typeface_;
		private static System.Delegate cb_tintTarget_Z;
		private static System.Delegate cb_titleTextColor_I;
		private static System.Delegate cb_titleTextColorInt_I;
		private static System.Delegate cb_titleTextDimen_I;
		private static System.Delegate cb_titleTextSize_I;
		private static System.Delegate cb_titleTypeface_Landroid_graphics_Typeface_;
		private static System.Delegate cb_transparentTarget_Z;

		/// <summary>
		/// Raw JNI class handle taken from the cached peer type, for code that needs a jclass
		/// directly rather than going through _members.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// The Java.Lang.Object base class reads this to find the member cache for this type, so
		/// every instance shares the single static _members.
		/// </summary>
		public override JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		/// <summary>
		/// Together with ThresholdType, this marks TapTarget as the boundary type. When an
		/// instance's managed type is a subclass, the virtual invokes in this class use a
		/// non-virtual JNI call to reach the Java implementation. Without that, a managed override
		/// calling its base method would be sent back into itself.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Managed counterpart of ThresholdClass. Both must describe this same class for the
		/// dispatch choice above to be correct.
		/// </summary>
		protected override System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}

		/// <summary>
		/// Used by the runtime to wrap an existing Java object; the handle and its ownership mode
		/// are passed straight to the base class. No public constructor is declared, so callers get
		/// instances from the static For* factories, from chained setters, or from Java.
		/// </summary>
		protected TapTarget(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		// bounds

		private static System.Delegate GetBoundsHandler()
		{
			// The delegate is created only on the first request, and later requests return the
			// stored instance. The runtime asks for this handler by the name given in the Register
			// attribute of Bounds.
			if (cb_bounds == null)
				cb_bounds = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_Bounds));
			return cb_bounds;
		}

		/// <summary>
		/// Java enters here when a managed subclass overrides Bounds. The incoming this reference
		/// belongs to the JNI caller, hence DoNotTransfer. The returned Rect is handed back as a
		/// new local reference, which Java then owns.
		/// </summary>
		private static IntPtr n_Bounds(IntPtr jnienv, IntPtr native__this)
		{
			TapTarget target = Java.Lang.Object.GetObject<TapTarget>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(target.Bounds());
		}

		/// <summary>
		/// The signature "()Landroid/graphics/Rect;" means no parameters and a Rect result, so the
		/// invoke passes null instead of an argument buffer.
		/// </summary>
		[Register("bounds", "()Landroid/graphics/Rect;", "GetBoundsHandler")]
		public virtual unsafe Android.Graphics.Rect Bounds()
		{
			// InvokeVirtualObjectMethod returns a local reference to the Rect, which may be a zero
			// reference if Java returns null.
			JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("bounds.()Landroid/graphics/Rect;", this, null);
			// TransferLocalRef hands that local reference to the wrapper, which releases it. That
			// is why this method has no DeleteLocalRef, unlike the factories that create their own
			// argument references.
			return Java.Lang.Object.GetObject<Android.Graphics.Rect>(result.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// cancelable

		private static System.Delegate GetCancelable_ZHandler()
		{
			// Lazily built once, the same as every other handler in this class. The delegate type
			// name encodes the shape: two pointers (env and this), then Z for boolean, returning L
			// for an object handle.
			if (cb_cancelable_Z == null)
				cb_cancelable_Z = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPZ_L(n_Cancelable_Z));
			return cb_cancelable_Z;
		}

		/// <summary>
		/// Callback for a managed override of Cancelable. Java's boolean arrives already marshalled
		/// as a bool, so only the receiver needs looking up.
		/// </summary>
		private static IntPtr n_Cancelable_Z(IntPtr jnienv, IntPtr native__this, bool status)
		{
			TapTarget target = Java.Lang.Object.GetObject<TapTarget>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(target.Cancelable(status));
		}

		/// <summary>
		/// "(Z)Lcom/…/TapTarget;" means one boolean parameter and a TapTarget result. This return
		/// type is what lets setter calls be chained, for example ForView(v,
		/// "t").Cancelable(false).DrawShadow(true).
		/// </summary>
		[Register("cancelable", "(Z)Lcom/getrenrevan/taptargetview/TapTarget;", "GetCancelable_ZHandler")]
		public virtual unsafe TapTarget Cancelable(bool status)
		{
			// The argument buffer size must equal the number of parameters in the signature
			// string. It lives on the stack because it is only read while the invoke is running.
			JniArgumentValue* args = stackalloc JniArgumentValue[1];
			args[0] = new JniArgumentValue(status);
			JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("cancelable.(Z)Lcom/getrenrevan/taptargetview/TapTarget;", this, args);
			// GetObject looks for an existing managed peer of the returned Java object before it
			// creates a new wrapper. If the Java method returns the same instance, the chain
			// therefore keeps using one managed object.
			return Java.Lang.Object.GetObject<TapTarget>(result.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// descriptionTextAlpha

		private static System.Delegate GetDescriptionTextAlpha_FHandler()
		{
			// Handler for the float setter. F in the delegate type name matches the (F) in the
			// Java signature.
			if (cb_descriptionTextAlpha_F == null)
				cb_descriptionTextAlpha_F = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPF_L(n_DescriptionTextAlpha_F));
			return cb_descriptionTextAlpha_F;
		}

		/// <summary>
		/// A Java float maps to a C# float one to one, so no conversion happens before the managed
		/// override runs.
		/// </summary>
		private static IntPtr n_DescriptionTextAlpha_F(IntPtr jnienv, IntPtr native__this, float descriptionTextAlpha)
		{
			TapTarget target = Java.Lang.Object.GetObject<TapTarget>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(target.DescriptionTextAlpha(descriptionTextAlpha));
		}

		/// <summary>
		/// "(F)" takes one 32-bit float. Any range the value must stay within is enforced, if at
		/// all, by the Java method, not here.
		/// </summary>
		[Register("descriptionTextAlpha", "(F)Lcom/getrenrevan/taptargetview/TapTarget;", "GetDescriptionTextAlpha_FHandler")]
		public virtual unsafe TapTarget DescriptionTextAlpha(float descriptionTextAlpha)
		{
			JniArgumentValue* args = stackalloc JniArgumentValue[1];
			// JniArgumentValue has a float constructor, so the value is stored as a JNI float and
			// not widened to double.
			args[0] = new JniArgumentValue(descriptionTextAlpha);
			JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("descriptionTextAlpha.(F)Lcom/getrenrevan/taptargetview/TapTarget;", this, args);
			return Java.Lang.Object.GetObject<TapTarget>(result.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// descriptionTextColor

		private static System.Delegate GetDescriptionTextColor_IHandler()
		{
			// Int-parameter handler. Most of the colour, size and dimen setters below share this
			// same _JniMarshal_PPI_L delegate shape.
			if (cb_descriptionTextColor_I == null)
				cb_descriptionTextColor_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_L(n_DescriptionTextColor_I));
			return cb_descriptionTextColor_I;
		}

		/// <summary>
		/// Callback for a managed override of DescriptionTextColor. The int is passed through
		/// unchanged.
		/// </summary>
		private static IntPtr n_DescriptionTextColor_I(IntPtr jnienv, IntPtr native__this, int color)
		{
			TapTarget target = Java.Lang.Object.GetObject<TapTarget>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(target.DescriptionTextColor(color));
		}

		/// <summary>
		/// "(I)" is a signed 32-bit Java int. A packed value with 0xFF in its top byte does not fit
		/// a positive C# int: 0xFF0000FF is 4278190335, so it has to be written as
		/// unchecked((int)0xFF0000FF), which is -16776961.
		/// </summary>
		[Register("descriptionTextColor", "(I)Lcom/getrenrevan/taptargetview/TapTarget;", "GetDescriptionTextColor_IHandler")]
		public virtual unsafe TapTarget DescriptionTextColor(int color)
		{
			JniArgumentValue* args = stackalloc JniArgumentValue[1];
			// The int is stored as a JNI int and reaches Java bit for bit, including negative
			// values.
			args[0] = new JniArgumentValue(color);
			JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("descriptionTextColor.(I)Lcom/getrenrevan/taptargetview/TapTarget;", this, args);
			return Java.Lang.Object.GetObject<TapTarget>(result.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// descriptionTextColorInt

		private static System.Delegate GetDescriptionTextColorInt_IHandler()
		{
			// Separate handler because the Java method name differs, even though the parameter
			// shape matches DescriptionTextColor's.
			if (cb_descriptionTextColorInt_I == null)
				cb_descriptionTextColorInt_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_L(n_DescriptionTextColorInt_I));
			return cb_descriptionTextColorInt_I;
		}

		private static IntPtr n_DescriptionTextColorInt_I(IntPtr jnienv, IntPtr native__this, int color)
		{
			TapTarget target = Java.Lang.Object.GetObject<TapTarget>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(target.DescriptionTextColorInt(color));
		}

		/// <summary>
		/// Same (I) signature and return type as DescriptionTextColor. What separates the two is
		/// decided entirely by the Java methods they call.
		/// </summary>
		[Register("descriptionTextColorInt", "(I)Lcom/getrenrevan/taptargetview/TapTarget;", "GetDescriptionTextColorInt_IHandler")]
		public virtual unsafe TapTarget DescriptionTextColorInt(int color)
		{
			JniArgumentValue* args = stackalloc JniArgumentValue[1];
			args[0] = new JniArgumentValue(color);
			// The key string must match the Java method name exactly. Switching this to the
			// DescriptionTextColor key would compile but call the other Java method.
			JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("descriptionTextColorInt.(I)Lcom/getrenrevan/taptargetview/TapTarget;", this, args);
			return Java.Lang.Object.GetObject<TapTarget>(result.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// descriptionTextDimen

		private static System.Delegate GetDescriptionTextDimen_IHandler()
		{
			// Handler for the dimen overload of description text sizing.
			if (cb_descriptionTextDimen_I == null)
				cb_descriptionTextDimen_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_L(n_DescriptionTextDimen_I));
			return cb_descriptionTextDimen_I;
		}

		private static IntPtr n_DescriptionTextDimen_I(IntPtr jnienv, IntPtr native__this, int dimen)
		{
			TapTarget target = Java.Lang.Object.GetObject<TapTarget>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(target.DescriptionTextDimen(dimen));
		}

		/// <summary>
		/// One int argument, passed through as given. The managed side does no lookup or checking
		/// of it.
		/// </summary>
		[Register("descriptionTextDimen", "(I)Lcom/getrenrevan/taptargetview/TapTarget;", "GetDescriptionTextDimen_IHandler")]
		public virtual unsafe TapTarget DescriptionTextDimen(int dimen)
		{
			JniArgumentValue* args = stackalloc JniArgumentValue[1];
			args[0] = new JniArgumentValue(dimen);
			JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("descriptionTextDimen.(I)Lcom/getrenrevan/taptargetview/TapTarget;", this, args);
			return Java.Lang.Object.GetObject<TapTarget>(result.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// descriptionTextSize

		private static System.Delegate GetDescriptionTextSize_IHandler()
		{
			// Handler for the size overload, which takes its int under the name sp.
			if (cb_descriptionTextSize_I == null)
				cb_descriptionTextSize_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_L(n_DescriptionTextSize_I));
			return cb_descriptionTextSize_I;
		}

		private static IntPtr n_DescriptionTextSize_I(IntPtr jnienv, IntPtr native__this, int sp)
		{
			TapTarget target = Java.Lang.Object.GetObject<TapTarget>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(target.DescriptionTextSize(sp));
		}

		/// <summary>
		/// Same signature shape as DescriptionTextDimen, "(I)…TapTarget;". Only the Java method
		/// name separates them here.
		/// </summary>
		[Register("descriptionTextSize", "(I)Lcom/getrenrevan/taptargetview/TapTarget;", "GetDescriptionTextSize_IHandler")]
		public virtual unsafe TapTarget DescriptionTextSize(int sp)
		{
			JniArgumentValue* args = stackalloc JniArgumentValue[1];
			args[0] = new JniArgumentValue(sp);
			JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("descriptionTextSize.(I)Lcom/getrenrevan/taptargetview/TapTarget;", this, args);
			return Java.Lang.Object.GetObject<TapTarget>(result.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// descriptionTypeface

		private static System.Delegate GetDescriptionTypeface_Landroid_graphics_Typeface_Handler()
		{
			// Handler for an object-typed parameter, so the delegate shape is PPL_L: an object
			// handle in and an object handle out.
			if (cb_descriptionTypeface_Landroid_graphics_Typeface_ == null)
				cb_descriptionTypeface_Landroid_graphics_Typeface_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_L(n_DescriptionTypeface_Landroid_graphics_Typeface_));
			return cb_descriptionTypeface_Landroid_graphics_Typeface_;
		}

		/// <summary>
		/// Besides the receiver, the Typeface argument is also wrapped with DoNotTransfer, because
		/// Java still owns that reference. A zero handle from Java gives a null Typeface to the
		/// override.
		/// </summary>
		private static IntPtr n_DescriptionTypeface_Landroid_graphics_Typeface_(IntPtr jnienv, IntPtr native__this, IntPtr native_descriptionTypeface)
		{
			TapTarget target = Java.Lang.Object.GetObject<TapTarget>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Android.Graphics.Typeface descriptionTypeface = Java.Lang.Object.GetObject<Android.Graphics.Typeface>(native_descriptionTypeface, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(target.DescriptionTypeface(descriptionTypeface));
		}

		/// <summary>
		/// "(Landroid/graphics/Typeface;)" takes one object parameter. L…; marks a reference type
		/// in JNI signatures.
		/// </summary>
		[Register("descriptionTypeface", "(Landroid/graphics/Typeface;)Lcom/getrenrevan/taptargetview/TapTarget;", "GetDescriptionTypeface_Landroid_graphics_Typeface_Handler")]
		public virtual unsafe TapTarget DescriptionTypeface(Android.Graphics.Typeface descriptionTypeface)
		{
			JniArgumentValue* args = stackalloc JniArgumentValue[1];
			// A null managed Typeface is sent as a zero handle, which Java receives as null.
			args[0] = new JniArgumentValue(descriptionTypeface == null ? IntPtr.Zero : descriptionTypeface.Handle);
			JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("descriptionTypeface.(Landroid/graphics/Typeface;)Lcom/getrenrevan/taptargetview/TapTarget;", this, args);
			// The result is held in a local variable so that the KeepAlive below runs after the
			// call but before the return.
			TapTarget target = Java.Lang.Object.GetObject<TapTarget>(result.Handle, JniHandleOwnership.TransferLocalRef);
			// Only the raw handle went into the argument buffer. Without this call the Typeface
			// wrapper could be collected during the invoke and its reference released while Java
			// was still using it.
			GC.KeepAlive(descriptionTypeface);
			return target;
		}

		// dimColor

		private static System.Delegate GetDimColor_IHandler()
		{
			// Handler for the int-taking dim colour setter.
			if (cb_dimColor_I == null)
				cb_dimColor_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_L(n_DimColor_I));
			return cb_dimColor_I;
		}

		private static IntPtr n_DimColor_I(IntPtr jnienv, IntPtr native__this, int color)
		{
			TapTarget target = Java.Lang.Object.GetObject<TapTarget>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(target.DimColor(color));
		}

		/// <summary>
		/// One int argument and a TapTarget result. The same signed-int rule for packed colours
		/// given at DescriptionTextColor applies.
		/// </summary>
		[Register("dimColor", "(I)Lcom/getrenrevan/taptargetview/TapTarget;", "GetDimColor_IHandler")]
		public virtual unsafe TapTarget DimColor(int color)
		{
			JniArgumentValue* args = stackalloc JniArgumentValue[1];
			args[0] = new JniArgumentValue(color);
			JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("dimColor.(I)Lcom/getrenrevan/taptargetview/TapTarget;", this, args);
			return Java.Lang.Object.GetObject<TapTarget>(result.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// dimColorInt

		private static System.Delegate GetDimColorInt_IHandler()
		{
			// Handler for the Int-suffixed variant, which has its own Java method and callback.
			if (cb_dimColorInt_I == null)
				cb_dimColorInt_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_L(n_DimColorInt_I));
			return cb_dimColorInt_I;
		}

		private static IntPtr n_DimColorInt_I(IntPtr jnienv, IntPtr native__this, int color)
		{
			TapTarget target = Java.Lang.Object.GetObject<TapTarget>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(target.DimColorInt(color));
		}

		/// <summary>
		/// Same parameter shape as DimColor; any difference in how the int is read lies on the Java
		/// side.
		/// </summary>
		[Register("dimColorInt", "(I)Lcom/getrenrevan/taptargetview/TapTarget;", "GetDimColorInt_IHandler")]
		public virtual unsafe TapTarget DimColorInt(int color)
		{
			JniArgumentValue* args = stackalloc JniArgumentValue[1];
			args[0] = new JniArgumentValue(color);
			JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("dimColorInt.(I)Lcom/getrenrevan/taptargetview/TapTarget;", this, args);
			return Java.Lang.Object.GetObject<TapTarget>(result.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// drawShadow

		private static System.Delegate GetDrawShadow_ZHandler()
		{
			// Boolean-parameter handler, shaped like the Cancelable handler.
			if (cb_drawShadow_Z == null)
				cb_drawShadow_Z = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPZ_L(n_DrawShadow_Z));
			return cb_drawShadow_Z;
		}

		private static IntPtr n_DrawShadow_Z(IntPtr jnienv, IntPtr native__this, bool draw)
		{
			TapTarget target = Java.Lang.Object.GetObject<TapTarget>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(target.DrawShadow(draw));
		}

		/// <summary>
		/// "(Z)" takes one boolean and returns TapTarget for chaining.
		/// </summary>
		[Register("drawShadow", "(Z)Lcom/getrenrevan/taptargetview/TapTarget;", "GetDrawShadow_ZHandler")]
		public virtual unsafe TapTarget DrawShadow(bool draw)
		{
			JniArgumentValue* args = stackalloc JniArgumentValue[1];
			args[0] = new JniArgumentValue(draw);
			JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("drawShadow.(Z)Lcom/getrenrevan/taptargetview/TapTarget;", this, args);
			return Java.Lang.Object.GetObject<TapTarget>(result.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// forBounds

		[Register("forBounds", "(Landroid/graphics/Rect;Ljava/lang/CharSequence;)Lcom/getrenrevan/taptargetview/TapTarget;", "")]
		public static unsafe TapTarget ForBounds(Android.Graphics.Rect bounds, ICharSequence title)
		{
			// The title is turned into a JNI local reference before the try block, so the finally
			// block below always has a value to delete.
			IntPtr native_title = CharSequence.ToLocalJniHandle(title);
			// The finally block releases references and keeps arguments alive even if the Java
			// call throws, because that exception surfaces here as a managed one.
			try {
				// Two slots, for the two parameters in the signature: a Rect, then a CharSequence.
				JniArgumentValue* args = stackalloc JniArgumentValue[2];
				// A null bounds becomes a zero handle, so Java receives null for the rectangle.
				args[0] = new JniArgumentValue(bounds == null ? IntPtr.Zero : bounds.Handle);
				args[1] = new JniArgumentValue(native_title);
				// Static call with no instance. Its Register attribute gives an empty connector
				// because a static method cannot be overridden and so needs no callback handler.
				JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("forBounds.(Landroid/graphics/Rect;Ljava/lang/CharSequence;)Lcom/getrenrevan/taptargetview/TapTarget;", args);
				return Java.Lang.Object.GetObject<TapTarget>(result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Deletes the local reference made for the title above. JNI local references are a
				// limited per-thread resource, so each one created in this method is released
				// here.
				JNIEnv.DeleteLocalRef(native_title);
				// The bounds and title wrappers must outlive the invoke, since only their handles
				// were placed in the buffer.
				GC.KeepAlive(bounds);
				GC.KeepAlive(title);
			}
		}

		/// <summary>
		/// Convenience overload: a non-null string is wrapped in a Java string, the ICharSequence
		/// overload is called, and the wrapper is disposed. A null title passes through as null.
		/// Calling ForBounds(r, null) does not compile, because null matches both the string and
		/// ICharSequence overloads, so a cast is needed.
		/// </summary>
		public static TapTarget ForBounds(Android.Graphics.Rect bounds, string title)
		{
			Java.Lang.String titleString = title == null ? null : new Java.Lang.String(title);
			TapTarget target = ForBounds(bounds, titleString);
			// Dispose releases only this managed wrapper's handle. Any reference the Java method
			// kept to the string stays valid.
			titleString?.Dispose();
			return target;
		}

		/// <summary>
		/// The three-parameter form adds a description; the order of rectangle, title, description
		/// must match the signature string.
		/// </summary>
		[Register("forBounds", "(Landroid/graphics/Rect;Ljava/lang/CharSequence;Ljava/lang/CharSequence;)Lcom/getrenrevan/taptargetview/TapTarget;", "")]
		public static unsafe TapTarget ForBounds(Android.Graphics.Rect bounds, ICharSequence title, ICharSequence description)
		{
			IntPtr native_title = CharSequence.ToLocalJniHandle(title);
			// Each text argument gets its own local reference, and both are deleted in the finally
			// block.
			IntPtr native_description = CharSequence.ToLocalJniHandle(description);
			try {
				// Three slots, matching the three parameters of the signature.
				JniArgumentValue* args = stackalloc JniArgumentValue[3];
				args[0] = new JniArgumentValue(bounds == null ? IntPtr.Zero : bounds.Handle);
				args[1] = new JniArgumentValue(native_title);
				args[2] = new JniArgumentValue(native_description);
				JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("forBounds.(Landroid/graphics/Rect;Ljava/lang/CharSequence;Ljava/lang/CharSequence;)Lcom/getrenrevan/taptargetview/TapTarget;", args);
				// The local reference to the resulting TapTarget is handed to the wrapper, as in
				// every factory here.
				return Java.Lang.Object.GetObject<TapTarget>(result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef(native_title);
				// Deleted next to the title reference, so a call that throws leaks neither one.
				JNIEnv.DeleteLocalRef(native_description);
				GC.KeepAlive(bounds);
				GC.KeepAlive(title);
				GC.KeepAlive(description);
			}
		}

		/// <summary>
		/// Each string is wrapped separately, so a null description with a non-null title gives a
		/// Java null only for the description.
		/// </summary>
		public static TapTarget ForBounds(Android.Graphics.Rect bounds, string title, string description)
		{
			Java.Lang.String titleString = title == null ? null : new Java.Lang.String(title);
			Java.Lang.String descriptionString = description == null ? null : new Java.Lang.String(description);
			TapTarget target = ForBounds(bounds, titleString, descriptionString);
			titleString?.Dispose();
			// Both wrappers are disposed after the call has returned, so neither is released while
			// Java is reading it.
			descriptionString?.Dispose();
			return target;
		}

		// forToolbarMenuItem (android.widget.Toolbar)

		[Register("forToolbarMenuItem", "(Landroid/widget/Toolbar;ILjava/lang/CharSequence;)Lcom/getrenrevan/taptargetview/TapTarget;", "")]
		public static unsafe TapTarget ForToolbarMenuItem(Android.Widget.Toolbar toolbar, int menuItemId, ICharSequence title)
		{
			// This overload takes the platform Android.Widget.Toolbar. A sibling below takes the
			// AndroidX Toolbar, and the compile-time type of the argument decides which Java
			// overload runs. A bare null toolbar is ambiguous between them.
			IntPtr native_title = CharSequence.ToLocalJniHandle(title);
			try {
				// Three slots: the toolbar handle, the menu item id as a Java int, and the title.
				JniArgumentValue* args = stackalloc JniArgumentValue[3];
				args[0] = new JniArgumentValue(toolbar == null ? IntPtr.Zero : toolbar.Handle);
				// The id is passed through unchanged; finding the item it refers to is left to the
				// Java method.
				args[1] = new JniArgumentValue(menuItemId);
				args[2] = new JniArgumentValue(native_title);
				// The signature's "I" between the two object types must stay in the same place as
				// args[1], or the call would pass values in the wrong slots.
				JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("forToolbarMenuItem.(Landroid/widget/Toolbar;ILjava/lang/CharSequence;)Lcom/getrenrevan/taptargetview/TapTarget;", args);
				return Java.Lang.Object.GetObject<TapTarget>(result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef(native_title);
				// Keeps the toolbar wrapper alive until the invoke has finished, because only its
				// handle was passed.
				GC.KeepAlive(toolbar);
				GC.KeepAlive(title);
			}
		}

		/// <summary>
		/// String form of the three-argument overload: wraps the title, calls the ICharSequence
		/// overload, then disposes the wrapper.
		/// </summary>
		public static TapTarget ForToolbarMenuItem(Android.Widget.Toolbar toolbar, int menuItemId, string title)
		{
			Java.Lang.String titleString = title == null ? null : new Java.Lang.String(title);
			TapTarget target = ForToolbarMenuItem(toolbar, menuItemId, titleString);
			titleString?.Dispose();
			return target;
		}

		/// <summary>
		/// Four parameters in the order toolbar, int id, title, description, matching args[0] to
		/// args[3] below.
		/// </summary>
		[Register("forToolbarMenuItem", "(Landroid/widget/Toolbar;ILjava/lang/CharSequence;Ljava/lang/CharSequence;)Lcom/getrenrevan/taptargetview/TapTarget;", "")]
		public static unsafe TapTarget ForToolbarMenuItem(Android.Widget.Toolbar toolbar, int menuItemId, ICharSequence title, ICharSequence description)
		{
			IntPtr native_title = CharSequence.ToLocalJniHandle(title);
			IntPtr native_description = CharSequence.ToLocalJniHandle(description);
			try {
				// Four slots, one for each parameter of this signature.
				JniArgumentValue* args = stackalloc JniArgumentValue[4];
				args[0] = new JniArgumentValue(toolbar == null ? IntPtr.Zero : toolbar.Handle);
				args[1] = new JniArgumentValue(menuItemId);
				args[2] = new JniArgumentValue(native_title);
				args[3] = new JniArgumentValue(native_description);
				// The platform toolbar class appears in this signature, so this is a different
				// Java method from the AndroidX one even though the managed shape matches.
				JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("forToolbarMenuItem.(Landroid/widget/Toolbar;ILjava/lang/CharSequence;Ljava/lang/CharSequence;)Lcom/getrenrevan/taptargetview/TapTarget;", args);
				return Java.Lang.Object.GetObject<TapTarget>(result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef(native_title);
				JNIEnv.DeleteLocalRef(native_description);
				GC.KeepAlive(toolbar);
				GC.KeepAlive(title);
				GC.KeepAlive(description);
			}
		}

		/// <summary>
		/// Both strings are converted and disposed independently, and the id goes through
		/// unchanged.
		/// </summary>
		public static TapTarget ForToolbarMenuItem(Android.Widget.Toolbar toolbar, int menuItemId, string title, string description)
		{
			Java.Lang.String titleString = title == null ? null : new Java.Lang.String(title);
			Java.Lang.String descriptionString = description == null ? null : new Java.Lang.String(description);
			TapTarget target = ForToolbarMenuItem(toolbar, menuItemId, titleString, descriptionString);
			titleString?.Dispose();
			descriptionString?.Dispose();
			return target;
		}

		// forToolbarMenuItem (androidx.appcompat.widget.Toolbar)

		[Register("forToolbarMenuItem", "(Landroidx/appcompat/widget/Toolbar;ILjava/lang/CharSequence;)Lcom/getrenrevan/taptargetview/TapTarget;", "")]
		public static unsafe TapTarget ForToolbarMenuItem(AndroidX.AppCompat.Widget.Toolbar toolbar, int menuItemId, ICharSequence title)
		{
			// Same steps as the platform-toolbar version, but the key string names
			// androidx/appcompat/widget/Toolbar, so the AndroidX Java overload is the one called.
			IntPtr native_title = CharSequence.ToLocalJniHandle(title);
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue[3];
				args[0] = new JniArgumentValue(toolbar == null ? IntPtr.Zero : toolbar.Handle);
				args[1] = new JniArgumentValue(menuItemId);
				args[2] = new JniArgumentValue(native_title);
				// Only the toolbar type inside the signature string differs from the platform
				// overload. Changing the managed parameter type without changing this string would
				// send a handle of one class to a method expecting the other.
				JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("forToolbarMenuItem.(Landroidx/appcompat/widget/Toolbar;ILjava/lang/CharSequence;)Lcom/getrenrevan/taptargetview/TapTarget;", args);
				return Java.Lang.Object.GetObject<TapTarget>(result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef(native_title);
				GC.KeepAlive(toolbar);
				GC.KeepAlive(title);
			}
		}

		/// <summary>
		/// String form for the AndroidX toolbar with a title only.
		/// </summary>
		public static TapTarget ForToolbarMenuItem(AndroidX.AppCompat.Widget.Toolbar toolbar, int menuItemId, string title)
		{
			Java.Lang.String titleString = title == null ? null : new Java.Lang.String(title);
			TapTarget target = ForToolbarMenuItem(toolbar, menuItemId, titleString);
			titleString?.Dispose();
			return target;
		}

		/// <summary>
		/// AndroidX toolbar with an id, a title and a description. The argument layout is the same
		/// as the platform four-parameter overload.
		/// </summary>
		[Register("forToolbarMenuItem", "(Landroidx/appcompat/widget/Toolbar;ILjava/lang/CharSequence;Ljava/lang/CharSequence;)Lcom/getrenrevan/taptargetview/TapTarget;", "")]
		public static unsafe TapTarget ForToolbarMenuItem(AndroidX.AppCompat.Widget.Toolbar toolbar, int menuItemId, ICharSequence title, ICharSequence description)
		{
			IntPtr native_title = CharSequence.ToLocalJniHandle(title);
			IntPtr native_description = CharSequence.ToLocalJniHandle(description);
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue[4];
				args[0] = new JniArgumentValue(toolbar == null ? IntPtr.Zero : toolbar.Handle);
				args[1] = new JniArgumentValue(menuItemId);
				args[2] = new JniArgumentValue(native_title);
				args[3] = new JniArgumentValue(native_description);
				// Looked up by the AndroidX signature. The result handling is the same as in every
				// other factory.
				JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("forToolbarMenuItem.(Landroidx/appcompat/widget/Toolbar;ILjava/lang/CharSequence;Ljava/lang/CharSequence;)Lcom/getrenrevan/taptargetview/TapTarget;", args);
				return Java.Lang.Object.GetObject<TapTarget>(result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef(native_title);
				JNIEnv.DeleteLocalRef(native_description);
				GC.KeepAlive(toolbar);
				GC.KeepAlive(title);
				GC.KeepAlive(description);
			}
		}

		/// <summary>
		/// Converts both strings, calls the ICharSequence overload, and disposes both wrappers.
		/// </summary>
		public static TapTarget ForToolbarMenuItem(AndroidX.AppCompat.Widget.Toolbar toolbar, int menuItemId, string title, string description)
		{
			Java.Lang.String titleString = title == null ? null : new Java.Lang.String(title);
			Java.Lang.String descriptionString = description == null ? null : new Java.Lang.String(description);
			TapTarget target = ForToolbarMenuItem(toolbar, menuItemId, titleString, descriptionString);
			titleString?.Dispose();
			descriptionString?.Dispose();
			return target;
		}

		// forToolbarNavigationIcon (android.widget.Toolbar)

		[Register("forToolbarNavigationIcon", "(Landroid/widget/Toolbar;Ljava/lang/CharSequence;)Lcom/getrenrevan/taptargetview/TapTarget;", "")]
		public static unsafe TapTarget ForToolbarNavigationIcon(Android.Widget.Toolbar toolbar, ICharSequence title)
		{
			// Targets the navigation icon of a platform toolbar. There is no id argument, so there
			// are only two slots, toolbar and title.
			IntPtr native_title = CharSequence.ToLocalJniHandle(title);
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue[2];
				args[0] = new JniArgumentValue(toolbar == null ? IntPtr.Zero : toolbar.Handle);
				args[1] = new JniArgumentValue(native_title);
				// "(Landroid/widget/Toolbar;Ljava/lang/CharSequence;)" takes two objects, which
				// match args[0] and args[1].
				JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("forToolbarNavigationIcon.(Landroid/widget/Toolbar;Ljava/lang/CharSequence;)Lcom/getrenrevan/taptargetview/TapTarget;", args);
				return Java.Lang.Object.GetObject<TapTarget>(result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef(native_title);
				GC.KeepAlive(toolbar);
				GC.KeepAlive(title);
			}
		}

		/// <summary>
		/// String form of the platform navigation-icon factory.
		/// </summary>
		public static TapTarget ForToolbarNavigationIcon(Android.Widget.Toolbar toolbar, string title)
		{
			Java.Lang.String titleString = title == null ? null : new Java.Lang.String(title);
			TapTarget target = ForToolbarNavigationIcon(toolbar, titleString);
			titleString?.Dispose();
			return target;
		}

		/// <summary>
		/// Adds a description to the platform navigation-icon factory: three object parameters in
		/// the order toolbar, title, description.
		/// </summary>
		[Register("forToolbarNavigationIcon", "(Landroid/widget/Toolbar;Ljava/lang/CharSequence;Ljava/lang/CharSequence;)Lcom/getrenrevan/taptargetview/TapTarget;", "")]
		public static unsafe TapTarget ForToolbarNavigationIcon(Android.Widget.Toolbar toolbar, ICharSequence title, ICharSequence description)
		{
			IntPtr native_title = CharSequence.ToLocalJniHandle(title);
			IntPtr native_description = CharSequence.ToLocalJniHandle(description);
			try {
				// Three slots, one for each parameter of this signature.
				JniArgumentValue* args = stackalloc JniArgumentValue[3];
				args[0] = new JniArgumentValue(toolbar == null ? IntPtr.Zero : toolbar.Handle);
				args[1] = new JniArgumentValue(native_title);
				args[2] = new JniArgumentValue(native_description);
				JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("forToolbarNavigationIcon.(Landroid/widget/Toolbar;Ljava/lang/CharSequence;Ljava/lang/CharSequence;)Lcom/getrenrevan/taptargetview/TapTarget;", args);
				return Java.Lang.Object.GetObject<TapTarget>(result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef(native_title);
				JNIEnv.DeleteLocalRef(native_description);
				GC.KeepAlive(toolbar);
				GC.KeepAlive(title);
				GC.KeepAlive(description);
			}
		}

		/// <summary>
		/// The two strings become separate Java string wrappers and are disposed after the call.
		/// </summary>
		public static TapTarget ForToolbarNavigationIcon(Android.Widget.Toolbar toolbar, string title, string description)
		{
			Java.Lang.String titleString = title == null ? null : new Java.Lang.String(title);
			Java.Lang.String descriptionString = description == null ? null : new Java.Lang.String(description);
			TapTarget target = ForToolbarNavigationIcon(toolbar, titleString, descriptionString);
			titleString?.Dispose();
			descriptionString?.Dispose();
			return target;
		}

		// forToolbarNavigationIcon (androidx.appcompat.widget.Toolbar)

		[Register("forToolbarNavigationIcon", "(Landroidx/appcompat/widget/Toolbar;Ljava/lang/CharSequence;)Lcom/getrenrevan/taptargetview/TapTarget;", "")]
		public static unsafe TapTarget ForToolbarNavigationIcon(AndroidX.AppCompat.Widget.Toolbar toolbar, ICharSequence title)
		{
			// Navigation icon for an AndroidX toolbar. It is chosen over the platform overload by
			// the argument's compile-time type.
			IntPtr native_title = CharSequence.ToLocalJniHandle(title);
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue[2];
				args[0] = new JniArgumentValue(toolbar == null ? IntPtr.Zero : toolbar.Handle);
				args[1] = new JniArgumentValue(native_title);
				// The AndroidX class name in the key selects the matching Java overload.
				JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("forToolbarNavigationIcon.(Landroidx/appcompat/widget/Toolbar;Ljava/lang/CharSequence;)Lcom/getrenrevan/taptargetview/TapTarget;", args);
				return Java.Lang.Object.GetObject<TapTarget>(result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef(native_title);
				GC.KeepAlive(toolbar);
				GC.KeepAlive(title);
			}
		}

		/// <summary>
		/// String form of the AndroidX navigation-icon factory.
		/// </summary>
		public static TapTarget ForToolbarNavigationIcon(AndroidX.AppCompat.Widget.Toolbar toolbar, string title)
		{
			Java.Lang.String titleString = title == null ? null : new Java.Lang.String(title);
			TapTarget target = ForToolbarNavigationIcon(toolbar, titleString);
			titleString?.Dispose();
			return target;
		}

		/// <summary>
		/// AndroidX navigation icon with a title and a description.
		/// </summary>
		[Register("forToolbarNavigationIcon", "(Landroidx/appcompat/widget/Toolbar;Ljava/lang/CharSequence;Ljava/lang/CharSequence;)Lcom/getrenrevan/taptargetview/TapTarget;", "")]
		public static unsafe TapTarget ForToolbarNavigationIcon(AndroidX.AppCompat.Widget.Toolbar toolbar, ICharSequence title, ICharSequence description)
		{
			IntPtr native_title = CharSequence.ToLocalJniHandle(title);
			IntPtr native_description = CharSequence.ToLocalJniHandle(description);
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue[3];
				args[0] = new JniArgumentValue(toolbar == null ? IntPtr.Zero : toolbar.Handle);
				args[1] = new JniArgumentValue(native_title);
				args[2] = new JniArgumentValue(native_description);
				JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("forToolbarNavigationIcon.(Landroidx/appcompat/widget/Toolbar;Ljava/lang/CharSequence;Ljava/lang/CharSequence;)Lcom/getrenrevan/taptargetview/TapTarget;", args);
				return Java.Lang.Object.GetObject<TapTarget>(result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef(native_title);
				JNIEnv.DeleteLocalRef(native_description);
				GC.KeepAlive(toolbar);
				GC.KeepAlive(title);
				GC.KeepAlive(description);
			}
		}

		/// <summary>
		/// Converts both strings, delegates, then disposes the wrappers.
		/// </summary>
		public static TapTarget ForToolbarNavigationIcon(AndroidX.AppCompat.Widget.Toolbar toolbar, string title, string description)
		{
			Java.Lang.String titleString = title == null ? null : new Java.Lang.String(title);
			Java.Lang.String descriptionString = description == null ? null : new Java.Lang.String(description);
			TapTarget target = ForToolbarNavigationIcon(toolbar, titleString, descriptionString);
			titleString?.Dispose();
			descriptionString?.Dispose();
			return target;
		}

		// forToolbarOverflow (android.widget.Toolbar)

		[Register("forToolbarOverflow", "(Landroid/widget/Toolbar;Ljava/lang/CharSequence;)Lcom/getrenrevan/taptargetview/TapTarget;", "")]
		public static unsafe TapTarget ForToolbarOverflow(Android.Widget.Toolbar toolbar, ICharSequence title)
		{
			// Targets the overflow of a platform toolbar. Like the navigation-icon factory it
			// takes no id, so the buffer has two slots.
			IntPtr native_title = CharSequence.ToLocalJniHandle(title);
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue[2];
				args[0] = new JniArgumentValue(toolbar == null ? IntPtr.Zero : toolbar.Handle);
				args[1] = new JniArgumentValue(native_title);
				// The key must match the Java overload that takes the platform toolbar.
				JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("forToolbarOverflow.(Landroid/widget/Toolbar;Ljava/lang/CharSequence;)Lcom/getrenrevan/taptargetview/TapTarget;", args);
				return Java.Lang.Object.GetObject<TapTarget>(result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef(native_title);
				GC.KeepAlive(toolbar);
				GC.KeepAlive(title);
			}
		}

		/// <summary>
		/// String form of the platform overflow factory.
		/// </summary>
		public static TapTarget ForToolbarOverflow(Android.Widget.Toolbar toolbar, string title)
		{
			Java.Lang.String titleString = title == null ? null : new Java.Lang.String(title);
			TapTarget target = ForToolbarOverflow(toolbar, titleString);
			titleString?.Dispose();
			return target;
		}

		/// <summary>
		/// Platform overflow with a description: three object parameters.
		/// </summary>
		[Register("forToolbarOverflow", "(Landroid/widget/Toolbar;Ljava/lang/CharSequence;Ljava/lang/CharSequence;)Lcom/getrenrevan/taptargetview/TapTarget;", "")]
		public static unsafe TapTarget ForToolbarOverflow(Android.Widget.Toolbar toolbar, ICharSequence title, ICharSequence description)
		{
			IntPtr native_title = CharSequence.ToLocalJniHandle(title);
			IntPtr native_description = CharSequence.ToLocalJniHandle(description);
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue[3];
				args[0] = new JniArgumentValue(toolbar == null ? IntPtr.Zero : toolbar.Handle);
				args[1] = new JniArgumentValue(native_title);
				args[2] = new JniArgumentValue(native_description);
				JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("forToolbarOverflow.(Landroid/widget/Toolbar;Ljava/lang/CharSequence;Ljava/lang/CharSequence;)Lcom/getrenrevan/taptargetview/TapTarget;", args);
				return Java.Lang.Object.GetObject<TapTarget>(result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef(native_title);
				JNIEnv.DeleteLocalRef(native_description);
				GC.KeepAlive(toolbar);
				GC.KeepAlive(title);
				GC.KeepAlive(description);
			}
		}

		/// <summary>
		/// Wraps title and description separately, so either may be null.
		/// </summary>
		public static TapTarget ForToolbarOverflow(Android.Widget.Toolbar toolbar, string title, string description)
		{
			Java.Lang.String titleString = title == null ? null : new Java.Lang.String(title);
			Java.Lang.String descriptionString = description == null ? null : new Java.Lang.String(description);
			TapTarget target = ForToolbarOverflow(toolbar, titleString, descriptionString);
			titleString?.Dispose();
			descriptionString?.Dispose();
			return target;
		}

		// forToolbarOverflow (androidx.appcompat.widget.Toolbar)

		[Register("forToolbarOverflow", "(Landroidx/appcompat/widget/Toolbar;Ljava/lang/CharSequence;)Lcom/getrenrevan/taptargetview/TapTarget;", "")]
		public static unsafe TapTarget ForToolbarOverflow(AndroidX.AppCompat.Widget.Toolbar toolbar, ICharSequence title)
		{
			// AndroidX overflow variant. Its two-slot layout is the same as the platform one.
			IntPtr native_title = CharSequence.ToLocalJniHandle(title);
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue[2];
				args[0] = new JniArgumentValue(toolbar == null ? IntPtr.Zero : toolbar.Handle);
				args[1] = new JniArgumentValue(native_title);
				// This key string is the only difference from the platform overflow call.
				JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("forToolbarOverflow.(Landroidx/appcompat/widget/Toolbar;Ljava/lang/CharSequence;)Lcom/getrenrevan/taptargetview/TapTarget;", args);
				return Java.Lang.Object.GetObject<TapTarget>(result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef(native_title);
				GC.KeepAlive(toolbar);
				GC.KeepAlive(title);
			}
		}

		/// <summary>
		/// String form of the AndroidX overflow factory.
		/// </summary>
		public static TapTarget ForToolbarOverflow(AndroidX.AppCompat.Widget.Toolbar toolbar, string title)
		{
			Java.Lang.String titleString = title == null ? null : new Java.Lang.String(title);
			TapTarget target = ForToolbarOverflow(toolbar, titleString);
			titleString?.Dispose();
			return target;
		}

		/// <summary>
		/// AndroidX overflow with a title and a description.
		/// </summary>
		[Register("forToolbarOverflow", "(Landroidx/appcompat/widget/Toolbar;Ljava/lang/CharSequence;Ljava/lang/CharSequence;)Lcom/getrenrevan/taptargetview/TapTarget;", "")]
		public static unsafe TapTarget ForToolbarOverflow(AndroidX.AppCompat.Widget.Toolbar toolbar, ICharSequence title, ICharSequence description)
		{
			IntPtr native_title = CharSequence.ToLocalJniHandle(title);
			IntPtr native_description = CharSequence.ToLocalJniHandle(description);
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue[3];
				args[0] = new JniArgumentValue(toolbar == null ? IntPtr.Zero : toolbar.Handle);
				args[1] = new JniArgumentValue(native_title);
				args[2] = new JniArgumentValue(native_description);
				JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("forToolbarOverflow.(Landroidx/appcompat/widget/Toolbar;Ljava/lang/CharSequence;Ljava/lang/CharSequence;)Lcom/getrenrevan/taptargetview/TapTarget;", args);
				return Java.Lang.Object.GetObject<TapTarget>(result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef(native_title);
				JNIEnv.DeleteLocalRef(native_description);
				GC.KeepAlive(toolbar);
				GC.KeepAlive(title);
				GC.KeepAlive(description);
			}
		}

		/// <summary>
		/// Converts, delegates, and disposes both strings.
		/// </summary>
		public static TapTarget ForToolbarOverflow(AndroidX.AppCompat.Widget.Toolbar toolbar, string title, string description)
		{
			Java.Lang.String titleString = title == null ? null : new Java.Lang.String(title);
			Java.Lang.String descriptionString = description == null ? null : new Java.Lang.String(description);
			TapTarget target = ForToolbarOverflow(toolbar, titleString, descriptionString);
			titleString?.Dispose();
			descriptionString?.Dispose();
			return target;
		}

		// forView

		[Register("forView", "(Landroid/view/View;Ljava/lang/CharSequence;)Lcom/getrenrevan/taptargetview/TapTarget;", "")]
		public static unsafe TapTarget ForView(Android.Views.View view, ICharSequence title)
		{
			// Builds a target for any View. The view handle goes in first and the title second,
			// matching the signature.
			IntPtr native_title = CharSequence.ToLocalJniHandle(title);
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue[2];
				// A null view becomes a zero handle, so Java receives null for the view.
				args[0] = new JniArgumentValue(view == null ? IntPtr.Zero : view.Handle);
				args[1] = new JniArgumentValue(native_title);
				// "(Landroid/view/View;Ljava/lang/CharSequence;)" has two object parameters. Any
				// subclass of View can be passed because the JNI type is View.
				JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("forView.(Landroid/view/View;Ljava/lang/CharSequence;)Lcom/getrenrevan/taptargetview/TapTarget;", args);
				return Java.Lang.Object.GetObject<TapTarget>(result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef(native_title);
				GC.KeepAlive(view);
				GC.KeepAlive(title);
			}
		}

		/// <summary>
		/// String form of ForView with a title only; ForView(view, null) needs a cast to resolve
		/// the overload.
		/// </summary>
		public static TapTarget ForView(Android.Views.View view, string title)
		{
			Java.Lang.String titleString = title == null ? null : new Java.Lang.String(title);
			TapTarget target = ForView(view, titleString);
			titleString?.Dispose();
			return target;
		}

		/// <summary>
		/// ForView with a description: three object parameters, in the order view, title,
		/// description.
		/// </summary>
		[Register("forView", "(Landroid/view/View;Ljava/lang/CharSequence;Ljava/lang/CharSequence;)Lcom/getrenrevan/taptargetview/TapTarget;", "")]
		public static unsafe TapTarget ForView(Android.Views.View view, ICharSequence title, ICharSequence description)
		{
			IntPtr native_title = CharSequence.ToLocalJniHandle(title);
			IntPtr native_description = CharSequence.ToLocalJniHandle(description);
			try {
				// Three slots, one for each parameter.
				JniArgumentValue* args = stackalloc JniArgumentValue[3];
				args[0] = new JniArgumentValue(view == null ? IntPtr.Zero : view.Handle);
				args[1] = new JniArgumentValue(native_title);
				args[2] = new JniArgumentValue(native_description);
				JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("forView.(Landroid/view/View;Ljava/lang/CharSequence;Ljava/lang/CharSequence;)Lcom/getrenrevan/taptargetview/TapTarget;", args);
				return Java.Lang.Object.GetObject<TapTarget>(result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef(native_title);
				JNIEnv.DeleteLocalRef(native_description);
				GC.KeepAlive(view);
				GC.KeepAlive(title);
				GC.KeepAlive(description);
			}
		}

		/// <summary>
		/// Converts both strings, calls the ICharSequence overload, and disposes the wrappers.
		/// </summary>
		public static TapTarget ForView(Android.Views.View view, string title, string description)
		{
			Java.Lang.String titleString = title == null ? null : new Java.Lang.String(title);
			Java.Lang.String descriptionString = description == null ? null : new Java.Lang.String(description);
			TapTarget target = ForView(view, titleString, descriptionString);
			titleString?.Dispose();
			descriptionString?.Dispose();
			return target;
		}

		// icon

		private static System.Delegate GetIcon_Landroid_graphics_drawable_Drawable_Handler()
		{
			// Handler for the one-argument icon overload. Its delegate shape is PPL_L.
			if (cb_icon_Landroid_graphics_drawable_Drawable_ == null)
				cb_icon_Landroid_graphics_drawable_Drawable_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_L(n_Icon_Landroid_graphics_drawable_Drawable_));
			return cb_icon_Landroid_graphics_drawable_Drawable_;
		}

		/// <summary>
		/// Callback for a managed override of Icon(Drawable). The Drawable is wrapped with
		/// DoNotTransfer because Java still owns the reference.
		/// </summary>
		private static IntPtr n_Icon_Landroid_graphics_drawable_Drawable_(IntPtr jnienv, IntPtr native__this, IntPtr native_icon)
		{
			TapTarget target = Java.Lang.Object.GetObject<TapTarget>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Android.Graphics.Drawables.Drawable icon = Java.Lang.Object.GetObject<Android.Graphics.Drawables.Drawable>(native_icon, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(target.Icon(icon));
		}

		/// <summary>
		/// "(Landroid/graphics/drawable/Drawable;)" takes one Drawable and returns TapTarget for
		/// chaining.
		/// </summary>
		[Register("icon", "(Landroid/graphics/drawable/Drawable;)Lcom/getrenrevan/taptargetview/TapTarget;", "GetIcon_Landroid_graphics_drawable_Drawable_Handler")]
		public virtual unsafe TapTarget Icon(Android.Graphics.Drawables.Drawable icon)
		{
			JniArgumentValue* args = stackalloc JniArgumentValue[1];
			args[0] = new JniArgumentValue(icon == null ? IntPtr.Zero : icon.Handle);
			JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("icon.(Landroid/graphics/drawable/Drawable;)Lcom/getrenrevan/taptargetview/TapTarget;", this, args);
			TapTarget target = Java.Lang.Object.GetObject<TapTarget>(result.Handle, JniHandleOwnership.TransferLocalRef);
			// Keeps the Drawable wrapper alive through the invoke, since only its handle was
			// passed.
			GC.KeepAlive(icon);
			return target;
		}

		/// <summary>
		/// The two-argument icon overload needs its own handler because its signature adds a
		/// boolean.
		/// </summary>
		private static System.Delegate GetIcon_Landroid_graphics_drawable_Drawable_ZHandler()
		{
			if (cb_icon_Landroid_graphics_drawable_Drawable_Z == null)
				cb_icon_Landroid_graphics_drawable_Drawable_Z = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPLZ_L(n_Icon_Landroid_graphics_drawable_Drawable_Z));
			return cb_icon_Landroid_graphics_drawable_Drawable_Z;
		}

		/// <summary>
		/// The bool and the Drawable are forwarded together to the managed two-argument override.
		/// </summary>
		private static IntPtr n_Icon_Landroid_graphics_drawable_Drawable_Z(IntPtr jnienv, IntPtr native__this, IntPtr native_icon, bool hasSetBounds)
		{
			TapTarget target = Java.Lang.Object.GetObject<TapTarget>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Android.Graphics.Drawables.Drawable icon = Java.Lang.Object.GetObject<Android.Graphics.Drawables.Drawable>(native_icon, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(target.Icon(icon, hasSetBounds));
		}

		/// <summary>
		/// "(Landroid/graphics/drawable/Drawable;Z)" takes a Drawable and then a boolean, the same
		/// order as args[0] and args[1].
		/// </summary>
		[Register("icon", "(Landroid/graphics/drawable/Drawable;Z)Lcom/getrenrevan/taptargetview/TapTarget;", "GetIcon_Landroid_graphics_drawable_Drawable_ZHandler")]
		public virtual unsafe TapTarget Icon(Android.Graphics.Drawables.Drawable icon, bool hasSetBounds)
		{
			JniArgumentValue* args = stackalloc JniArgumentValue[2];
			args[0] = new JniArgumentValue(icon == null ? IntPtr.Zero : icon.Handle);
			// The boolean is passed through as given; what Java does with it is not visible from
			// here.
			args[1] = new JniArgumentValue(hasSetBounds);
			JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("icon.(Landroid/graphics/drawable/Drawable;Z)Lcom/getrenrevan/taptargetview/TapTarget;", this, args);
			TapTarget target = Java.Lang.Object.GetObject<TapTarget>(result.Handle, JniHandleOwnership.TransferLocalRef);
			GC.KeepAlive(icon);
			return target;
		}

		// id

		private static System.Delegate GetIdHandler()
		{
			// Getter handler. _JniMarshal_PP_I returns a plain int, not an object handle.
			if (cb_id == null)
				cb_id = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_I(n_Id));
			return cb_id;
		}

		/// <summary>
		/// A primitive result goes straight back to Java, with no ToLocalJniHandle step.
		/// </summary>
		private static int n_Id(IntPtr jnienv, IntPtr native__this)
		{
			TapTarget target = Java.Lang.Object.GetObject<TapTarget>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return target.Id();
		}

		/// <summary>
		/// "()I" takes no parameters and returns a Java int. It shares the Java name id with the
		/// setter below but has a different signature.
		/// </summary>
		[Register("id", "()I", "GetIdHandler")]
		public virtual unsafe int Id()
		{
			// InvokeVirtualInt32Method returns the int value directly, so no reference has to be
			// released.
			return _members.InstanceMethods.InvokeVirtualInt32Method("id.()I", this, null);
		}

		/// <summary>
		/// The setter id overload has its own handler because "(I)…TapTarget;" is a different JNI
		/// method from the getter.
		/// </summary>
		private static System.Delegate GetId_IHandler()
		{
			if (cb_id_I == null)
				cb_id_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_L(n_Id_I));
			return cb_id_I;
		}

		/// <summary>
		/// Callback for a managed override of Id(int). The returned TapTarget is converted to a new
		/// local reference for Java.
		/// </summary>
		private static IntPtr n_Id_I(IntPtr jnienv, IntPtr native__this, int id)
		{
			TapTarget target = Java.Lang.Object.GetObject<TapTarget>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(target.Id(id));
		}

		/// <summary>
		/// The setter form returns TapTarget, so it can be chained. The getter Id() cannot be
		/// chained.
		/// </summary>
		[Register("id", "(I)Lcom/getrenrevan/taptargetview/TapTarget;", "GetId_IHandler")]
		public virtual unsafe TapTarget Id(int id)
		{
			JniArgumentValue* args = stackalloc JniArgumentValue[1];
			args[0] = new JniArgumentValue(id);
			JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("id.(I)Lcom/getrenrevan/taptargetview/TapTarget;", this, args);
			return Java.Lang.Object.GetObject<TapTarget>(result.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// onReady

		private static System.Delegate GetOnReady_Ljava_lang_Runnable_Handler()
		{
			// _JniMarshal_PPL_V takes an object and returns void, matching the "V" at the end of
			// the onReady signature.
			if (cb_onReady_Ljava_lang_Runnable_ == null)
				cb_onReady_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_OnReady_Ljava_lang_Runnable_));
			return cb_onReady_Ljava_lang_Runnable_;
		}

		/// <summary>
		/// Nothing is returned to Java, so the receiver lookup and the forwarding call are the only
		/// steps.
		/// </summary>
		private static void n_OnReady_Ljava_lang_Runnable_(IntPtr jnienv, IntPtr native__this, IntPtr native_runnable)
		{
			TapTarget target = Java.Lang.Object.GetObject<TapTarget>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The incoming Runnable is wrapped as the managed IRunnable interface, using
			// DoNotTransfer because Java still owns that reference.
			IRunnable runnable = Java.Lang.Object.GetObject<IRunnable>(native_runnable, JniHandleOwnership.DoNotTransfer);
			target.OnReady(runnable);
		}

		/// <summary>
		/// "(Ljava/lang/Runnable;)V" means one Runnable and a void result. OnReady therefore ends a
		/// chain rather than returning TapTarget.
		/// </summary>
		[Register("onReady", "(Ljava/lang/Runnable;)V", "GetOnReady_Ljava_lang_Runnable_Handler")]
		public virtual unsafe void OnReady(IRunnable runnable)
		{
			JniArgumentValue* args = stackalloc JniArgumentValue[1];
			// IRunnable is a Java interface binding, so the implementing object already has a Java
			// handle to pass; null is sent as a zero handle.
			args[0] = new JniArgumentValue(runnable == null ? IntPtr.Zero : runnable.Handle);
			// Void invoke: there is no result reference to wrap or release.
			_members.InstanceMethods.InvokeVirtualVoidMethod("onReady.(Ljava/lang/Runnable;)V", this, args);
			// Keeps the managed Runnable reachable until the Java call has returned.
			GC.KeepAlive(runnable);
		}

		// outerCircleAlpha

		private static System.Delegate GetOuterCircleAlpha_FHandler()
		{
			// Float handler for the outer circle alpha setter.
			if (cb_outerCircleAlpha_F == null)
				cb_outerCircleAlpha_F = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPF_L(n_OuterCircleAlpha_F));
			return cb_outerCircleAlpha_F;
		}

		private static IntPtr n_OuterCircleAlpha_F(IntPtr jnienv, IntPtr native__this, float alpha)
		{
			TapTarget target = Java.Lang.Object.GetObject<TapTarget>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(target.OuterCircleAlpha(alpha));
		}

		/// <summary>
		/// "(F)" takes one float. Range rules, if any, belong to the Java method.
		/// </summary>
		[Register("outerCircleAlpha", "(F)Lcom/getrenrevan/taptargetview/TapTarget;", "GetOuterCircleAlpha_FHandler")]
		public virtual unsafe TapTarget OuterCircleAlpha(float alpha)
		{
			JniArgumentValue* args = stackalloc JniArgumentValue[1];
			args[0] = new JniArgumentValue(alpha);
			JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("outerCircleAlpha.(F)Lcom/getrenrevan/taptargetview/TapTarget;", this, args);
			return Java.Lang.Object.GetObject<TapTarget>(result.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// outerCircleColor

		private static System.Delegate GetOuterCircleColor_IHandler()
		{
			// Int handler for the outer circle colour setter.
			if (cb_outerCircleColor_I == null)
				cb_outerCircleColor_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_L(n_OuterCircleColor_I));
			return cb_outerCircleColor_I;
		}

		private static IntPtr n_OuterCircleColor_I(IntPtr jnienv, IntPtr native__this, int color)
		{
			TapTarget target = Java.Lang.Object.GetObject<TapTarget>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(target.OuterCircleColor(color));
		}

		/// <summary>
		/// One signed int. Packed colours with a high top byte must be given as negative ints, as
		/// worked out at DescriptionTextColor.
		/// </summary>
		[Register("outerCircleColor", "(I)Lcom/getrenrevan/taptargetview/TapTarget;", "GetOuterCircleColor_IHandler")]
		public virtual unsafe TapTarget OuterCircleColor(int color)
		{
			JniArgumentValue* args = stackalloc JniArgumentValue[1];
			args[0] = new JniArgumentValue(color);
			JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("outerCircleColor.(I)Lcom/getrenrevan/taptargetview/TapTarget;", this, args);
			return Java.Lang.Object.GetObject<TapTarget>(result.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// outerCircleColorInt

		private static System.Delegate GetOuterCircleColorInt_IHandler()
		{
			// Handler for the Int-suffixed outer circle colour method.
			if (cb_outerCircleColorInt_I == null)
				cb_outerCircleColorInt_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_L(n_OuterCircleColorInt_I));
			return cb_outerCircleColorInt_I;
		}

		private static IntPtr n_OuterCircleColorInt_I(IntPtr jnienv, IntPtr native__this, int color)
		{
			TapTarget target = Java.Lang.Object.GetObject<TapTarget>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(target.OuterCircleColorInt(color));
		}

		/// <summary>
		/// Same int shape as OuterCircleColor; only the Java method name separates the two.
		/// </summary>
		[Register("outerCircleColorInt", "(I)Lcom/getrenrevan/taptargetview/TapTarget;", "GetOuterCircleColorInt_IHandler")]
		public virtual unsafe TapTarget OuterCircleColorInt(int color)
		{
			JniArgumentValue* args = stackalloc JniArgumentValue[1];
			args[0] = new JniArgumentValue(color);
			JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("outerCircleColorInt.(I)Lcom/getrenrevan/taptargetview/TapTarget;", this, args);
			return Java.Lang.Object.GetObject<TapTarget>(result.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// targetCircleColor

		private static System.Delegate GetTargetCircleColor_IHandler()
		{
			// Int handler for the target circle colour setter.
			if (cb_targetCircleColor_I == null)
				cb_targetCircleColor_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_L(n_TargetCircleColor_I));
			return cb_targetCircleColor_I;
		}

		private static IntPtr n_TargetCircleColor_I(IntPtr jnienv, IntPtr native__this, int color)
		{
			TapTarget target = Java.Lang.Object.GetObject<TapTarget>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(target.TargetCircleColor(color));
		}

		/// <summary>
		/// One int argument, passed through unchanged, with a chainable result.
		/// </summary>
		[Register("targetCircleColor", "(I)Lcom/getrenrevan/taptargetview/TapTarget;", "GetTargetCircleColor_IHandler")]
		public virtual unsafe TapTarget TargetCircleColor(int color)
		{
			JniArgumentValue* args = stackalloc JniArgumentValue[1];
			args[0] = new JniArgumentValue(color);
			JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("targetCircleColor.(I)Lcom/getrenrevan/taptargetview/TapTarget;", this, args);
			return Java.Lang.Object.GetObject<TapTarget>(result.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// targetCircleColorInt

		private static System.Delegate GetTargetCircleColorInt_IHandler()
		{
			// Handler for the Int-suffixed target circle variant.
			if (cb_targetCircleColorInt_I == null)
				cb_targetCircleColorInt_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_L(n_TargetCircleColorInt_I));
			return cb_targetCircleColorInt_I;
		}

		private static IntPtr n_TargetCircleColorInt_I(IntPtr jnienv, IntPtr native__this, int color)
		{
			TapTarget target = Java.Lang.Object.GetObject<TapTarget>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(target.TargetCircleColorInt(color));
		}

		/// <summary>
		/// Same parameter shape as TargetCircleColor but a different Java method.
		/// </summary>
		[Register("targetCircleColorInt", "(I)Lcom/getrenrevan/taptargetview/TapTarget;", "GetTargetCircleColorInt_IHandler")]
		public virtual unsafe TapTarget TargetCircleColorInt(int color)
		{
			JniArgumentValue* args = stackalloc JniArgumentValue[1];
			args[0] = new JniArgumentValue(color);
			JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("targetCircleColorInt.(I)Lcom/getrenrevan/taptargetview/TapTarget;", this, args);
			return Java.Lang.Object.GetObject<TapTarget>(result.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// targetRadius

		private static System.Delegate GetTargetRadius_IHandler()
		{
			// Int handler for the target radius setter.
			if (cb_targetRadius_I == null)
				cb_targetRadius_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_L(n_TargetRadius_I));
			return cb_targetRadius_I;
		}

		private static IntPtr n_TargetRadius_I(IntPtr jnienv, IntPtr native__this, int targetRadius)
		{
			TapTarget target = Java.Lang.Object.GetObject<TapTarget>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(target.TargetRadius(targetRadius));
		}

		/// <summary>
		/// The radius goes to Java as a raw int. No unit conversion or bounds check happens on the
		/// managed side.
		/// </summary>
		[Register("targetRadius", "(I)Lcom/getrenrevan/taptargetview/TapTarget;", "GetTargetRadius_IHandler")]
		public virtual unsafe TapTarget TargetRadius(int targetRadius)
		{
			JniArgumentValue* args = stackalloc JniArgumentValue[1];
			args[0] = new JniArgumentValue(targetRadius);
			JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("targetRadius.(I)Lcom/getrenrevan/taptargetview/TapTarget;", this, args);
			return Java.Lang.Object.GetObject<TapTarget>(result.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// textColor

		private static System.Delegate GetTextColor_IHandler()
		{
			// Int handler for the general text colour setter.
			if (cb_textColor_I == null)
				cb_textColor_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_L(n_TextColor_I));
			return cb_textColor_I;
		}

		private static IntPtr n_TextColor_I(IntPtr jnienv, IntPtr native__this, int color)
		{
			TapTarget target = Java.Lang.Object.GetObject<TapTarget>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(target.TextColor(color));
		}

		/// <summary>
		/// One int argument. How it relates to the separate title and description colour setters is
		/// decided in Java.
		/// </summary>
		[Register("textColor", "(I)Lcom/getrenrevan/taptargetview/TapTarget;", "GetTextColor_IHandler")]
		public virtual unsafe TapTarget TextColor(int color)
		{
			JniArgumentValue* args = stackalloc JniArgumentValue[1];
			args[0] = new JniArgumentValue(color);
			JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("textColor.(I)Lcom/getrenrevan/taptargetview/TapTarget;", this, args);
			return Java.Lang.Object.GetObject<TapTarget>(result.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// textColorInt

		private static System.Delegate GetTextColorInt_IHandler()
		{
			// Handler for the Int-suffixed text colour variant.
			if (cb_textColorInt_I == null)
				cb_textColorInt_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_L(n_TextColorInt_I));
			return cb_textColorInt_I;
		}

		private static IntPtr n_TextColorInt_I(IntPtr jnienv, IntPtr native__this, int color)
		{
			TapTarget target = Java.Lang.Object.GetObject<TapTarget>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(target.TextColorInt(color));
		}

		/// <summary>
		/// Same int signature as TextColor, resolved to a different Java method name.
		/// </summary>
		[Register("textColorInt", "(I)Lcom/getrenrevan/taptargetview/TapTarget;", "GetTextColorInt_IHandler")]
		public virtual unsafe TapTarget TextColorInt(int color)
		{
			JniArgumentValue* args = stackalloc JniArgumentValue[1];
			args[0] = new JniArgumentValue(color);
			JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("textColorInt.(I)Lcom/getrenrevan/taptargetview/TapTarget;", this, args);
			return Java.Lang.Object.GetObject<TapTarget>(result.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// textTypeface

		private static System.Delegate GetTextTypeface_Landroid_graphics_Typeface_Handler()
		{
			// Object-parameter handler for the text typeface setter.
			if (cb_textTypeface_Landroid_graphics_Typeface_ == null)
				cb_textTypeface_Landroid_graphics_Typeface_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_L(n_TextTypeface_Landroid_graphics_Typeface_));
			return cb_textTypeface_Landroid_graphics_Typeface_;
		}

		/// <summary>
		/// Wraps both the receiver and the incoming Typeface without taking ownership of either
		/// reference.
		/// </summary>
		private static IntPtr n_TextTypeface_Landroid_graphics_Typeface_(IntPtr jnienv, IntPtr native__this, IntPtr native_typeface)
		{
			TapTarget target = Java.Lang.Object.GetObject<TapTarget>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Android.Graphics.Typeface typeface = Java.Lang.Object.GetObject<Android.Graphics.Typeface>(native_typeface, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(target.TextTypeface(typeface));
		}

		/// <summary>
		/// Takes one Typeface, which may be null, and returns TapTarget.
		/// </summary>
		[Register("textTypeface", "(Landroid/graphics/Typeface;)Lcom/getrenrevan/taptargetview/TapTarget;", "GetTextTypeface_Landroid_graphics_Typeface_Handler")]
		public virtual unsafe TapTarget TextTypeface(Android.Graphics.Typeface typeface)
		{
			JniArgumentValue* args = stackalloc JniArgumentValue[1];
			args[0] = new JniArgumentValue(typeface == null ? IntPtr.Zero : typeface.Handle);
			JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("textTypeface.(Landroid/graphics/Typeface;)Lcom/getrenrevan/taptargetview/TapTarget;", this, args);
			TapTarget target = Java.Lang.Object.GetObject<TapTarget>(result.Handle, JniHandleOwnership.TransferLocalRef);
			// The Typeface wrapper must survive until the invoke has returned, because only its
			// handle was passed.
			GC.KeepAlive(typeface);
			return target;
		}

		// tintTarget

		private static System.Delegate GetTintTarget_ZHandler()
		{
			// Boolean handler for the tint setter.
			if (cb_tintTarget_Z == null)
				cb_tintTarget_Z = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPZ_L(n_TintTarget_Z));
			return cb_tintTarget_Z;
		}

		private static IntPtr n_TintTarget_Z(IntPtr jnienv, IntPtr native__this, bool tint)
		{
			TapTarget target = Java.Lang.Object.GetObject<TapTarget>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(target.TintTarget(tint));
		}

		/// <summary>
		/// "(Z)" takes one boolean and returns TapTarget.
		/// </summary>
		[Register("tintTarget", "(Z)Lcom/getrenrevan/taptargetview/TapTarget;", "GetTintTarget_ZHandler")]
		public virtual unsafe TapTarget TintTarget(bool tint)
		{
			JniArgumentValue* args = stackalloc JniArgumentValue[1];
			args[0] = new JniArgumentValue(tint);
			JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("tintTarget.(Z)Lcom/getrenrevan/taptargetview/TapTarget;", this, args);
			return Java.Lang.Object.GetObject<TapTarget>(result.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// titleTextColor

		private static System.Delegate GetTitleTextColor_IHandler()
		{
			// Int handler for the title text colour setter.
			if (cb_titleTextColor_I == null)
				cb_titleTextColor_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_L(n_TitleTextColor_I));
			return cb_titleTextColor_I;
		}

		private static IntPtr n_TitleTextColor_I(IntPtr jnienv, IntPtr native__this, int color)
		{
			TapTarget target = Java.Lang.Object.GetObject<TapTarget>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(target.TitleTextColor(color));
		}

		/// <summary>
		/// One signed int. The same negative-value rule for packed colours applies as for the other
		/// colour setters.
		/// </summary>
		[Register("titleTextColor", "(I)Lcom/getrenrevan/taptargetview/TapTarget;", "GetTitleTextColor_IHandler")]
		public virtual unsafe TapTarget TitleTextColor(int color)
		{
			JniArgumentValue* args = stackalloc JniArgumentValue[1];
			args[0] = new JniArgumentValue(color);
			JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("titleTextColor.(I)Lcom/getrenrevan/taptargetview/TapTarget;", this, args);
			return Java.Lang.Object.GetObject<TapTarget>(result.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// titleTextColorInt

		private static System.Delegate GetTitleTextColorInt_IHandler()
		{
			// Handler for the Int-suffixed title colour variant.
			if (cb_titleTextColorInt_I == null)
				cb_titleTextColorInt_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_L(n_TitleTextColorInt_I));
			return cb_titleTextColorInt_I;
		}

		private static IntPtr n_TitleTextColorInt_I(IntPtr jnienv, IntPtr native__this, int color)
		{
			TapTarget target = Java.Lang.Object.GetObject<TapTarget>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(target.TitleTextColorInt(color));
		}

		/// <summary>
		/// Same shape as TitleTextColor, but a different Java method.
		/// </summary>
		[Register("titleTextColorInt", "(I)Lcom/getrenrevan/taptargetview/TapTarget;", "GetTitleTextColorInt_IHandler")]
		public virtual unsafe TapTarget TitleTextColorInt(int color)
		{
			JniArgumentValue* args = stackalloc JniArgumentValue[1];
			args[0] = new JniArgumentValue(color);
			JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("titleTextColorInt.(I)Lcom/getrenrevan/taptargetview/TapTarget;", this, args);
			return Java.Lang.Object.GetObject<TapTarget>(result.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// titleTextDimen

		private static System.Delegate GetTitleTextDimen_IHandler()
		{
			// Int handler for the title dimen setter.
			if (cb_titleTextDimen_I == null)
				cb_titleTextDimen_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_L(n_TitleTextDimen_I));
			return cb_titleTextDimen_I;
		}

		private static IntPtr n_TitleTextDimen_I(IntPtr jnienv, IntPtr native__this, int dimen)
		{
			TapTarget target = Java.Lang.Object.GetObject<TapTarget>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(target.TitleTextDimen(dimen));
		}

		/// <summary>
		/// One int, passed through unchanged.
		/// </summary>
		[Register("titleTextDimen", "(I)Lcom/getrenrevan/taptargetview/TapTarget;", "GetTitleTextDimen_IHandler")]
		public virtual unsafe TapTarget TitleTextDimen(int dimen)
		{
			JniArgumentValue* args = stackalloc JniArgumentValue[1];
			args[0] = new JniArgumentValue(dimen);
			JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("titleTextDimen.(I)Lcom/getrenrevan/taptargetview/TapTarget;", this, args);
			return Java.Lang.Object.GetObject<TapTarget>(result.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// titleTextSize

		private static System.Delegate GetTitleTextSize_IHandler()
		{
			// Int handler for the title size setter, which takes its value under the name sp.
			if (cb_titleTextSize_I == null)
				cb_titleTextSize_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_L(n_TitleTextSize_I));
			return cb_titleTextSize_I;
		}

		private static IntPtr n_TitleTextSize_I(IntPtr jnienv, IntPtr native__this, int sp)
		{
			TapTarget target = Java.Lang.Object.GetObject<TapTarget>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(target.TitleTextSize(sp));
		}

		/// <summary>
		/// Same signature shape as TitleTextDimen; only the Java method name differs.
		/// </summary>
		[Register("titleTextSize", "(I)Lcom/getrenrevan/taptargetview/TapTarget;", "GetTitleTextSize_IHandler")]
		public virtual unsafe TapTarget TitleTextSize(int sp)
		{
			JniArgumentValue* args = stackalloc JniArgumentValue[1];
			args[0] = new JniArgumentValue(sp);
			JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("titleTextSize.(I)Lcom/getrenrevan/taptargetview/TapTarget;", this, args);
			return Java.Lang.Object.GetObject<TapTarget>(result.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// titleTypeface

		private static System.Delegate GetTitleTypeface_Landroid_graphics_Typeface_Handler()
		{
			// Object-parameter handler for the title typeface setter.
			if (cb_titleTypeface_Landroid_graphics_Typeface_ == null)
				cb_titleTypeface_Landroid_graphics_Typeface_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_L(n_TitleTypeface_Landroid_graphics_Typeface_));
			return cb_titleTypeface_Landroid_graphics_Typeface_;
		}

		/// <summary>
		/// The Typeface reference is still owned by Java, hence DoNotTransfer, and a zero handle
		/// gives null.
		/// </summary>
		private static IntPtr n_TitleTypeface_Landroid_graphics_Typeface_(IntPtr jnienv, IntPtr native__this, IntPtr native_titleTypeface)
		{
			TapTarget target = Java.Lang.Object.GetObject<TapTarget>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Android.Graphics.Typeface titleTypeface = Java.Lang.Object.GetObject<Android.Graphics.Typeface>(native_titleTypeface, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(target.TitleTypeface(titleTypeface));
		}

		/// <summary>
		/// Takes one Typeface and returns TapTarget for chaining.
		/// </summary>
		[Register("titleTypeface", "(Landroid/graphics/Typeface;)Lcom/getrenrevan/taptargetview/TapTarget;", "GetTitleTypeface_Landroid_graphics_Typeface_Handler")]
		public virtual unsafe TapTarget TitleTypeface(Android.Graphics.Typeface titleTypeface)
		{
			JniArgumentValue* args = stackalloc JniArgumentValue[1];
			args[0] = new JniArgumentValue(titleTypeface == null ? IntPtr.Zero : titleTypeface.Handle);
			JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("titleTypeface.(Landroid/graphics/Typeface;)Lcom/getrenrevan/taptargetview/TapTarget;", this, args);
			TapTarget target = Java.Lang.Object.GetObject<TapTarget>(result.Handle, JniHandleOwnership.TransferLocalRef);
			// Keeps the Typeface wrapper alive until after the invoke.
			GC.KeepAlive(titleTypeface);
			return target;
		}

		// transparentTarget

		private static System.Delegate GetTransparentTarget_ZHandler()
		{
			// Boolean handler for the transparent-target setter.
			if (cb_transparentTarget_Z == null)
				cb_transparentTarget_Z = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPZ_L(n_TransparentTarget_Z));
			return cb_transparentTarget_Z;
		}

		private static IntPtr n_TransparentTarget_Z(IntPtr jnienv, IntPtr native__this, bool transparent)
		{
			TapTarget target = Java.Lang.Object.GetObject<TapTarget>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(target.TransparentTarget(transparent));
		}

		/// <summary>
		/// "(Z)" takes one boolean and returns TapTarget, like the other boolean setters.
		/// </summary>
		[Register("transparentTarget", "(Z)Lcom/getrenrevan/taptargetview/TapTarget;", "GetTransparentTarget_ZHandler")]
		public virtual unsafe TapTarget TransparentTarget(bool transparent)
		{
			JniArgumentValue* args = stackalloc JniArgumentValue[1];
			args[0] = new JniArgumentValue(transparent);
			// The key string must match the Java method exactly; a mismatch fails only when this
			// method is first called.
			JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("transparentTarget.(Z)Lcom/getrenrevan/taptargetview/TapTarget;", this, args);
			return Java.Lang.Object.GetObject<TapTarget>(result.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}
}
