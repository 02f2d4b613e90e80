/*
 * Exposes the native Objective-C class BLUBeaconGlobalSettings to C# by turning each constructor,
 * method and property into an Objective-C message sent to the wrapped native object. Every
 * instance member checks IsDirectBinding, which the constructors set. When it is true, the
 * selector goes to this object's Handle. When it is false, the selector goes to SuperHandle, so
 * the native implementation runs instead of dispatching back into a managed override. The static
 * DefaultGlobalSettings property is sent to the class handle rather than to an instance, and the
 * three double properties are read and written through getter and setter selector pairs.
 */
using System.ComponentModel;
using ApiDefinition;
using Foundation;
using ObjCRuntime;

namespace Melvitix.Ios
{
    /// <summary>
    /// The Register name ties this managed type to the native class of the same name, so wrappers
    /// created from native handles come back as this type.
    /// </summary>
    [Register("BLUBeaconGlobalSettings", true)]
    public unsafe class BLUBeaconGlobalSettings : NSObject, INSCoding, INSCopying, INSSecureCoding
    {
        /// <summary>
        /// Looked up once, when the type is initialised, from the Objective-C runtime by class
        /// name. It is shared by ClassHandle and by the class-level message in
        /// DefaultGlobalSettings.
        /// </summary>
        [BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        static readonly NativeHandle class_ptr = Class.GetHandle("BLUBeaconGlobalSettings");

        /// <summary>
        /// Tells the runtime which native class to allocate when a managed instance is created, so
        /// subclasses inherit this class rather than plain NSObject.
        /// </summary>
        public override NativeHandle ClassHandle => class_ptr;
        [Export("init")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        public BLUBeaconGlobalSettings() : base(NSObjectFlag.Empty)
        {
            // True only when the runtime type is declared in the same assembly as Messaging. A
            // subclass from another assembly gets false and takes the msgSendSuper path below.
            IsDirectBinding = GetType().Assembly == Messaging.this_assembly;
            if (IsDirectBinding)
            {
                // base(NSObjectFlag.Empty) skipped the default initialisation, so init is sent
                // here and its returned pointer becomes this wrapper's handle.
                InitializeHandle(Messaging.IntPtr_objc_msgSend(this.Handle, Selector.GetHandle("init")), "init");
            }
            else
            {
                InitializeHandle(Messaging.IntPtr_objc_msgSendSuper(this.SuperHandle, Selector.GetHandle("init")), "init");
            }
        }

        /// <summary>
        /// The coder's handle is passed straight to initWithCoder: to decode the native state. A
        /// null coder fails when coder.Handle is read, before any message is sent.
        /// </summary>
        [Export("initWithCoder:")]
        [DesignatedInitializer]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        public BLUBeaconGlobalSettings(NSCoder coder) : base(NSObjectFlag.Empty)
        {
            IsDirectBinding = GetType().Assembly == Messaging.this_assembly;
            if (IsDirectBinding)
            {
                InitializeHandle(Messaging.IntPtr_objc_msgSend_IntPtr(this.Handle, Selector.GetHandle("initWithCoder:"), coder.Handle), "initWithCoder:");
            }
            else
            {
                InitializeHandle(Messaging.IntPtr_objc_msgSendSuper_IntPtr(this.SuperHandle, Selector.GetHandle("initWithCoder:"), coder.Handle), "initWithCoder:");
            }
        }

        /// <summary>
        /// Leaves the handle uninitialised so that a subclass constructor can send its own init
        /// selector.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        protected BLUBeaconGlobalSettings(NSObjectFlag t) : base(t)
        {
            IsDirectBinding = GetType().Assembly == Messaging.this_assembly;
        }

        /// <summary>
        /// Wraps a native object that already exists, for example the objects returned through
        /// Runtime.GetNSObject, without sending any init message.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        protected internal BLUBeaconGlobalSettings(NativeHandle handle) : base(handle)
        {
            IsDirectBinding = GetType().Assembly == Messaging.this_assembly;
        }

        [Export("copyWithZone:")]
        [Preserve(Conditional = true)]
        [BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        public virtual NSObject Copy(NSZone zone)
        {
            // The handle it returns is discarded. The call only makes a null zone throw
            // ArgumentNullException before the copy message is sent.
            zone.GetNonNullHandle(nameof(zone));
            if (IsDirectBinding)
            {
                // The native copy comes back as a raw handle, and GetNSObject turns it into a
                // managed object typed only as NSObject.
                return Runtime.GetNSObject(Messaging.NativeHandle_objc_msgSend_NativeHandle(this.Handle, Selector.GetHandle("copyWithZone:"), zone.Handle));
            }
            else
            {
                return Runtime.GetNSObject(Messaging.NativeHandle_objc_msgSendSuper_NativeHandle(this.SuperHandle, Selector.GetHandle("copyWithZone:"), zone.Handle));
            }
        }

        [Export("encodeWithCoder:")]
        [Preserve(Conditional = true)]
        [BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        public virtual void EncodeTo(NSCoder encoder)
        {
            if (IsDirectBinding)
            {
                // encoder is null-checked while the arguments are evaluated, so a null encoder
                // throws before encodeWithCoder: reaches the native side.
                Messaging.void_objc_msgSend_NativeHandle(this.Handle, Selector.GetHandle("encodeWithCoder:"), encoder.GetNonNullHandle(nameof(encoder)));
            }
            else
            {
                Messaging.void_objc_msgSendSuper_NativeHandle(this.SuperHandle, Selector.GetHandle("encodeWithCoder:"), encoder.GetNonNullHandle(nameof(encoder)));
            }
        }

        [BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        public static BLUBeaconGlobalSettings DefaultGlobalSettings
        {
            [Export("defaultGlobalSettings")]
            get
            {
                // The receiver is class_ptr rather than an instance, so there is no
                // IsDirectBinding branch. The native result is wrapped as BLUBeaconGlobalSettings.
                return Runtime.GetNSObject<BLUBeaconGlobalSettings>(Messaging.NativeHandle_objc_msgSend(class_ptr, Selector.GetHandle("defaultGlobalSettings")));
            }
        }

        [BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        public virtual double DisconnectAdvertisementInterval
        {
            [Export("disconnectAdvertisementInterval")]
            get
            {
                // The getter and setter each repeat the direct-or-super choice, so an override in
                // a managed subclass can still call base to reach the native accessor.
                if (IsDirectBinding)
                {
                    return Messaging.Double_objc_msgSend(this.Handle, Selector.GetHandle("disconnectAdvertisementInterval"));
                }
                else
                {
                    return Messaging.Double_objc_msgSendSuper(this.SuperHandle, Selector.GetHandle("disconnectAdvertisementInterval"));
                }
            }

            [Export("setDisconnectAdvertisementInterval:")]
            set
            {
                if (IsDirectBinding)
                {
                    // value is forwarded unchanged, and no range or sign check is made on the
                    // managed side.
                    Messaging.void_objc_msgSend_Double(this.Handle, Selector.GetHandle("setDisconnectAdvertisementInterval:"), value);
                }
                else
                {
                    Messaging.void_objc_msgSendSuper_Double(this.SuperHandle, Selector.GetHandle("setDisconnectAdvertisementInterval:"), value);
                }
            }
        }

        [BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        public virtual double DisconnectAdvertisementIntervalTimeout
        {
            [Export("disconnectAdvertisementIntervalTimeout")]
            get
            {
                if (IsDirectBinding)
                {
                    // This is read through its own selector, independent of
                    // DisconnectAdvertisementInterval, and the two values are not linked in
                    // managed code.
                    return Messaging.Double_objc_msgSend(this.Handle, Selector.GetHandle("disconnectAdvertisementIntervalTimeout"));
                }
                else
                {
                    return Messaging.Double_objc_msgSendSuper(this.SuperHandle, Selector.GetHandle("disconnectAdvertisementIntervalTimeout"));
                }
            }

            [Export("setDisconnectAdvertisementIntervalTimeout:")]
            set
            {
                if (IsDirectBinding)
                {
                    Messaging.void_objc_msgSend_Double(this.Handle, Selector.GetHandle("setDisconnectAdvertisementIntervalTimeout:"), value);
                }
                else
                {
                    Messaging.void_objc_msgSendSuper_Double(this.SuperHandle, Selector.GetHandle("setDisconnectAdvertisementIntervalTimeout:"), value);
                }
            }
        }

        [BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        public virtual double EnergySavingTimeout
        {
            [Export("energySavingTimeout")]
            get
            {
                if (IsDirectBinding)
                {
                    // Like the other double properties, this returns whatever the native getter
                    // reports, with no conversion or caching in the wrapper.
                    return Messaging.Double_objc_msgSend(this.Handle, Selector.GetHandle("energySavingTimeout"));
                }
                else
                {
                    return Messaging.Double_objc_msgSendSuper(this.SuperHandle, Selector.GetHandle("energySavingTimeout"));
                }
            }

            [Export("setEnergySavingTimeout:")]
            set
            {
                if (IsDirectBinding)
                {
                    // Setting the value sends setEnergySavingTimeout: straight away, so the native
                    // object holds the only copy of the value.
                    Messaging.void_objc_msgSend_Double(this.Handle, Selector.GetHandle("setEnergySavingTimeout:"), value);
                }
                else
                {
                    Messaging.void_objc_msgSendSuper_Double(this.SuperHandle, Selector.GetHandle("setEnergySavingTimeout:"), value);
                }
            }
        }
    }
}
