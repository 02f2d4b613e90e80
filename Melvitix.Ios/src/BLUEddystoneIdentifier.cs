using ObjCRuntime;
using Foundation;
using CoreFoundation;
using CoreGraphics;
using CoreLocation;
using CoreAnimation;
using AVFoundation;

namespace Melvitix.Ios{
	// @interface BLUEddystoneIdentifier : NSObject <NSSecureCoding, NSCopying>
	[BaseType (typeof(NSObject))]
	interface BLUEddystoneIdentifier : INSCoding, INSCopying, INSSecureCoding
	{
		// -(id)initWithNamespaceIdentifier:(NSData * __nonnull)namespaceIdentifer instanceIdentifier:(NSData * __nonnull)instanceIdentifier __attribute__((availability(ios, introduced=8.0)));
		[Export ("initWithNamespaceIdentifier:instanceIdentifier:")]
		NativeHandle Constructor (NSData namespaceIdentifer, NSData instanceIdentifier);

		// -(id)initWithUUID:(NSUUID * __nonnull)UUID __attribute__((availability(ios, introduced=8.0)));
		[Export ("initWithUUID:")]
		NativeHandle Constructor (NSUuid UUID);

		// -(NSUUID *)UUID __attribute__((availability(ios, introduced=8.0)));
		[Export ("UUID")]
		NSUuid UUID { get; }

		// -(NSData *)namespaceIdentifier __attribute__((availability(ios, introduced=8.0)));
		[Export ("namespaceIdentifier")]
		NSData NamespaceIdentifier { get; }

		// -(NSData *)instanceIdentifier __attribute__((availability(ios, introduced=8.0)));
		[Export ("instanceIdentifier")]
		NSData InstanceIdentifier { get; }
	}
}
