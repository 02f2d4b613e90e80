using System;
using System.Diagnostics.CodeAnalysis;
using Foundation;
using ObjCRuntime;
using CoreBluetooth;
using ExternalAccessory;


#nullable enable

namespace Melvitix.Ios {
	// @interface BLUEddystoneTLMBeacon : BLUBluetoothBeacon
	[BaseType (typeof(BLUBluetoothBeacon), Name="BLUEddystoneTLMBeacon")]
	interface BLUEddystoneTLMBeacon {
		// -(double)uptime;
		[Export ("uptime")]
		double Uptime { get; }

		// -(nullable BLUTemperature *)temperature;
		[NullAllowed, Export ("temperature", ArgumentSemantic.Assign)]
		BLUTemperature Temperature { get; }

		// -(NSUInteger)frameCount;
		[Export ("frameCount")]
		nuint FrameCount { get; }

		// -(nullable BLUBattery *)battery;
		[NullAllowed, Export ("battery", ArgumentSemantic.Assign)]
		BLUBattery Battery { get; }
	}

	// @interface BLUEddystoneUIDBeacon : BLUBluetoothBeacon
	[BaseType (typeof(BLUBluetoothBeacon), Name="BLUEddystoneUIDBeacon")]
	interface BLUEddystoneUIDBeacon {
		// -(instancetype _Nonnull)initWithIdentifier:(BLUEddystoneIdentifier * _Nonnull)identifier;
		[Export ("initWithIdentifier:")]
		NativeHandle Constructor (BLUEddystoneIdentifier identifier);

		// -(BLUEddystoneIdentifier * _Nonnull)identifier;
		[Export ("identifier")]
		BLUEddystoneIdentifier Identifier { get; }
	}

	// @interface BLUEddystoneURLBeacon : BLUBluetoothBeacon
	[BaseType (typeof(BLUBluetoothBeacon), Name="BLUEddystoneURLBeacon")]
	interface BLUEddystoneURLBeacon {
		// -(instancetype _Nonnull)initWithURL:(NSURL * _Nonnull)URL;
		[Export ("initWithURL:")]
		NativeHandle Constructor (NSUrl URL);

		// -(NSURL * _Nullable)URL;
		[NullAllowed, Export ("URL", ArgumentSemantic.Assign)]
		NSUrl URL { get; }
	}
}
