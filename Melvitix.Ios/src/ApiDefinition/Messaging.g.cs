// Generator output the first commit lacks, written from its callers in the bound classes: the
// objc_msgSend entry points of this binding. The generator declares them as P/Invokes into libobjc;
// with no Objective-C runtime here they go through the iOS stand-in's LibObjC, which hands them to the
// native side it gives the SDK's classes (see stubs/iOS/Melvitix.cs).
using System;
using System.Reflection;
using ObjCRuntime;

namespace ApiDefinition {
	[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
	static partial class Messaging {
		internal static readonly Assembly this_assembly = typeof (Messaging).Assembly;

		public static double Double_objc_msgSend (IntPtr receiver, IntPtr selector) => LibObjC.objc_msgSend<double> (receiver, selector);
		public static double Double_objc_msgSendSuper (IntPtr receiver, IntPtr selector) => LibObjC.objc_msgSendSuper<double> (receiver, selector);
		public static float float_objc_msgSend (IntPtr receiver, IntPtr selector) => LibObjC.objc_msgSend<float> (receiver, selector);
		public static float float_objc_msgSendSuper (IntPtr receiver, IntPtr selector) => LibObjC.objc_msgSendSuper<float> (receiver, selector);
		public static IntPtr IntPtr_objc_msgSend (IntPtr receiver, IntPtr selector) => LibObjC.objc_msgSend<IntPtr> (receiver, selector);
		public static IntPtr IntPtr_objc_msgSendSuper (IntPtr receiver, IntPtr selector) => LibObjC.objc_msgSendSuper<IntPtr> (receiver, selector);
		public static IntPtr IntPtr_objc_msgSendSuper_IntPtr (IntPtr receiver, IntPtr selector, IntPtr arg1) => LibObjC.objc_msgSendSuper<IntPtr> (receiver, selector, arg1);
		public static IntPtr IntPtr_objc_msgSend_IntPtr (IntPtr receiver, IntPtr selector, IntPtr arg1) => LibObjC.objc_msgSend<IntPtr> (receiver, selector, arg1);
		public static NativeHandle NativeHandle_objc_msgSend (IntPtr receiver, IntPtr selector) => LibObjC.objc_msgSend<NativeHandle> (receiver, selector);
		public static NativeHandle NativeHandle_objc_msgSendSuper (IntPtr receiver, IntPtr selector) => LibObjC.objc_msgSendSuper<NativeHandle> (receiver, selector);
		public static NativeHandle NativeHandle_objc_msgSendSuper_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1) => LibObjC.objc_msgSendSuper<NativeHandle> (receiver, selector, arg1);
		public static NativeHandle NativeHandle_objc_msgSendSuper_NativeHandle_Double_UIntPtr (IntPtr receiver, IntPtr selector, NativeHandle arg1, double arg2, UIntPtr arg3) => LibObjC.objc_msgSendSuper<NativeHandle> (receiver, selector, arg1, arg2, arg3);
		public static NativeHandle NativeHandle_objc_msgSendSuper_NativeHandle_NativeHandle_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, NativeHandle arg3) => LibObjC.objc_msgSendSuper<NativeHandle> (receiver, selector, arg1, arg2, arg3);
		public static NativeHandle NativeHandle_objc_msgSend_IntPtr_Double (IntPtr receiver, IntPtr selector, IntPtr arg1, double arg2) => LibObjC.objc_msgSend<NativeHandle> (receiver, selector, arg1, arg2);
		public static NativeHandle NativeHandle_objc_msgSend_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1) => LibObjC.objc_msgSend<NativeHandle> (receiver, selector, arg1);
		public static NativeHandle NativeHandle_objc_msgSend_NativeHandle_Double_UIntPtr (IntPtr receiver, IntPtr selector, NativeHandle arg1, double arg2, UIntPtr arg3) => LibObjC.objc_msgSend<NativeHandle> (receiver, selector, arg1, arg2, arg3);
		public static NativeHandle NativeHandle_objc_msgSend_NativeHandle_NativeHandle_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, NativeHandle arg3) => LibObjC.objc_msgSend<NativeHandle> (receiver, selector, arg1, arg2, arg3);
		public static uint UInt32_objc_msgSend (IntPtr receiver, IntPtr selector) => LibObjC.objc_msgSend<uint> (receiver, selector);
		public static UIntPtr UIntPtr_objc_msgSend (IntPtr receiver, IntPtr selector) => LibObjC.objc_msgSend<UIntPtr> (receiver, selector);
		public static UIntPtr UIntPtr_objc_msgSendSuper (IntPtr receiver, IntPtr selector) => LibObjC.objc_msgSendSuper<UIntPtr> (receiver, selector);
		public static bool bool_objc_msgSend (IntPtr receiver, IntPtr selector) => LibObjC.objc_msgSend<bool> (receiver, selector);
		public static bool bool_objc_msgSendSuper (IntPtr receiver, IntPtr selector) => LibObjC.objc_msgSendSuper<bool> (receiver, selector);
		public static bool bool_objc_msgSendSuper_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1) => LibObjC.objc_msgSendSuper<bool> (receiver, selector, arg1);
		public static bool bool_objc_msgSend_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1) => LibObjC.objc_msgSend<bool> (receiver, selector, arg1);
		public static void void_objc_msgSend (IntPtr receiver, IntPtr selector) => LibObjC.objc_msgSend (receiver, selector);
		public static void void_objc_msgSendSuper (IntPtr receiver, IntPtr selector) => LibObjC.objc_msgSendSuper (receiver, selector);
		public static void void_objc_msgSendSuper_Double (IntPtr receiver, IntPtr selector, double arg1) => LibObjC.objc_msgSendSuper (receiver, selector, arg1);
		public static void void_objc_msgSendSuper_Double_NativeHandle (IntPtr receiver, IntPtr selector, double arg1, NativeHandle arg2) => LibObjC.objc_msgSendSuper (receiver, selector, arg1, arg2);
		public static void void_objc_msgSendSuper_IntPtr (IntPtr receiver, IntPtr selector, IntPtr arg1) => LibObjC.objc_msgSendSuper (receiver, selector, arg1);
		public static void void_objc_msgSendSuper_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1) => LibObjC.objc_msgSendSuper (receiver, selector, arg1);
		public static void void_objc_msgSendSuper_NativeHandle_Double_UIntPtr (IntPtr receiver, IntPtr selector, NativeHandle arg1, double arg2, UIntPtr arg3) => LibObjC.objc_msgSendSuper (receiver, selector, arg1, arg2, arg3);
		public static void void_objc_msgSendSuper_NativeHandle_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2) => LibObjC.objc_msgSendSuper (receiver, selector, arg1, arg2);
		public static void void_objc_msgSendSuper_NativeHandle_NativeHandle_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, NativeHandle arg3) => LibObjC.objc_msgSendSuper (receiver, selector, arg1, arg2, arg3);
		public static void void_objc_msgSendSuper_NativeHandle_UIntPtr_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1, UIntPtr arg2, NativeHandle arg3) => LibObjC.objc_msgSendSuper (receiver, selector, arg1, arg2, arg3);
		public static void void_objc_msgSendSuper_UIntPtr (IntPtr receiver, IntPtr selector, UIntPtr arg1) => LibObjC.objc_msgSendSuper (receiver, selector, arg1);
		public static void void_objc_msgSendSuper_bool (IntPtr receiver, IntPtr selector, bool arg1) => LibObjC.objc_msgSendSuper (receiver, selector, arg1);
		public static void void_objc_msgSendSuper_bool_NativeHandle (IntPtr receiver, IntPtr selector, bool arg1, NativeHandle arg2) => LibObjC.objc_msgSendSuper (receiver, selector, arg1, arg2);
		public static void void_objc_msgSendSuper_bool_bool (IntPtr receiver, IntPtr selector, bool arg1, bool arg2) => LibObjC.objc_msgSendSuper (receiver, selector, arg1, arg2);
		public static void void_objc_msgSendSuper_byte_NativeHandle (IntPtr receiver, IntPtr selector, byte arg1, NativeHandle arg2) => LibObjC.objc_msgSendSuper (receiver, selector, arg1, arg2);
		public static void void_objc_msgSend_Double (IntPtr receiver, IntPtr selector, double arg1) => LibObjC.objc_msgSend (receiver, selector, arg1);
		public static void void_objc_msgSend_Double_NativeHandle (IntPtr receiver, IntPtr selector, double arg1, NativeHandle arg2) => LibObjC.objc_msgSend (receiver, selector, arg1, arg2);
		public static void void_objc_msgSend_IntPtr (IntPtr receiver, IntPtr selector, IntPtr arg1) => LibObjC.objc_msgSend (receiver, selector, arg1);
		public static void void_objc_msgSend_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1) => LibObjC.objc_msgSend (receiver, selector, arg1);
		public static void void_objc_msgSend_NativeHandle_Double_UIntPtr (IntPtr receiver, IntPtr selector, NativeHandle arg1, double arg2, UIntPtr arg3) => LibObjC.objc_msgSend (receiver, selector, arg1, arg2, arg3);
		public static void void_objc_msgSend_NativeHandle_IntPtr (IntPtr receiver, IntPtr selector, NativeHandle arg1, IntPtr arg2) => LibObjC.objc_msgSend (receiver, selector, arg1, arg2);
		public static void void_objc_msgSend_NativeHandle_IntPtr_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1, IntPtr arg2, NativeHandle arg3) => LibObjC.objc_msgSend (receiver, selector, arg1, arg2, arg3);
		public static void void_objc_msgSend_NativeHandle_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2) => LibObjC.objc_msgSend (receiver, selector, arg1, arg2);
		public static void void_objc_msgSend_NativeHandle_NativeHandle_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, NativeHandle arg3) => LibObjC.objc_msgSend (receiver, selector, arg1, arg2, arg3);
		public static void void_objc_msgSend_NativeHandle_NativeHandle_UIntPtr (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, UIntPtr arg3) => LibObjC.objc_msgSend (receiver, selector, arg1, arg2, arg3);
		public static void void_objc_msgSend_NativeHandle_UInt32 (IntPtr receiver, IntPtr selector, NativeHandle arg1, uint arg2) => LibObjC.objc_msgSend (receiver, selector, arg1, arg2);
		public static void void_objc_msgSend_NativeHandle_UIntPtr (IntPtr receiver, IntPtr selector, NativeHandle arg1, UIntPtr arg2) => LibObjC.objc_msgSend (receiver, selector, arg1, arg2);
		public static void void_objc_msgSend_NativeHandle_UIntPtr_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1, UIntPtr arg2, NativeHandle arg3) => LibObjC.objc_msgSend (receiver, selector, arg1, arg2, arg3);
		public static void void_objc_msgSend_UIntPtr (IntPtr receiver, IntPtr selector, UIntPtr arg1) => LibObjC.objc_msgSend (receiver, selector, arg1);
		public static void void_objc_msgSend_bool (IntPtr receiver, IntPtr selector, bool arg1) => LibObjC.objc_msgSend (receiver, selector, arg1);
		public static void void_objc_msgSend_bool_NativeHandle (IntPtr receiver, IntPtr selector, bool arg1, NativeHandle arg2) => LibObjC.objc_msgSend (receiver, selector, arg1, arg2);
		public static void void_objc_msgSend_bool_bool (IntPtr receiver, IntPtr selector, bool arg1, bool arg2) => LibObjC.objc_msgSend (receiver, selector, arg1, arg2);
		public static void void_objc_msgSend_byte_NativeHandle (IntPtr receiver, IntPtr selector, byte arg1, NativeHandle arg2) => LibObjC.objc_msgSend (receiver, selector, arg1, arg2);
	}
}
