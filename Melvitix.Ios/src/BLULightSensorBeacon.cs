using ObjCRuntime;
using Foundation;
using UIKit;
using AVFoundation;
using CoreLocation;

namespace Melvitix.Ios {
	/// <summary>
	/// Read-only view of a light-sensor beacon. Identifier and Lumens are NSNumber and can be nil
	/// when the native side has no reading. Convert them explicitly instead of assuming a numeric
	/// type.
	/// </summary>
	[BaseType (typeof (BLUBluetoothBeacon))]
	interface BLULightSensorBeacon
	{
		// @property (nonatomic, retain) NSNumber * identifier;
		[Export ("identifier")]
		NSNumber Identifier { get; }

		// @property (nonatomic, retain) NSNumber * lumens;
		[Export ("lumens")]
		NSNumber Lumens { get; }
	}
}
