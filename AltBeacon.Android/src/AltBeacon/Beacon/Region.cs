/*
 * Managed peer for the Java Region class. The constructor builds a new Java Region from a unique
 * id and three identifiers, and UniqueId reads that id back. Both go through the static
 * peer-member table, which holds this type's class handle and its method lookups.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace AltBeacon.Beacon {

	// Metadata.xml XPath class reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Region']"
	[global::Android.Runtime.Register ("org/altbeacon/beacon/Region", DoNotGenerateAcw=true)]
	public partial class Region : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("org/altbeacon/beacon/Region", typeof (Region));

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
		/// Wraps an existing Java Region handle without creating a new Java object.
		/// </summary>
		protected Region (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// A region matching beacons by up to three identifiers; a null identifier matches any value.
		/// </summary>
		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Region']/constructor[@name='Region' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.altbeacon.beacon.Identifier'] and parameter[3][@type='org.altbeacon.beacon.Identifier'] and parameter[4][@type='org.altbeacon.beacon.Identifier']]"
		[Register (".ctor", "(Ljava/lang/String;Lorg/altbeacon/beacon/Identifier;Lorg/altbeacon/beacon/Identifier;Lorg/altbeacon/beacon/Identifier;)V", "")]
		public unsafe Region (string? uniqueId, global::AltBeacon.Beacon.Identifier? id1, global::AltBeacon.Beacon.Identifier? id2, global::AltBeacon.Beacon.Identifier? id3) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "(Ljava/lang/String;Lorg/altbeacon/beacon/Identifier;Lorg/altbeacon/beacon/Identifier;Lorg/altbeacon/beacon/Identifier;)V";

			// If a handle is already set, a Java object already backs this peer, so the
			// constructor returns instead of creating a second one.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// Only the string needs a new local reference; each identifier passes its existing
			// handle, or zero when it is null, and Java receives zero as null.
			IntPtr native_uniqueId = JNIEnv.NewString (uniqueId);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_uniqueId);
				__args [1] = new JniArgumentValue ((id1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) id1).Handle);
				__args [2] = new JniArgumentValue ((id2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) id2).Handle);
				__args [3] = new JniArgumentValue ((id3 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) id3).Handle);
				// StartCreateInstance creates the Java object and is given the managed runtime
				// type rather than Region, so a derived class is created for its actual type.
				// SetHandle binds this instance to the new handle before FinishCreateInstance
				// completes construction.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_uniqueId);
				// The identifiers must stay reachable until the Java constructor has returned,
				// because only their handles were passed to it.
				global::System.GC.KeepAlive (id1);
				global::System.GC.KeepAlive (id2);
				global::System.GC.KeepAlive (id3);
			}
		}

		/// <summary>
		/// The id the region was made with; a region of the same id replaces it when monitored.
		/// </summary>
		public unsafe string? UniqueId {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Region']/method[@name='getUniqueId' and count(parameter)=0]"
			[Register ("getUniqueId", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getUniqueId.()Ljava/lang/String;";
				try {
					// A nonvirtual call to the Java getter; GetString converts the returned local
					// string and, through TransferLocalRef, releases that reference.
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}
	}
}
