using ApiDefinition;
using CoreFoundation;
using CoreGraphics;
using Foundation;
using ObjCRuntime;
namespace Melvitix.Ios {
	// @interface BLUBeacon : NSObject <NSCopying, NSSecureCoding>
	[BaseType(typeof(NSObject))]
	[DisableDefaultCtor]
	interface BLUBeacon : NSCopying, NSSecureCoding
	{
		// @property (readonly, getter = isVisible) BOOL visible;
		[Export("isVisible")]
		bool IsVisible { get; }

		// @property (nonatomic, strong) NSNumber * visibilityTimeoutInterval;
		[Export("visibilityTimeoutInterval", ArgumentSemantic.Strong)]
		NSNumber VisibilityTimeoutInterval { get; set; }

		// @property (readonly, nonatomic, strong) NSNumber * RSSI;
		[Export("RSSI")]
		NSNumber RSSI { get; }

		// @property (readonly, nonatomic, strong) NSDate * lastSeenDate;
		[Export("lastSeenDate")]
		NSDate LastSeenDate { get; }

		// @property (readonly, assign, nonatomic) BLUDistance distance;
		[Export("distance")]
		BLUDistance Distance { get; }
	}
}
