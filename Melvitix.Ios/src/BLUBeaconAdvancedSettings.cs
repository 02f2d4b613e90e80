using ApiDefinition;
using CoreFoundation;
using CoreGraphics;
using Foundation;
using ObjCRuntime;
using System;
namespace Melvitix.Ios {

	// @interface BLUBeaconAdvancedSettings : NSObject <NSCoding,NSCopying,NSSecureCoding>
	[BaseType(typeof(NSObject))]
	interface BLUBeaconAdvancedSettings : NSCoding, NSCopying, NSSecureCoding
	{
		// @property (readonly, getter = isEnabled) BOOL enabled;
		[Export("isEnabled")]
		bool Enabled { get; }

		// @property (assign, nonatomic) double advertisementInterval;
		[Export("advertisementInterval")]
		double AdvertisementInterval { get; set; }

		// @property (assign, nonatomic) NSInteger transmissionPower;
		[Export("transmissionPower")]
		nint TransmissionPower { get; set; }

		// @property (assign, nonatomic) double energySavingAdvertisementInterval;
		[Export("energySavingAdvertisementInterval")]
		double EnergySavingAdvertisementInterval { get; set; }

		// @property (assign, nonatomic) NSInteger energySavingTransmissionPower;
		[Export("energySavingTransmissionPower")]
		nint EnergySavingTransmissionPower { get; set; }

		// +(BLUBeaconAdvancedSettings *)defaultAdvancedSettings;
		[Static]
		[Export("defaultAdvancedSettings")]
		BLUBeaconAdvancedSettings DefaultAdvancedSettings();
	}
}
