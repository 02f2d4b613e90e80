/*
 * Managed peer for the Java Identifier class, exposing its static parse method. Parse turns the
 * text into a Java string, invokes parse through the shared peer-member table, and wraps the
 * returned handle as a managed Identifier.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace AltBeacon.Beacon {

	// Metadata.xml XPath class reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Identifier']"
	[global::Android.Runtime.Register ("org/altbeacon/beacon/Identifier", DoNotGenerateAcw=true)]
	public partial class Identifier : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("org/altbeacon/beacon/Identifier", typeof (Identifier));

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
		/// Wraps an existing Java Identifier from its handle; whether the wrapper owns that
		/// reference depends on transfer.
		/// </summary>
		protected Identifier (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Reads an identifier from its text form: a UUID, a hex string or a decimal number.
		/// </summary>
		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Identifier']/method[@name='parse' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("parse", "(Ljava/lang/String;)Lorg/altbeacon/beacon/Identifier;", "")]
		public static unsafe global::AltBeacon.Beacon.Identifier? Parse (string? stringValue)
		{
			const string __id = "parse.(Ljava/lang/String;)Lorg/altbeacon/beacon/Identifier;";
			// A new local Java string is made for the argument, and the finally block frees it
			// whether parse returns or throws.
			IntPtr native_stringValue = JNIEnv.NewString (stringValue);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_stringValue);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// TransferLocalRef hands the returned local reference to the wrapper, which then
				// owns it and releases it.
				return global::Java.Lang.Object.GetObject<global::AltBeacon.Beacon.Identifier> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_stringValue);
			}
		}
	}
}
