using System;
using CoreFoundation;
using CoreLocation;
using Foundation;
using ObjCRuntime;
namespace Melvitix.Ios
{
    // @interface BLUIBeacon : BLUBeacon
    [BaseType(typeof(BLUBeacon))]
    interface BLUIBeacon
    {
        // -(instancetype _Nonnull)initWithProximityUUID:(NSUUID * _Nonnull)proximityUUID major:(NSNumber * _Nonnull)major minor:(NSNumber * _Nonnull)minor;
        [Export("initWithProximityUUID:major:minor:")]
        IntPtr Constructor(NSUuid proximityUUID, NSNumber major, NSNumber minor);

        // -(void)enableIBeaconDecoding:(BOOL)enable withRotationKey:(NSData * _Nonnull)rotationKey identifierBitLength:(NSNumber * _Nonnull)identifierBitLength;
        [Export("enableIBeaconDecoding:withRotationKey:identifierBitLength:")]
        void EnableIBeaconDecoding(bool enable, NSData rotationKey, NSNumber identifierBitLength);

        // @property (readonly, nonatomic) double accuracy;
        [Export("accuracy")]
        double Accuracy { get; }

        // @property (readonly, nonatomic, getter = isDecoding) BOOL decoding;
        [Export("isDecoding")]
        bool Decoding { get; }

        // @property (readonly, nonatomic, strong) NSNumber * _Nonnull major;
        [Export("major")]
        NSNumber Major { get; }

        // @property (readonly, nonatomic, strong) NSNumber * _Nonnull minor;
        [Export("minor")]
        NSNumber Minor { get; }

        // @property (readonly, nonatomic, strong) NSUUID * _Nonnull proximityUUID;
        [Export("proximityUUID")]
        NSUuid ProximityUUID { get; }

        // @property (readonly, nonatomic, strong) NSNumber * _Nonnull rotationIdentifier;
        [Export("rotationIdentifier")]
        NSNumber RotationIdentifier { get; }

        // @property (readonly, nonatomic, strong) NSData * _Nonnull rotationKey;
        [Export("rotationKey")]
        NSData RotationKey { get; }
    }

    // @interface BLUFirmwareImage : NSObject
    [BaseType(typeof(NSObject))]
    [DisableDefaultCtor]
    interface BLUFirmwareImage
    {
        // -(NSString * _Nonnull)firmwareDescription;
        [Export("firmwareDescription")]
        string FirmwareDescription { get; }

        // +(BLUFirmwareImage * _Nullable)firmwareImageForData:(NSData * _Nonnull)firmwareData configurableBeacon:(BLUConfigurableBeacon * _Nonnull)configurableBeacon __attribute__((warn_unused_result));
        [Static]
        [Export("firmwareImageForData:configurableBeacon:")]
        [return: NullAllowed]
        BLUFirmwareImage FirmwareImageForData(NSData firmwareData, BLUConfigurableBeacon configurableBeacon);

        // +(NSArray<BLUFirmwareImage *> * _Nonnull)firmwareImagesForData:(NSData * _Nonnull)firmwareData configurableBeacon:(BLUConfigurableBeacon * _Nonnull)configurableBeacon __attribute__((warn_unused_result));
        [Static]
        [Export("firmwareImagesForData:configurableBeacon:")]
        [return: NullAllowed]
        BLUFirmwareImage[] FirmwareImagesForData(NSData firmwareData, BLUConfigurableBeacon configurableBeacon);

        // +(NSNumber * _Nullable)firmwareRevisionForData:(NSData * _Nonnull)firmwareData configurableBeacon:(BLUConfigurableBeacon * _Nonnull)configurableBeacon __attribute__((warn_unused_result));
        [Static]
        [Export("firmwareRevisionForData:configurableBeacon:")]
        [return: NullAllowed]
        NSNumber FirmwareRevisionForData(NSData firmwareData, BLUConfigurableBeacon configurableBeacon);

        // -(NSString * _Nonnull)firmwareName;
        [Export("firmwareName")]
        string FirmwareName { get; }

        // -(BOOL)isLoaderImage;
        [Export("isLoaderImage")]
        bool IsLoaderImage { get; }

        // -(NSNumber * _Nonnull)revisionNumber;
        [Export("revisionNumber")]
        NSNumber RevisionNumber { get; }

        // -(NSString * _Nonnull)revisionString;
        [Export("revisionString")]
        string RevisionString { get; }

        // -(NSNumber * _Nonnull)size;
        [Export("size")]
        NSNumber Size { get; }
    }
}
