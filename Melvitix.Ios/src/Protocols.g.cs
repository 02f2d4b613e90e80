// Generator output the first commit lacks: the protocol interfaces that the delegate models and their
// wrappers implement. A protocol's required methods are its members; the optional ones are reached
// through its _Extensions class.
using System;
using Foundation;
using ObjCRuntime;

namespace Melvitix.Ios {
	[Protocol (Name = "BLUBeaconManagerDelegate", WrapperType = typeof (BLUBeaconManagerDelegateWrapper))]
	public interface IBLUBeaconManagerDelegate : INativeObject, IDisposable {
	}

	[Protocol (Name = "BLUConfigurableBeaconDelegate", WrapperType = typeof (BLUConfigurableBeaconDelegateWrapper))]
	public interface IBLUConfigurableBeaconDelegate : INativeObject, IDisposable {
		[Export ("configurableBeaconDidConnect:")]
		void ConfigurableBeaconDidConnect (BLUConfigurableBeacon configurableBeacon);
	}

	[Protocol (Name = "BLUSEncryptedBeaconDelegate", WrapperType = typeof (BLUSEncryptedBeaconDelegateWrapper))]
	public interface IBLUSEncryptedBeaconDelegate : INativeObject, IDisposable {
		[Export ("sEncryptedBeaconDidDecodeAdvertisement:")]
		void SEncryptedBeaconDidDecodeAdvertisement (BLUSEncryptedBeacon sEncryptedBeacon);

		[Export ("sEncryptedBeacon:didFailToDecodeAdvertisementWithError:")]
		void SEncryptedBeacon (BLUSEncryptedBeacon sEncryptedBeacon, NSError error);
	}
}
