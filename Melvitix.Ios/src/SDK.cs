/*
 * Declares .NET iOS binding interfaces that map Objective-C selectors to C# members for a legacy
 * beacon, a minimum/maximum number range and a temperature reading. The binding generator turns
 * each Export into a native call and each Async into an added awaitable variant.
 */
using System;
using Foundation;
using ObjCRuntime;

namespace Melvitix.Ios {
	[BaseType (typeof(BLUConfigurableBeacon))]
	interface BLUSLegacyBeacon {
		/// <summary>
		/// NullAllowed lets callers pass null for the completion handler.
		/// </summary>
		[Export ("enableBeaconSleepMode:completion:")]
		[Async]
		void EnableBeaconSleepMode (bool enable, [NullAllowed] Action<NSError> completion);

		[Export ("setBeaconSleepTimeout:completion:")]
		[Async]
		void SetBeaconSleepTimeout (double timeInterval, [NullAllowed] Action<NSError> completion);

		/// <summary>
		/// This completion handler has no NullAllowed, so callers must supply one.
		/// </summary>
		[Export ("setDeviceTime:completion:")]
		[Async]
		void SetDeviceTime (double timeInterval, Action<bool, NSError> completion);

		[Export ("battery")]
		BLUBattery Battery { get; }

		[Export ("device")]
		BLUDevice Device { get; }

		[Export ("hasValidManufacturerData")]
		bool HasValidManufacturerData { get; }

		[Export ("identifier")]
		NSNumber Identifier { get; }

		[Export ("temperature")]
		BLUTemperature Temperature { get; }
	}

	[BaseType (typeof(NSObject), Name = "BLUSpan")]
	interface BLUSpan : NSCoding, NSCopying, NSSecureCoding {
		/// <summary>
		/// Returning NativeHandle binds this init selector as a C# constructor.
		/// </summary>
		[Export ("initWithMinimumValue:maximumValue:")]
		NativeHandle Constructor (NSNumber minimumValue, NSNumber maximumValue);

		[Export ("copyWithZone:")]
		NSObject Copy (NSZone zone);

		[Export ("encodeWithCoder:")]
		void EncodeTo (NSCoder encoder);

		[Export ("maximumValue")]
		NSNumber MaximumValue { get; }

		[Export ("minimumValue")]
		NSNumber MinimumValue { get; }
	}

	[BaseType (typeof(NSObject), Name = "BLUTemperature")]
	interface BLUTemperature {
		[Export ("degreesCelsius")]
		float DegreesCelsius { get; }

		[Export ("degreesFahrenheit")]
		float DegreesFahrenheit { get; }
	}
}
