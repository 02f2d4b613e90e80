using ObjCRuntime;
using Foundation;
using UIKit;
using AVFoundation;
using CoreLocation;

namespace Melvitix.Ios {
	/// <summary>
	/// Binding definition that the Objective-C binding generator turns into a C# class wrapping the
	/// native settings object. Properties marked Copy hand native a copy, so changing the NSNumber
	/// or NSData passed in after assignment does not alter these settings. Enabled reads through
	/// the native isEnabled getter, so its Export and Bind names must match the header exactly or
	/// the lookup fails at run time. The static factories return native-built instances, and
	/// rotation fields left unset stay nil.
	/// </summary>
	[BaseType (typeof(NSObject))]
	interface BLUIBeaconEncryptionSettings
	{
		// @property (nonatomic, assign, getter=isEnabled) BOOL enabled;
		[Export ("enabled")]
		bool Enabled { [Bind ("isEnabled")] get; set; }

		// @property (readwrite, nonatomic, copy) NSNumber * rotationIdentifier;
		[Export ("rotationIdentifier", ArgumentSemantic.Copy)]
		NSNumber RotationIdentifier { get; set; }

		// @property (readwrite, nonatomic, copy) NSNumber * rotationIdentifierBitLength;
		[Export ("rotationIdentifierBitLength", ArgumentSemantic.Copy)]
		NSNumber RotationIdentifierBitLength { get; set; }

		// @property (readwrite, nonatomic, copy) NSData * rotationKey;
		[Export ("rotationKey", ArgumentSemantic.Copy)]
		NSData RotationKey { get; set; }

		// @property (readwrite, nonatomic, copy) NSDictionary * rotationList;
		[Export ("rotationList", ArgumentSemantic.Copy)]
		NSDictionary RotationList { get; set; }

		// @property (nonatomic, assign) BLUIBeaconRotationMode rotationMode;
		[Export ("rotationMode", ArgumentSemantic.Assign)]
		BLUIBeaconRotationMode RotationMode { get; set; }

		// +(NSData *)defaultKeyForIBeaconRotation;
		[Static]
		[Export ("defaultKeyForIBeaconRotation")]
		NSData DefaultKeyForIBeaconRotation { get; }

		// +(NSData *)randomKeyForIBeaconRotation;
		[Static]
		[Export ("randomKeyForIBeaconRotation")]
		NSData RandomKeyForIBeaconRotation { get; }

		// +(BLUIBeaconEncryptionSettings *)defaultSettings;
		[Static]
		[Export ("defaultSettings")]
		BLUIBeaconEncryptionSettings DefaultSettings ();

		// +(BLUIBeaconEncryptionSettings *)disabledSettings;
		[Static]
		[Export ("disabledSettings")]
		BLUIBeaconEncryptionSettings DisabledSettings ();

		// +(BLUIBeaconEncryptionSettings *)encryptionSettingsWithMajorRotationStartValue:(NSNumber *)majorStart minorRotationStartValue:(NSNumber *)minorStart increment:(NSNumber *)majorMinorIncrement rotationCount:(NSNumber *)rotationCount;
		[Static]
		[Export ("encryptionSettingsWithMajorRotationStartValue:minorRotationStartValue:increment:rotationCount:")]
		BLUIBeaconEncryptionSettings EncryptionSettingsWithMajorRotationStartValue (NSNumber majorStart, NSNumber minorStart, NSNumber majorMinorIncrement, NSNumber rotationCount);

		// +(BLUIBeaconEncryptionSettings *)encryptionSettingsWithRotationIdentifier:(NSNumber *)rotationIdentifier rotationIdentifierBitLength:(NSNumber *)rotationIdentifierBitLength rotationKey:(NSData *)rotationKey;
		[Static]
		[Export ("encryptionSettingsWithRotationIdentifier:rotationIdentifierBitLength:rotationKey:")]
		BLUIBeaconEncryptionSettings EncryptionSettingsWithRotationIdentifier (NSNumber rotationIdentifier, NSNumber rotationIdentifierBitLength, NSData rotationKey);
	}
}
