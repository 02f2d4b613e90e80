using System;
using Android.Runtime;
using Java.Interop;

namespace AltBeacon.Beacon {

	// Metadata.xml XPath class reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']"
	[global::Android.Runtime.Register ("org/altbeacon/beacon/Beacon", DoNotGenerateAcw=true)]
	public partial class Beacon : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("org/altbeacon/beacon/Beacon", typeof (Beacon));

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

		protected Beacon (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// The estimated distance to the beacon in meters, from its measured power and signal
		/// strength.
		/// </summary>
		public unsafe double Distance {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/method[@name='getDistance' and count(parameter)=0]"
			[Register ("getDistance", "()D", "")]
			get {
				const string __id = "getDistance.()D";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualDoubleMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// The second identifier; for an iBeacon layout, the major.
		/// </summary>
		public unsafe global::AltBeacon.Beacon.Identifier? Id2 {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/method[@name='getId2' and count(parameter)=0]"
			[Register ("getId2", "()Lorg/altbeacon/beacon/Identifier;", "")]
			get {
				const string __id = "getId2.()Lorg/altbeacon/beacon/Identifier;";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::AltBeacon.Beacon.Identifier> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// The third identifier; for an iBeacon layout, the minor.
		/// </summary>
		public unsafe global::AltBeacon.Beacon.Identifier? Id3 {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='Beacon']/method[@name='getId3' and count(parameter)=0]"
			[Register ("getId3", "()Lorg/altbeacon/beacon/Identifier;", "")]
			get {
				const string __id = "getId3.()Lorg/altbeacon/beacon/Identifier;";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::AltBeacon.Beacon.Identifier> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}
	}
}
