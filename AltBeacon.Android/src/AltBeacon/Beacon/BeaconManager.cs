/*
 * A binding for the Java BeaconManager class: each member forwards to the Java method named in its
 * id string through JNI, using the cached peer members, and wraps any returned reference as a
 * managed peer. Callers get the shared manager from GetInstanceForApplication, register monitor or
 * range notifiers, and then start and stop monitoring or ranging per region; the Java side runs
 * the scanning and calls the notifiers back.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace AltBeacon.Beacon {

	// Metadata.xml XPath class reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='BeaconManager']"
	[global::Android.Runtime.Register ("org/altbeacon/beacon/BeaconManager", DoNotGenerateAcw=true)]
	public partial class BeaconManager : global::Java.Lang.Object {
		/// <summary>
		/// One member cache exists per Java class and is shared by every instance; it resolves each
		/// method by its id string, so the class name here must match the Java class exactly.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("org/altbeacon/beacon/BeaconManager", typeof (BeaconManager));

		internal static IntPtr class_ref {
			// The raw JNI handle of the Java class, taken from the cache, for other binding code
			// in this assembly.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Points the runtime's member lookups for this object at this class's cache rather than
		/// the base class's.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the Java.Lang.Object base which Java class and
		/// managed type this binding stands for.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap an existing Java object; transfer says how the wrapper
		/// treats the JNI reference it is given.
		/// </summary>
		protected BeaconManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// The one manager of the application the context belongs to.
		/// </summary>
		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='BeaconManager']/method[@name='getInstanceForApplication' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getInstanceForApplication", "(Landroid/content/Context;)Lorg/altbeacon/beacon/BeaconManager;", "")]
		public static unsafe global::AltBeacon.Beacon.BeaconManager? GetInstanceForApplication (global::Android.Content.Context? context)
		{
			// The id is the Java method name plus its JNI signature: one Context argument and a
			// BeaconManager returned. It must match the Java method exactly, or the lookup fails.
			const string __id = "getInstanceForApplication.(Landroid/content/Context;)Lorg/altbeacon/beacon/BeaconManager;";
			try {
				// The argument array lives on the stack for this call only, and each
				// JniArgumentValue holds a raw handle, not the managed object.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null context goes to Java as a null reference rather than failing here.
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// This is a static call, as getInstanceForApplication belongs to the Java class
				// and not to an instance.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// TransferLocalRef hands the returned local reference to the wrapper, and a null
				// handle gives null.
				return global::Java.Lang.Object.GetObject<global::AltBeacon.Beacon.BeaconManager> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the context's managed wrapper, and with it the handle passed in, alive
				// until the Java call has returned.
				global::System.GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// The parsers advertisements are read with; the list is the manager's own, so adding to it
		/// or clearing it changes what is detected.
		/// </summary>
		public unsafe global::System.Collections.Generic.IList<global::AltBeacon.Beacon.BeaconParser>? BeaconParsers {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='BeaconManager']/method[@name='getBeaconParsers' and count(parameter)=0]"
			[Register ("getBeaconParsers", "()Ljava/util/List;", "")]
			get {
				// The signature ()Ljava/util/List; means no arguments and a java.util.List
				// returned.
				const string __id = "getBeaconParsers.()Ljava/util/List;";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					// The Java list is wrapped as a JavaList, whose IList members call into the
					// Java list; a null reference gives null.
					return global::Android.Runtime.JavaList<global::AltBeacon.Beacon.BeaconParser>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Whether any consumer is bound; check this before calling
		/// EnableForegroundServiceScanning, which needs none bound.
		/// </summary>
		public unsafe bool IsAnyConsumerBound {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='BeaconManager']/method[@name='isAnyConsumerBound' and count(parameter)=0]"
			[Register ("isAnyConsumerBound", "()Z", "")]
			get {
				// As with every member here, the id pairs the Java getter name with its signature.
				const string __id = "isAnyConsumerBound.()Z";
				try {
					// The signature ()Z is a boolean return, so the value comes back as a bool
					// with no reference to release.
					var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// The regions that the manager reports as monitored, as a JavaCollection over the Java
		/// collection it returns.
		/// </summary>
		public unsafe global::System.Collections.Generic.ICollection<global::AltBeacon.Beacon.Region>? MonitoredRegions {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='BeaconManager']/method[@name='getMonitoredRegions' and count(parameter)=0]"
			[Register ("getMonitoredRegions", "()Ljava/util/Collection;", "")]
			get {
				const string __id = "getMonitoredRegions.()Ljava/util/Collection;";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return global::Android.Runtime.JavaCollection<global::AltBeacon.Beacon.Region>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Works like MonitoredRegions, but for the regions being ranged.
		/// </summary>
		public unsafe global::System.Collections.Generic.ICollection<global::AltBeacon.Beacon.Region>? RangedRegions {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='BeaconManager']/method[@name='getRangedRegions' and count(parameter)=0]"
			[Register ("getRangedRegions", "()Ljava/util/Collection;", "")]
			get {
				const string __id = "getRangedRegions.()Ljava/util/Collection;";
				try {
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return global::Android.Runtime.JavaCollection<global::AltBeacon.Beacon.Region>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='BeaconManager']/method[@name='addMonitorNotifier' and count(parameter)=1 and parameter[1][@type='org.altbeacon.beacon.MonitorNotifier']]"
		[Register ("addMonitorNotifier", "(Lorg/altbeacon/beacon/MonitorNotifier;)V", "")]
		public unsafe void AddMonitorNotifier (global::AltBeacon.Beacon.IMonitorNotifier? notifier)
		{
			// The notifier is cast to Java.Lang.Object to reach its handle, so an implementation
			// must derive from Java.Lang.Object or the cast throws InvalidCastException.
			const string __id = "addMonitorNotifier.(Lorg/altbeacon/beacon/MonitorNotifier;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((notifier == null) ? IntPtr.Zero : ((global::Java.Lang.Object) notifier).Handle);
				// A nonvirtual call runs BeaconManager's own Java method, even on an instance of a
				// Java subclass that overrides it.
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the notifier's wrapper alive through the call so that its handle stays
				// valid.
				global::System.GC.KeepAlive (notifier);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='BeaconManager']/method[@name='addRangeNotifier' and count(parameter)=1 and parameter[1][@type='org.altbeacon.beacon.RangeNotifier']]"
		[Register ("addRangeNotifier", "(Lorg/altbeacon/beacon/RangeNotifier;)V", "")]
		public unsafe void AddRangeNotifier (global::AltBeacon.Beacon.IRangeNotifier? notifier)
		{
			// Uses the same marshalling as AddMonitorNotifier, for the range notifier interface.
			const string __id = "addRangeNotifier.(Lorg/altbeacon/beacon/RangeNotifier;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((notifier == null) ? IntPtr.Zero : ((global::Java.Lang.Object) notifier).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (notifier);
			}
		}

		/// <summary>
		/// Scans from a foreground service that shows the notification under the id given. Only
		/// allowed while no consumer is bound.
		/// </summary>
		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='BeaconManager']/method[@name='enableForegroundServiceScanning' and count(parameter)=2 and parameter[1][@type='android.app.Notification'] and parameter[2][@type='int']]"
		[Register ("enableForegroundServiceScanning", "(Landroid/app/Notification;I)V", "")]
		public unsafe void EnableForegroundServiceScanning (global::Android.App.Notification? notification, int notificationId)
		{
			// Takes two arguments: the Notification as a reference and the id as a JNI int.
			const string __id = "enableForegroundServiceScanning.(Landroid/app/Notification;I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((notification == null) ? IntPtr.Zero : ((global::Java.Lang.Object) notification).Handle);
				// The int goes by value, so only the notification needs KeepAlive below.
				__args [1] = new JniArgumentValue (notificationId);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (notification);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='BeaconManager']/method[@name='disableForegroundServiceScanning' and count(parameter)=0]"
		[Register ("disableForegroundServiceScanning", "()V", "")]
		public unsafe void DisableForegroundServiceScanning ()
		{
			// There are no arguments, so null is passed in place of an argument array and nothing
			// needs to be kept alive.
			const string __id = "disableForegroundServiceScanning.()V";
			try {
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='BeaconManager']/method[@name='removeAllMonitorNotifiers' and count(parameter)=0]"
		[Register ("removeAllMonitorNotifiers", "()V", "")]
		public unsafe void RemoveAllMonitorNotifiers ()
		{
			// Undoes AddMonitorNotifier for all notifiers at once and takes no arguments.
			const string __id = "removeAllMonitorNotifiers.()V";
			try {
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='BeaconManager']/method[@name='removeAllRangeNotifiers' and count(parameter)=0]"
		[Register ("removeAllRangeNotifiers", "()V", "")]
		public unsafe void RemoveAllRangeNotifiers ()
		{
			// Works like RemoveAllMonitorNotifiers, but for range notifiers.
			const string __id = "removeAllRangeNotifiers.()V";
			try {
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='BeaconManager']/method[@name='requestStateForRegion' and count(parameter)=1 and parameter[1][@type='org.altbeacon.beacon.Region']]"
		[Register ("requestStateForRegion", "(Lorg/altbeacon/beacon/Region;)V", "")]
		public unsafe void RequestStateForRegion (global::AltBeacon.Beacon.Region? region)
		{
			// Asks about the region's state; no answer comes back from this call, as the method is
			// void.
			const string __id = "requestStateForRegion.(Lorg/altbeacon/beacon/Region;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((region == null) ? IntPtr.Zero : ((global::Java.Lang.Object) region).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (region);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='BeaconManager']/method[@name='startMonitoring' and count(parameter)=1 and parameter[1][@type='org.altbeacon.beacon.Region']]"
		[Register ("startMonitoring", "(Lorg/altbeacon/beacon/Region;)V", "")]
		public unsafe void StartMonitoring (global::AltBeacon.Beacon.Region? region)
		{
			// Region marshalling is the same in all four start and stop methods: a null region
			// goes as a null reference, and the region's wrapper is kept alive through the call.
			const string __id = "startMonitoring.(Lorg/altbeacon/beacon/Region;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((region == null) ? IntPtr.Zero : ((global::Java.Lang.Object) region).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (region);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='BeaconManager']/method[@name='startRangingBeacons' and count(parameter)=1 and parameter[1][@type='org.altbeacon.beacon.Region']]"
		[Register ("startRangingBeacons", "(Lorg/altbeacon/beacon/Region;)V", "")]
		public unsafe void StartRangingBeacons (global::AltBeacon.Beacon.Region? region)
		{
			// Ranging is started per region, and RangedRegions reads back the set being ranged.
			const string __id = "startRangingBeacons.(Lorg/altbeacon/beacon/Region;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((region == null) ? IntPtr.Zero : ((global::Java.Lang.Object) region).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (region);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='BeaconManager']/method[@name='stopMonitoring' and count(parameter)=1 and parameter[1][@type='org.altbeacon.beacon.Region']]"
		[Register ("stopMonitoring", "(Lorg/altbeacon/beacon/Region;)V", "")]
		public unsafe void StopMonitoring (global::AltBeacon.Beacon.Region? region)
		{
			// Stops monitoring the given region; a region that was never started still goes
			// through to Java unchecked.
			const string __id = "stopMonitoring.(Lorg/altbeacon/beacon/Region;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((region == null) ? IntPtr.Zero : ((global::Java.Lang.Object) region).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (region);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.altbeacon.beacon']/class[@name='BeaconManager']/method[@name='stopRangingBeacons' and count(parameter)=1 and parameter[1][@type='org.altbeacon.beacon.Region']]"
		[Register ("stopRangingBeacons", "(Lorg/altbeacon/beacon/Region;)V", "")]
		public unsafe void StopRangingBeacons (global::AltBeacon.Beacon.Region? region)
		{
			// The counterpart of StartRangingBeacons, marshalled the same way.
			const string __id = "stopRangingBeacons.(Lorg/altbeacon/beacon/Region;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((region == null) ? IntPtr.Zero : ((global::Java.Lang.Object) region).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				// The region's wrapper is released only after the Java call finishes, whether the
				// call returns or throws.
				global::System.GC.KeepAlive (region);
			}
		}
	}
}
