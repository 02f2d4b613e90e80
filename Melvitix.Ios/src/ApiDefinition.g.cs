// Generator output the first commit lacks: the classes of the API-definition types that the other
// generated classes name (as base, property, parameter or block argument types). Each is made from
// its interface in the API definitions with the members that code here calls; the base classes
// also get the constructors their generated subclasses call, and BLUBattery, which the SDK hands
// out, the one the runtime makes the managed object of a native one with.
using System.ComponentModel;
using Foundation;
using ObjCRuntime;
using Messaging = ApiDefinition.Messaging;

namespace Melvitix.Ios {
	[Register ("BLUAccelerometerData", true)]
	public class BLUAccelerometerData : NSObject {
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static readonly NativeHandle class_ptr = Class.GetHandle ("BLUAccelerometerData");

		public override NativeHandle ClassHandle {
			get { return class_ptr; }
		}
	}

	[Register ("BLUAccelerometerSettings", true)]
	public class BLUAccelerometerSettings : NSObject, INSCoding, INSCopying, INSSecureCoding {
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static readonly NativeHandle class_ptr = Class.GetHandle ("BLUAccelerometerSettings");

		public override NativeHandle ClassHandle {
			get { return class_ptr; }
		}
	}

	[Register ("BLUBattery", true)]
	public class BLUBattery : NSObject {
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static readonly NativeHandle class_ptr = Class.GetHandle ("BLUBattery");

		public override NativeHandle ClassHandle {
			get { return class_ptr; }
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected internal BLUBattery (NativeHandle handle) : base (handle)
		{
			IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
		}

		// @property (readonly, nonatomic) float voltage;
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual float Voltage {
			[Export ("voltage")]
			get {
				if (IsDirectBinding)
					return Messaging.float_objc_msgSend (Handle, Selector.GetHandle ("voltage"));
				return Messaging.float_objc_msgSendSuper (SuperHandle, Selector.GetHandle ("voltage"));
			}
		}
	}

	[Register ("BLUBeacon", true)]
	public class BLUBeacon : NSObject, INSCopying, INSSecureCoding {
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static readonly NativeHandle class_ptr = Class.GetHandle ("BLUBeacon");

		public override NativeHandle ClassHandle {
			get { return class_ptr; }
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected BLUBeacon (NSObjectFlag t) : base (t)
		{
			IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected internal BLUBeacon (NativeHandle handle) : base (handle)
		{
			IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
		}
	}

	[Register ("BLUBeaconAdvancedSettings", true)]
	public class BLUBeaconAdvancedSettings : NSObject, INSCoding, INSCopying, INSSecureCoding {
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static readonly NativeHandle class_ptr = Class.GetHandle ("BLUBeaconAdvancedSettings");

		public override NativeHandle ClassHandle {
			get { return class_ptr; }
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected BLUBeaconAdvancedSettings (NSObjectFlag t) : base (t)
		{
			IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected internal BLUBeaconAdvancedSettings (NativeHandle handle) : base (handle)
		{
			IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
		}
	}

	[Register ("BLUBeaconConfiguration", true)]
	public class BLUBeaconConfiguration : NSObject, INSCoding, INSCopying, INSSecureCoding {
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static readonly NativeHandle class_ptr = Class.GetHandle ("BLUBeaconConfiguration");

		public override NativeHandle ClassHandle {
			get { return class_ptr; }
		}
	}

	[Register ("BLUContentManager", true)]
	public class BLUContentManager : NSObject {
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static readonly NativeHandle class_ptr = Class.GetHandle ("BLUContentManager");

		public override NativeHandle ClassHandle {
			get { return class_ptr; }
		}
	}

	[Register ("BLUDevice", true)]
	public class BLUDevice : NSObject, INSCoding, INSCopying, INSSecureCoding {
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static readonly NativeHandle class_ptr = Class.GetHandle ("BLUDevice");

		public override NativeHandle ClassHandle {
			get { return class_ptr; }
		}
	}

	[Register ("BLUFirmwareImage", true)]
	public class BLUFirmwareImage : NSObject {
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static readonly NativeHandle class_ptr = Class.GetHandle ("BLUFirmwareImage");

		public override NativeHandle ClassHandle {
			get { return class_ptr; }
		}
	}

	[Register ("BLUIBeaconEncryptionSettings", true)]
	public class BLUIBeaconEncryptionSettings : NSObject {
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static readonly NativeHandle class_ptr = Class.GetHandle ("BLUIBeaconEncryptionSettings");

		public override NativeHandle ClassHandle {
			get { return class_ptr; }
		}
	}

	[Register ("BLUSpan", true)]
	public class BLUSpan : NSObject, INSCoding, INSCopying, INSSecureCoding {
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static readonly NativeHandle class_ptr = Class.GetHandle ("BLUSpan");

		public override NativeHandle ClassHandle {
			get { return class_ptr; }
		}
	}

	[Register ("BLUTemperature", true)]
	public class BLUTemperature : NSObject {
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static readonly NativeHandle class_ptr = Class.GetHandle ("BLUTemperature");

		public override NativeHandle ClassHandle {
			get { return class_ptr; }
		}
	}
}
