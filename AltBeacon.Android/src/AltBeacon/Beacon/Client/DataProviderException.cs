/*
 * Lets a Java DataProviderException crossing JNI surface in managed code as an exception of this
 * managed type.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace AltBeacon.Beacon.Client {

	// Metadata.xml XPath class reference: path="/api/package[@name='org.altbeacon.beacon.client']/class[@name='DataProviderException']"
	[global::Android.Runtime.Register ("org/altbeacon/beacon/client/DataProviderException", DoNotGenerateAcw=true)]
	public partial class DataProviderException : global::Java.Lang.Exception {
		static readonly JniPeerMembers _members = new XAPeerMembers ("org/altbeacon/beacon/client/DataProviderException", typeof (DataProviderException));

		/// <summary>
		/// Wraps an existing Java exception object; transfer says whether this wrapper takes over
		/// the reference.
		/// </summary>
		protected DataProviderException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
