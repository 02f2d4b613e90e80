using ObjCRuntime;
using Foundation;
using UIKit;
using AVFoundation;
using CoreLocation;

namespace Melvitix.Ios {
	/// <summary>
	/// Read-only view of a motion beacon. EventCounter is an untyped native array surfaced as
	/// NSObject[], so callers must cast each element. Any property may be nil before the native
	/// side fills it.
	/// </summary>
	[BaseType (typeof(BLUBluetoothBeacon))]
	interface BLUMotionBeacon
	{
		// @property (nonatomic, retain) BLUBattery * battery;
		[Export ("battery")]
		BLUBattery Battery { get; }

		// @property (nonatomic, retain) NSArray * eventCounter;
		[Export ("eventCounter")]
		NSObject[] EventCounter { get; }

		// @property (nonatomic, retain) BLUTemperature * temperature;
		[Export ("temperature")]
		BLUTemperature Temperature { get; }

		// @property (nonatomic, retain) NSNumber * xAxisAcceleration;
		[Export ("xAxisAcceleration")]
		NSNumber XAxisAcceleration { get; }

		// @property (nonatomic, retain) NSNumber * yAxisAcceleration;
		[Export ("yAxisAcceleration")]
		NSNumber YAxisAcceleration { get; }

		// @property (nonatomic, retain) NSNumber * zAxisAcceleration;
		[Export ("zAxisAcceleration")]
		NSNumber ZAxisAcceleration { get; }
	}
}
