using System;
using Melvitix.Ios;
using CoreFoundation;
using Foundation;
using ObjCRuntime;
using UIKit;

namespace Melvitix.Ios {
	// @interface BLUAccelerometerSettings : NSObject <NSCoding, NSCopying, NSSecureCoding>
	[BaseType (typeof(NSObject))]
	interface BLUAccelerometerSettings : INSCoding, INSCopying, INSSecureCoding
	{
		// @property (assign, nonatomic) NSUInteger cutoff __attribute__((annotate("ios(11.0)")));
		[Export ("cutoff")]
		nuint Cutoff { get; set; }

		// @property (readonly, class, nonatomic, strong) BLUAccelerometerSettings *defaultSettings __attribute__((annotate("ios(11.0)")));
		[Static]
		[Export ("defaultSettings")]
		BLUAccelerometerSettings DefaultSettings { get; }

		// @property (assign, nonatomic, getter = isHighPassFilterEnabled) BOOL highPassFilterEnabled __attribute__((annotate("ios(11.0)")));
		[Export ("highPassFilterEnabled")]
		bool HighPassFilterEnabled { [Bind ("isHighPassFilterEnabled")] get; set; }

		// @property (assign, nonatomic) BLUMotionAxisEnabled motionAxisesEnables __attribute__((annotate("ios(11.0)")));
		[Export ("motionAxisesEnables", ArgumentSemantic.Assign)]
		BLUMotionAxisEnabled MotionAxisesEnables { get; set; }

		// @property (assign, nonatomic) NSUInteger motionDebounce __attribute__((annotate("ios(11.0)")));
		[Export ("motionDebounce")]
		nuint MotionDebounce { get; set; }

		// @property (assign, nonatomic) NSUInteger motionSensitivity __attribute__((annotate("ios(11.0)")));
		[Export ("motionSensitivity")]
		nuint MotionSensitivity { get; set; }

		// @property (assign, nonatomic, getter = isMotionThreasholdEnabled) BOOL motionThreasholdEnabled __attribute__((annotate("ios(11.0)")));
		[Export ("motionThreasholdEnabled")]
		bool MotionThreasholdEnabled { [Bind ("isMotionThreasholdEnabled")] get; set; }

		// @property (assign, nonatomic) NSUInteger rate __attribute__((annotate("ios(11.0)")));
		[Export ("rate")]
		nuint Rate { get; set; }

		// @property (assign, nonatomic) BLUMotionAxisEnabled transientAxisesEnables __attribute__((annotate("ios(11.0)")));
		[Export ("transientAxisesEnables", ArgumentSemantic.Assign)]
		BLUMotionAxisEnabled TransientAxisesEnables { get; set; }

		// @property (assign, nonatomic) NSUInteger transientDebounce __attribute__((annotate("ios(11.0)")));
		[Export ("transientDebounce")]
		nuint TransientDebounce { get; set; }

		// @property (assign, nonatomic) NSUInteger transientSensitivity __attribute__((annotate("ios(11.0)")));
		[Export ("transientSensitivity")]
		nuint TransientSensitivity { get; set; }

		// @property (assign, nonatomic, getter = isTransientThreasholdEnabled) BOOL transientThreasholdEnabled __attribute__((annotate("ios(11.0)")));
		[Export ("transientThreasholdEnabled")]
		bool TransientThreasholdEnabled { [Bind ("isTransientThreasholdEnabled")] get; set; }

		// -(instancetype _Nonnull)init __attribute__((annotate("ios(11.0)")));
		[Export ("init")]
		IntPtr Constructor ();

		// -(void)encodeWithCoder:(NSCoder * _Nonnull)encoder __attribute__((annotate("ios(11.0)")));
		[Export ("encodeWithCoder:")]
		void EncodeTo (NSCoder encoder);

		// -(nonnull instancetype)initWithCoder:(NSCoder * _Nonnull)decoder __attribute__((annotate("ios(11.0)"))) __attribute__((objc_designated_initializer));
		[Export ("initWithCoder:")]
		[DesignatedInitializer]
		IntPtr Constructor (NSCoder coder);

		// -(id _Nonnull)copyWithZone:(NSZone * _Nullable)zone __attribute__((annotate("ios(11.0)")));
		[Export ("copyWithZone:")]
		NSObject Copy (NSZone zone);
	}

	// @interface BLUBattery : NSObject
	[BaseType (typeof(NSObject))]
	interface BLUBattery
	{
		// @property (readonly, nonatomic) BLUBatteryType batteryType __attribute__((annotate("ios(11.0)")));
		[Export ("batteryType")]
		BLUBatteryType BatteryType { get; }

		// @property (readonly, nonatomic, copy) NSString * _Nonnull batteryTypeString __attribute__((annotate("ios(11.0)")));
		[Export ("batteryTypeString")]
		string BatteryTypeString { get; }

		// @property (readonly, nonatomic) float estimatedPercentRemaining __attribute__((annotate("ios(11.0)")));
		[Export ("estimatedPercentRemaining")]
		float EstimatedPercentRemaining { get; }

		// @property (readonly, nonatomic) float voltage __attribute__((annotate("ios(11.0)")));
		[Export ("voltage")]
		float Voltage { get; }

		// -(instancetype _Nonnull)init __attribute__((annotate("ios(11.0)")));
		[Export ("init")]
		IntPtr Constructor ();
	}
}
