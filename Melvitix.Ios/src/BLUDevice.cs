using System;
using ObjCRuntime;
using Foundation;
using CoreFoundation;
using CoreGraphics;
using CoreLocation;
using CoreAnimation;
using AVFoundation;

namespace Melvitix.Ios{
	// @interface BLUDevice : NSObject <NSSecureCoding, NSCopying>
	[BaseType (typeof(NSObject))]
	interface BLUDevice : INSCoding, INSCopying, INSSecureCoding {
		// -(BLUDeviceType)type;
		[Export ("type")]
		BLUDeviceType Type { get; }

		// -(NSString *)typeString;
		[Export ("typeString")]
		string TypeString { get; }

		// -(NSNumber *)firmwareRevision;
		[Export ("firmwareRevision")]
		NSNumber FirmwareRevision { get; }

		// -(BLUDeviceSensors)sensors;
		[Export ("sensors")]
		BLUDeviceSensors Sensors { get; }

		// -(BLUDeviceCapabilities)capabilities;
		[Export ("capabilities")]
		BLUDeviceCapabilities Capabilities { get; }
	}
}
