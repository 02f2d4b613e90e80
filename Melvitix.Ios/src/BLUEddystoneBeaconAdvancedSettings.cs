using System;
using ObjCRuntime;
using Foundation;
using CoreFoundation;
using CoreGraphics;
using CoreLocation;
using CoreAnimation;
using AVFoundation;
using CoreBluetooth;

namespace Melvitix.Ios{
	// @interface BLUEddystoneBeaconAdvancedSettings : BLUBeaconAdvancedSettings
	[BaseType (typeof(BLUBeaconAdvancedSettings))]
	interface BLUEddystoneBeaconAdvancedSettings
	{
		// -(NSInteger)nonConnectionRate __attribute__((availability(ios, introduced=8.0)));
		[Export ("nonConnectionRate")]
		nint NonConnectionRate { get; set; }

		// -(NSInteger)connectionRate __attribute__((availability(ios, introduced=8.0)));
		[Export ("connectionRate")]
		nint ConnectionRate { get; set; }

		// -(BOOL)isConnectable __attribute__((availability(ios, introduced=8.0)));
		[Export ("isConnectable")]
		bool Connectable { get; }
	}
}
