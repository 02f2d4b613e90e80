/*
 * Declares the managed view of the Java org.altbeacon.beacon.BeaconData interface: a dirty flag,
 * latitude and longitude as boxed Java Doubles, string get and set by key, and a sync that takes a
 * notifier. Each Register attribute pairs a member with its Java method name and JNI signature. It
 * also names the IBeaconDataInvoker handler that relays Java calls to a managed implementation,
 * and the type-level attribute names IBeaconDataInvoker as the wrapper for Java objects.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace AltBeacon.Beacon;

  [global::Android.Runtime.Register ("org/altbeacon/beacon/BeaconData", "", "AltBeacon.Beacon.IBeaconDataInvoker")]
  public interface IBeaconData : IJavaObject, IDisposable, IJavaPeerable {

	bool IsDirty {
		[global::Android.Runtime.Register ("isDirty", "()Z", "GetIsDirtyHandler:AltBeacon.Beacon.IBeaconDataInvoker, AltBeacon.Android")] get;
	}

	/// <summary>
	/// Latitude and Longitude use java.lang.Double rather than double, so a Java null can pass
	/// through as a null reference.
	/// </summary>
	global::Java.Lang.Double? Latitude {
		[global::Android.Runtime.Register ("getLatitude", "()Ljava/lang/Double;", "GetGetLatitudeHandler:AltBeacon.Beacon.IBeaconDataInvoker, AltBeacon.Android")] get;
		[global::Android.Runtime.Register ("setLatitude", "(Ljava/lang/Double;)V", "GetSetLatitude_Ljava_lang_Double_Handler:AltBeacon.Beacon.IBeaconDataInvoker, AltBeacon.Android")] set;
	}

	global::Java.Lang.Double? Longitude {
		[global::Android.Runtime.Register ("getLongitude", "()Ljava/lang/Double;", "GetGetLongitudeHandler:AltBeacon.Beacon.IBeaconDataInvoker, AltBeacon.Android")] get;
		[global::Android.Runtime.Register ("setLongitude", "(Ljava/lang/Double;)V", "GetSetLongitude_Ljava_lang_Double_Handler:AltBeacon.Beacon.IBeaconDataInvoker, AltBeacon.Android")] set;
	}

	[global::Android.Runtime.Register ("get", "(Ljava/lang/String;)Ljava/lang/String;", "GetGet_Ljava_lang_String_Handler:AltBeacon.Beacon.IBeaconDataInvoker, AltBeacon.Android")]
	string? Get (string? p0);

	[global::Android.Runtime.Register ("set", "(Ljava/lang/String;Ljava/lang/String;)V", "GetSet_Ljava_lang_String_Ljava_lang_String_Handler:AltBeacon.Beacon.IBeaconDataInvoker, AltBeacon.Android")]
	void Set (string? p0, string? p1);

	[global::Android.Runtime.Register ("sync", "(Lorg/altbeacon/beacon/BeaconDataNotifier;)V", "GetSync_Lorg_altbeacon_beacon_BeaconDataNotifier_Handler:AltBeacon.Beacon.IBeaconDataInvoker, AltBeacon.Android")]
	void Sync (global::AltBeacon.Beacon.IBeaconDataNotifier? p0);

}
