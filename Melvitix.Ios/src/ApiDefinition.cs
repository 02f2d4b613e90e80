using CoreData;
using Foundation;
using ObjCRuntime;
using System.Diagnostics.CodeAnalysis;
using UIKit;
using WebKit;

namespace Melvitix.Ios
{
    // @interface BLUBeaconConfiguration : NSObject <NSSecureCoding, NSCopying>
    [BaseType(typeof(NSObject), Name = "BLUBeaconConfiguration")]
    interface BLUBeaconConfiguration : INSCoding, INSCopying, INSSecureCoding
    {
        // @property (nonatomic, strong) BLUSBeacon * sBeacon;
        [Export("sBeacon", ArgumentSemantic.Strong)]
        BLUSBeacon SBeacon { get; set; }

        // @property (nonatomic, strong) BLUSLegacyBeacon * sLegacyBeacon;
        [Export("sLegacyBeacon", ArgumentSemantic.Strong)]
        BLUSLegacyBeacon SLegacyBeacon { get; set; }

        // @property (nonatomic, strong) BLUIBeacon * iBeacon;
        [Export("iBeacon", ArgumentSemantic.Strong)]
        BLUIBeacon IBeacon { get; set; }

        // @property (nonatomic, strong) BLUEddystoneURLBeacon * eddystoneURLBeacon;
        [Export("eddystoneURLBeacon", ArgumentSemantic.Strong)]
        BLUEddystoneURLBeacon EddystoneURLBeacon { get; set; }

        // @property (nonatomic, strong) BLUEddystoneUIDBeacon * eddystoneUIDBeacon;
        [Export("eddystoneUIDBeacon", ArgumentSemantic.Strong)]
        BLUEddystoneUIDBeacon EddystoneUIDBeacon { get; set; }

        // @property (nonatomic, strong) NSNumber * pairingRSSI;
        [Export("pairingRSSI", ArgumentSemantic.Strong)]
        NSNumber PairingRSSI { get; set; }

        // @property (nonatomic, strong) NSNumber * sleepTimeout;
        [Export("sleepTimeout", ArgumentSemantic.Strong)]
        NSNumber SleepTimeout { get; set; }

        // @property (nonatomic, strong) BLUBeaconEncryptionSettings * encryptionSettings;
        [Export("encryptionSettings", ArgumentSemantic.Strong)]
        BLUBeaconEncryptionSettings EncryptionSettings { get; set; }

        // @property (nonatomic, strong) BLUBeaconGlobalSettings * globalSettings;
        [Export("globalSettings", ArgumentSemantic.Strong)]
        BLUBeaconGlobalSettings GlobalSettings { get; set; }

        // @property (nonatomic, strong) BLUBeaconAdvancedSettings * sBeaconV2AdvancedSettings;
        [Export("sBeaconV2AdvancedSettings", ArgumentSemantic.Strong)]
        BLUBeaconAdvancedSettings SBeaconV2AdvancedSettings { get; set; }

        // @property (nonatomic, strong) BLUBeaconAdvancedSettings * sBeaconV1AdvancedSettings;
        [Export("sBeaconV1AdvancedSettings", ArgumentSemantic.Strong)]
        BLUBeaconAdvancedSettings SBeaconV1AdvancedSettings { get; set; }

        // @property (nonatomic, strong) BLUBeaconAdvancedSettings * iBeaconAdvancedSettings;
        [Export("iBeaconAdvancedSettings", ArgumentSemantic.Strong)]
        BLUBeaconAdvancedSettings IBeaconAdvancedSettings { get; set; }

        // @property (nonatomic, strong) BLUBeaconOptionalAdvancedSettings * motionBeaconAdvancedSettings;
        [Export("motionBeaconAdvancedSettings", ArgumentSemantic.Strong)]
        BLUBeaconOptionalAdvancedSettings MotionBeaconAdvancedSettings { get; set; }

        // @property (nonatomic, strong) BLUBeaconOptionalAdvancedSettings * lightSensorBeaconAdvancedSettings;
        [Export("lightSensorBeaconAdvancedSettings", ArgumentSemantic.Strong)]
        BLUBeaconOptionalAdvancedSettings LightSensorBeaconAdvancedSettings { get; set; }

        // @property (nonatomic, strong) BLUEddystoneBeaconAdvancedSettings * eddystoneBeaconUIDAdvancedSettings;
        [Export("eddystoneBeaconUIDAdvancedSettings", ArgumentSemantic.Strong)]
        BLUEddystoneBeaconAdvancedSettings EddystoneBeaconUIDAdvancedSettings { get; set; }

        // @property (nonatomic, strong) BLUEddystoneBeaconAdvancedSettings * eddystoneBeaconURLAdvancedSettings;
        [Export("eddystoneBeaconURLAdvancedSettings", ArgumentSemantic.Strong)]
        BLUEddystoneBeaconAdvancedSettings EddystoneBeaconURLAdvancedSettings { get; set; }

        // @property (nonatomic, strong) BLUEddystoneBeaconAdvancedSettings * eddystoneBeaconTLMAdvancedSettings;
        [Export("eddystoneBeaconTLMAdvancedSettings", ArgumentSemantic.Strong)]
        BLUEddystoneBeaconAdvancedSettings EddystoneBeaconTLMAdvancedSettings { get; set; }

        // +(nonnull instancetype)defaultConfiguration;
        [Static]
        [Export("defaultConfiguration")]
        BLUBeaconConfiguration DefaultConfiguration { get; }
    }
}
