// The native enums the generated classes pass, which the first commit lacks; their underlying types
// are the ones the generated calls cast them to. Their named values are the SDK's and are not known
// here, so none is named.
using System;

namespace Melvitix.Ios {
	public enum BLUDistance : ulong {
	}

	public enum BLUBeaconEncryptionSyncMode : long {
	}

	public enum BLUConfigurableBeaconConnectionState : ulong {
	}

	[Flags]
	public enum BLUBeaconConfigurationOptions : ulong {
	}

	public enum BLULightSensorSensivity : byte {
	}
}
