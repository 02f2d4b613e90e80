/*
 * Wraps a native Objective-C filter object so managed code can read and set its criteria: battery
 * percentage, voltage, signal-strength and temperature spans, a distance value, and lists of
 * identifiers, numbers, URLs and UUIDs. Each property accessor and the copy method sends one
 * Objective-C message through the Messaging helpers. Each chooses between objc_msgSend on Handle
 * and objc_msgSendSuper on SuperHandle by IsDirectBinding, which every constructor sets before any
 * message can be sent. Getters turn the returned native handle into a managed wrapper or array,
 * while array setters build a temporary NSArray, pass its handle and dispose of it afterwards. No
 * filter value is held in managed fields, so every read goes to the native object.
 */
using ObjCRuntime;
using System;
using System.ComponentModel;
using Foundation;
using CoreFoundation;
using Melvitix.Ios;
namespace Melvitix.Ios
{
    /// <summary>
    /// The Register name ties this managed type to the native class of the same name. The same
    /// string is used for class_ptr, so both must change together if the native class is renamed.
    /// </summary>
    [Foundation.Register("BLUBeaconFilter", true)]
    public unsafe class BLUBeaconFilter : NSObject, INSCopying
    {
        /// <summary>
        /// The runtime uses this handle to know which native class to allocate and message. It
        /// returns the value resolved once in class_ptr rather than looking it up on each access.
        /// </summary>
        public override NativeHandle ClassHandle
        {
            get { return class_ptr; }
        }

        /// <summary>
        /// Allocate a new instance of <see cref="Melvitix.Ios.BLUBeaconFilter" /> and initialize the object with the selector 'init'.
        /// </summary>
        /// <remarks>
        ///     This constructor will result in the instantiation of two objects:
        ///       <para>
        ///         1. a 'native' instance of the Objective-C class. 
        ///       </para>
        ///       <para>
        ///         2. a 'managed' instance of the C# class that wraps the 'native' class.
        ///       </para></remarks>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Export("init")]
        [BindingImpl(ObjCRuntime.BindingImplOptions.GeneratedCode | ObjCRuntime.BindingImplOptions.Optimizable)]
        public BLUBeaconFilter() : base(NSObjectFlag.Empty)
        {
            // This is true only when the object's runtime type is declared in the same assembly as
            // the Messaging helpers. For a managed subclass from another assembly it is false, and
            // calls are then sent to the superclass implementation so that they do not route back
            // into the subclass's own exported overrides.
            IsDirectBinding = GetType().Assembly == ApiDefinition.Messaging.this_assembly;
            if (IsDirectBinding)
            {
                // The base constructor with NSObjectFlag.Empty only allocates, so "init" must be
                // sent here before the object can be used. InitializeHandle takes the handle that
                // init returns, which may differ from the allocated one, and records it as this
                // wrapper's Handle.
                InitializeHandle(ApiDefinition.Messaging.IntPtr_objc_msgSend(Handle, Selector.GetHandle("init")), "init");
            }
            else
            {
                // For a subclass from another assembly, "init" goes to the superclass through
                // SuperHandle. This runs the native initializer and not a subclass override of
                // init.
                InitializeHandle(ApiDefinition.Messaging.IntPtr_objc_msgSendSuper(SuperHandle, Selector.GetHandle("init")), "init");
            }
        }

        /// <summary>
        /// Constructor to call on derived classes to skip initialization and merely allocate the object.
        /// </summary>
        /// <param name="t">A NSObjectFlag value.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [BindingImpl(ObjCRuntime.BindingImplOptions.GeneratedCode | ObjCRuntime.BindingImplOptions.Optimizable)]
        protected BLUBeaconFilter(NSObjectFlag t) : base(t)
        {
            // This constructor allocates without sending "init", so a derived class must run its
            // own initializer afterwards. It still sets IsDirectBinding because every later
            // message depends on it.
            IsDirectBinding = GetType().Assembly == ApiDefinition.Messaging.this_assembly;
        }

        /// <summary>
        /// Constructor used to create the managed representation of a pre-existing native object.
        /// </summary>
        /// <param name="handle">A native handle to the pre-existing instance of the object.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [BindingImpl(ObjCRuntime.BindingImplOptions.GeneratedCode | ObjCRuntime.BindingImplOptions.Optimizable)]
        protected internal BLUBeaconFilter(NativeHandle handle) : base(handle)
        {
            // Used when the runtime wraps a native object that already exists, for example one
            // returned from a getter or from copyWithZone:. No init is sent because the native
            // object is already initialized.
            IsDirectBinding = GetType().Assembly == ApiDefinition.Messaging.this_assembly;
        }

        /// <summary>
        /// Implements INSCopying by forwarding to the native copyWithZone:. The result is a
        /// separate native object wrapped by the runtime, typed as NSObject, so callers cast it to
        /// BLUBeaconFilter themselves.
        /// </summary>
        [Export("copyWithZone:")]
        [BindingImpl(ObjCRuntime.BindingImplOptions.GeneratedCode | ObjCRuntime.BindingImplOptions.Optimizable)]
        [Preserve(Conditional = true)]
        public virtual NSObject Copy(NSZone zone)
        {
            // The zone is passed on as zone.Handle, so a null zone is rejected here before any
            // native call is made.
            if (zone == null)
                throw new ArgumentNullException("zone");

            // Every accessor below repeats this same branch. The direct path messages Handle, and
            // the other path messages SuperHandle, for the reason given at the constructor.
            if (IsDirectBinding)
            {
                // Runtime.GetNSObject looks up or creates the managed wrapper for the returned
                // handle, which may use the NativeHandle constructor above.
                return Runtime.GetNSObject(ApiDefinition.Messaging.NativeHandle_objc_msgSend_NativeHandle(this.Handle, Selector.GetHandle("copyWithZone:"), zone.Handle));
            }
            else
            {
                return Runtime.GetNSObject(ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper_NativeHandle(this.SuperHandle, Selector.GetHandle("copyWithZone:"), zone.Handle));
            }
        }

        /// <summary>The span of percentages used by the beacon filter.</summary>
        /// <value>A <see cref="Melvitix.Ios.BLUSpan" /> instance that can be used to set or retrieve the span of battery percentages used by the beacon filter.</value>
        [BindingImpl(ObjCRuntime.BindingImplOptions.GeneratedCode | ObjCRuntime.BindingImplOptions.Optimizable)]
        public virtual BLUSpan BatteryPercentageSpan
        {
            // Copy semantics mean the native setter stores its own copy of the span. A span
            // changed after assignment does not affect the filter unless it is assigned again, and
            // the getter may return a different wrapper each time.
            [Export("batteryPercentageSpan", ArgumentSemantic.Copy)]
            get
            {
                BLUSpan ret;
                if (IsDirectBinding)
                {
                    // Runtime.GetNSObject yields null when the native property is nil, so callers
                    // must allow for a null span.
                    ret = Runtime.GetNSObject<BLUSpan>(ApiDefinition.Messaging.NativeHandle_objc_msgSend(this.Handle, Selector.GetHandle("batteryPercentageSpan")));
                }
                else
                {
                    ret = Runtime.GetNSObject<BLUSpan>(ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper(this.SuperHandle, Selector.GetHandle("batteryPercentageSpan")));
                }
                return ret;
            }

            // The setter passes only the span's handle, so the managed BLUSpan stays owned by the
            // caller and is not disposed here.
            [Export("setBatteryPercentageSpan:", ArgumentSemantic.Copy)]
            set
            {
                // GetHandle on a null reference gives a zero handle, so assigning null sends nil
                // and clears this criterion on the native side.
                var nativeValue = value.GetHandle();
                if (IsDirectBinding)
                {
                    ApiDefinition.Messaging.void_objc_msgSend_NativeHandle(this.Handle, Selector.GetHandle("setBatteryPercentageSpan:"), nativeValue);
                }
                else
                {
                    ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle(this.SuperHandle, Selector.GetHandle("setBatteryPercentageSpan:"), nativeValue);
                }
            }
        }

        /// <summary>The span of voltages used by the beacon filter.</summary>
        /// <value>A <see cref="Melvitix.Ios.BLUSpan" /> instance that can be used to set or retrieve the span of battery voltages used by the beacon filter.</value>
        [BindingImpl(ObjCRuntime.BindingImplOptions.GeneratedCode | ObjCRuntime.BindingImplOptions.Optimizable)]
        public virtual BLUSpan BatteryVoltageSpan
        {
            // Same pattern as BatteryPercentageSpan: a copied span that may be null when read and
            // may be cleared with null.
            [Export("batteryVoltageSpan", ArgumentSemantic.Copy)]
            get
            {
                BLUSpan ret;
                if (IsDirectBinding)
                {
                    ret = Runtime.GetNSObject<BLUSpan>(ApiDefinition.Messaging.NativeHandle_objc_msgSend(this.Handle, Selector.GetHandle("batteryVoltageSpan")));
                }
                else
                {
                    ret = Runtime.GetNSObject<BLUSpan>(ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper(this.SuperHandle, Selector.GetHandle("batteryVoltageSpan")));
                }
                return ret;
            }

            [Export("setBatteryVoltageSpan:", ArgumentSemantic.Copy)]
            set
            {
                // The handle is taken once before the branch, so both message paths send the same
                // value.
                var nativeValue = value.GetHandle();
                if (IsDirectBinding)
                {
                    ApiDefinition.Messaging.void_objc_msgSend_NativeHandle(this.Handle, Selector.GetHandle("setBatteryVoltageSpan:"), nativeValue);
                }
                else
                {
                    ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle(this.SuperHandle, Selector.GetHandle("setBatteryVoltageSpan:"), nativeValue);
                }
            }
        }

        /// <summary>The distance used by the beacon filter.</summary>
        /// <value>A <see cref="Melvitix.Ios.BLUDistance" /> constant that can be used to set or retrieve the distance used by the beacon filter.</value>
        [BindingImpl(ObjCRuntime.BindingImplOptions.GeneratedCode | ObjCRuntime.BindingImplOptions.Optimizable)]
        public virtual BLUDistance Distance
        {
            // Assign semantics fit here because distance is a plain integer value, not an object,
            // so nothing is copied or retained.
            [Export("distance", ArgumentSemantic.Assign)]
            get
            {
                BLUDistance ret;
                if (IsDirectBinding)
                {
                    // The native value arrives as an unsigned native integer and is widened
                    // through ulong before becoming a BLUDistance. A number with no matching enum
                    // member is still returned unchanged as that number.
                    ret = (BLUDistance)(ulong)ApiDefinition.Messaging.UIntPtr_objc_msgSend(this.Handle, Selector.GetHandle("distance"));
                }
                else
                {
                    ret = (BLUDistance)(ulong)ApiDefinition.Messaging.UIntPtr_objc_msgSendSuper(this.SuperHandle, Selector.GetHandle("distance"));
                }
                return ret;
            }

            [Export("setDistance:", ArgumentSemantic.Assign)]
            set
            {
                if (IsDirectBinding)
                {
                    // The reverse conversion: the enum goes through ulong to nuint, matching the
                    // native unsigned integer parameter of setDistance:.
                    ApiDefinition.Messaging.void_objc_msgSend_UIntPtr(this.Handle, Selector.GetHandle("setDistance:"), (nuint)(ulong)value);
                }
                else
                {
                    ApiDefinition.Messaging.void_objc_msgSendSuper_UIntPtr(this.SuperHandle, Selector.GetHandle("setDistance:"), (nuint)(ulong)value);
                }
            }
        }

        /// <summary>An array of instance identifiers used by the beacon filter.</summary>
        /// <value>A <see cref="T:Foundation.NSData" /> array of Eddystone Instance Identifiers.</value>
        [BindingImpl(ObjCRuntime.BindingImplOptions.GeneratedCode | ObjCRuntime.BindingImplOptions.Optimizable)]
        public virtual NSData[] EddystoneInstanceIdentifiers
        {
            // Each read builds a new managed array from the native array, so changing its elements
            // does not change the filter.
            [Export("eddystoneInstanceIdentifiers", ArgumentSemantic.Copy)]
            get
            {
                NSData[] ret;
                if (IsDirectBinding)
                {
                    // CFArray.ArrayFromHandle turns each element of the returned native array into
                    // an NSData wrapper. It yields null when the native property is nil, so a null
                    // result and an empty array are distinct cases.
                    ret = CFArray.ArrayFromHandle<NSData>(ApiDefinition.Messaging.NativeHandle_objc_msgSend(this.Handle, Selector.GetHandle("eddystoneInstanceIdentifiers")));
                }
                else
                {
                    ret = CFArray.ArrayFromHandle<NSData>(ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper(this.SuperHandle, Selector.GetHandle("eddystoneInstanceIdentifiers")));
                }
                return ret;
            }

            // Copy semantics mean the native side keeps its own array. This is what lets the
            // setter dispose of the temporary NSArray straight after the call.
            [Export("setEddystoneInstanceIdentifiers:", ArgumentSemantic.Copy)]
            set
            {
                // A null managed array stays null, and nsa.GetHandle() below then sends nil. An
                // empty array becomes an empty NSArray instead, which is a different value on the
                // native side.
                var nsa = value is null ? null : NSArray.FromNSObjects<NSData>(value);
                if (IsDirectBinding)
                {
                    // The NSArray's handle must remain valid for the duration of this call, so
                    // disposal waits until after the branch.
                    ApiDefinition.Messaging.void_objc_msgSend_NativeHandle(this.Handle, Selector.GetHandle("setEddystoneInstanceIdentifiers:"), nsa.GetHandle());
                }
                else
                {
                    ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle(this.SuperHandle, Selector.GetHandle("setEddystoneInstanceIdentifiers:"), nsa.GetHandle());
                }
                // Disposing releases only the temporary managed wrapper's reference to the
                // NSArray. The null-conditional operator covers the case where null was assigned
                // and no array was built.
                nsa?.Dispose();
            }
        }

        /// <summary>An array of namespace identifiers used by the beacon filter.</summary>
        /// <value>A <see cref="T:Foundation.NSData" /> array of Eddystone Namespace Identifiers.</value>
        [BindingImpl(ObjCRuntime.BindingImplOptions.GeneratedCode | ObjCRuntime.BindingImplOptions.Optimizable)]
        public virtual NSData[] EddystoneNamespaceIdentifiers
        {
            // Same pattern as EddystoneInstanceIdentifiers: each read returns a new array of
            // NSData, or null when the native value is nil.
            [Export("eddystoneNamespaceIdentifiers", ArgumentSemantic.Copy)]
            get
            {
                NSData[] ret;
                if (IsDirectBinding)
                {
                    ret = CFArray.ArrayFromHandle<NSData>(ApiDefinition.Messaging.NativeHandle_objc_msgSend(this.Handle, Selector.GetHandle("eddystoneNamespaceIdentifiers")));
                }
                else
                {
                    ret = CFArray.ArrayFromHandle<NSData>(ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper(this.SuperHandle, Selector.GetHandle("eddystoneNamespaceIdentifiers")));
                }
                return ret;
            }

            [Export("setEddystoneNamespaceIdentifiers:", ArgumentSemantic.Copy)]
            set
            {
                // As with the instance identifiers, null is kept as null so that nil is sent,
                // while an empty managed array is sent as an empty NSArray.
                var nsa = value is null ? null : NSArray.FromNSObjects<NSData>(value);
                if (IsDirectBinding)
                {
                    ApiDefinition.Messaging.void_objc_msgSend_NativeHandle(this.Handle, Selector.GetHandle("setEddystoneNamespaceIdentifiers:"), nsa.GetHandle());
                }
                else
                {
                    ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle(this.SuperHandle, Selector.GetHandle("setEddystoneNamespaceIdentifiers:"), nsa.GetHandle());
                }
                // Releases the temporary array only after the native setter has stored its own
                // copy.
                nsa?.Dispose();
            }
        }

        /// <summary>The span of signal strengths used by the beacon filter.</summary>
        /// <value>A <see cref="Melvitix.Ios.BLUSpan" /> instance that can be used to set or retrieve the span of signal strengths used by the beacon filter.</value>
        [BindingImpl(ObjCRuntime.BindingImplOptions.GeneratedCode | ObjCRuntime.BindingImplOptions.Optimizable)]
        public virtual BLUSpan RssiSpan
        {
            // Signal-strength span, read and written like the battery spans: copied on set,
            // possibly null on read, and cleared by assigning null.
            [Export("rssiSpan", ArgumentSemantic.Copy)]
            get
            {
                BLUSpan ret;
                if (IsDirectBinding)
                {
                    ret = Runtime.GetNSObject<BLUSpan>(ApiDefinition.Messaging.NativeHandle_objc_msgSend(this.Handle, Selector.GetHandle("rssiSpan")));
                }
                else
                {
                    ret = Runtime.GetNSObject<BLUSpan>(ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper(this.SuperHandle, Selector.GetHandle("rssiSpan")));
                }
                return ret;
            }

            [Export("setRssiSpan:", ArgumentSemantic.Copy)]
            set
            {
                // A null span gives a zero handle here, which clears the native value.
                var nativeValue = value.GetHandle();
                if (IsDirectBinding)
                {
                    ApiDefinition.Messaging.void_objc_msgSend_NativeHandle(this.Handle, Selector.GetHandle("setRssiSpan:"), nativeValue);
                }
                else
                {
                    ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle(this.SuperHandle, Selector.GetHandle("setRssiSpan:"), nativeValue);
                }
            }
        }

        /// <summary>The s-beacon IDs used by the beacon filter.</summary>
        /// <value>A <see cref="T:Foundation.NSNumber" /> array of s-beacon IDs.</value>
        [BindingImpl(ObjCRuntime.BindingImplOptions.GeneratedCode | ObjCRuntime.BindingImplOptions.Optimizable)]
        public virtual NSNumber[] SBeaconIds
        {
            // Read as an array of NSNumber wrappers built anew on each access, or null when the
            // native value is nil. The element type carries no numeric range checks on the managed
            // side.
            [Export("sBeaconIds", ArgumentSemantic.Copy)]
            get
            {
                NSNumber[] ret;
                if (IsDirectBinding)
                {
                    ret = CFArray.ArrayFromHandle<NSNumber>(ApiDefinition.Messaging.NativeHandle_objc_msgSend(this.Handle, Selector.GetHandle("sBeaconIds")));
                }
                else
                {
                    ret = CFArray.ArrayFromHandle<NSNumber>(ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper(this.SuperHandle, Selector.GetHandle("sBeaconIds")));
                }
                return ret;
            }

            [Export("setSBeaconIds:", ArgumentSemantic.Copy)]
            set
            {
                // Each NSNumber element is placed into a temporary NSArray, with null mapped to
                // nil as in the other array setters.
                var nsa = value is null ? null : NSArray.FromNSObjects<NSNumber>(value);
                if (IsDirectBinding)
                {
                    ApiDefinition.Messaging.void_objc_msgSend_NativeHandle(this.Handle, Selector.GetHandle("setSBeaconIds:"), nsa.GetHandle());
                }
                else
                {
                    ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle(this.SuperHandle, Selector.GetHandle("setSBeaconIds:"), nsa.GetHandle());
                }
                // The temporary array is disposed of after the setter returns, with the same
                // ordering as the other array setters.
                nsa?.Dispose();
            }
        }

        /// <summary>The temperature span (in degrees Celsius) used by the beacon filter.</summary>
        /// <value>A <see cref="Melvitix.Ios.BLUSpan" /> instance that can be used to set or retrieve the span of temperatures in degrees Celsius used by the beacon filter.</value>
        [BindingImpl(ObjCRuntime.BindingImplOptions.GeneratedCode | ObjCRuntime.BindingImplOptions.Optimizable)]
        public virtual BLUSpan TemperatureCelsiusSpan
        {
            // Celsius span, handled like the other BLUSpan properties. Its value is independent of
            // TemperatureFahrenheitSpan here, as no conversion or syncing between the two happens
            // in managed code.
            [Export("temperatureCelsiusSpan", ArgumentSemantic.Copy)]
            get
            {
                BLUSpan ret;
                if (IsDirectBinding)
                {
                    ret = Runtime.GetNSObject<BLUSpan>(ApiDefinition.Messaging.NativeHandle_objc_msgSend(this.Handle, Selector.GetHandle("temperatureCelsiusSpan")));
                }
                else
                {
                    ret = Runtime.GetNSObject<BLUSpan>(ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper(this.SuperHandle, Selector.GetHandle("temperatureCelsiusSpan")));
                }
                return ret;
            }

            [Export("setTemperatureCelsiusSpan:", ArgumentSemantic.Copy)]
            set
            {
                // The same null-to-nil rule as the other span setters applies here.
                var nativeValue = value.GetHandle();
                if (IsDirectBinding)
                {
                    ApiDefinition.Messaging.void_objc_msgSend_NativeHandle(this.Handle, Selector.GetHandle("setTemperatureCelsiusSpan:"), nativeValue);
                }
                else
                {
                    ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle(this.SuperHandle, Selector.GetHandle("setTemperatureCelsiusSpan:"), nativeValue);
                }
            }
        }

        /// <summary>The temperature span (in degrees Fahrenheit) used by the beacon filter.</summary>
        /// <value>A <see cref="Melvitix.Ios.BLUSpan" /> instance that can be used to set or retrieve the span of temperatures in degrees Fahrenheit used by the beacon filter.</value>
        [BindingImpl(ObjCRuntime.BindingImplOptions.GeneratedCode | ObjCRuntime.BindingImplOptions.Optimizable)]
        public virtual BLUSpan TemperatureFahrenheitSpan
        {
            // Fahrenheit span, a separate native property from the Celsius one. Setting one does
            // not touch the other from managed code.
            [Export("temperatureFahrenheitSpan", ArgumentSemantic.Copy)]
            get
            {
                BLUSpan ret;
                if (IsDirectBinding)
                {
                    ret = Runtime.GetNSObject<BLUSpan>(ApiDefinition.Messaging.NativeHandle_objc_msgSend(this.Handle, Selector.GetHandle("temperatureFahrenheitSpan")));
                }
                else
                {
                    ret = Runtime.GetNSObject<BLUSpan>(ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper(this.SuperHandle, Selector.GetHandle("temperatureFahrenheitSpan")));
                }
                return ret;
            }

            [Export("setTemperatureFahrenheitSpan:", ArgumentSemantic.Copy)]
            set
            {
                // The handle is taken once, and null becomes a zero handle that clears the value.
                var nativeValue = value.GetHandle();
                if (IsDirectBinding)
                {
                    ApiDefinition.Messaging.void_objc_msgSend_NativeHandle(this.Handle, Selector.GetHandle("setTemperatureFahrenheitSpan:"), nativeValue);
                }
                else
                {
                    ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle(this.SuperHandle, Selector.GetHandle("setTemperatureFahrenheitSpan:"), nativeValue);
                }
            }
        }

        /// <summary>An array of URLs used by the beacon filter.</summary>
        /// <value>A <see cref="T:Foundation.NSUrl" /> array of Eddystone URLs.</value>
        [BindingImpl(ObjCRuntime.BindingImplOptions.GeneratedCode | ObjCRuntime.BindingImplOptions.Optimizable)]
        public virtual NSUrl[] URLs
        {
            // Read as a new array of NSUrl wrappers on each access, or null when the native value
            // is nil.
            [Export("URLs", ArgumentSemantic.Copy)]
            get
            {
                NSUrl[] ret;
                if (IsDirectBinding)
                {
                    ret = CFArray.ArrayFromHandle<NSUrl>(ApiDefinition.Messaging.NativeHandle_objc_msgSend(this.Handle, Selector.GetHandle("URLs")));
                }
                else
                {
                    ret = CFArray.ArrayFromHandle<NSUrl>(ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper(this.SuperHandle, Selector.GetHandle("URLs")));
                }
                return ret;
            }

            [Export("setURLs:", ArgumentSemantic.Copy)]
            set
            {
                // The URLs are packed into a temporary NSArray, with null kept as null so that nil
                // is sent.
                var nsa = value is null ? null : NSArray.FromNSObjects<NSUrl>(value);
                if (IsDirectBinding)
                {
                    ApiDefinition.Messaging.void_objc_msgSend_NativeHandle(this.Handle, Selector.GetHandle("setURLs:"), nsa.GetHandle());
                }
                else
                {
                    ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle(this.SuperHandle, Selector.GetHandle("setURLs:"), nsa.GetHandle());
                }
                // Disposed only after the message is sent, so the handle stayed valid for the
                // native setter.
                nsa?.Dispose();
            }
        }

        /// <summary>An array of UUIDs used by the beacon filter.</summary>
        /// <value>An <see cref="T:Foundation.NSUuid" /> array of UUIDs (universally unique identifiers).</value>
        [BindingImpl(ObjCRuntime.BindingImplOptions.GeneratedCode | ObjCRuntime.BindingImplOptions.Optimizable)]
        public virtual NSUuid[] UUIDs
        {
            // Read as a new array of NSUuid wrappers on each access, or null when the native value
            // is nil.
            [Export("UUIDs", ArgumentSemantic.Copy)]
            get
            {
                NSUuid[] ret;
                if (IsDirectBinding)
                {
                    ret = CFArray.ArrayFromHandle<NSUuid>(ApiDefinition.Messaging.NativeHandle_objc_msgSend(this.Handle, Selector.GetHandle("UUIDs")));
                }
                else
                {
                    ret = CFArray.ArrayFromHandle<NSUuid>(ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper(this.SuperHandle, Selector.GetHandle("UUIDs")));
                }
                return ret;
            }

            [Export("setUUIDs:", ArgumentSemantic.Copy)]
            set
            {
                // Same conversion as the other array setters: an empty array becomes an empty
                // NSArray, and null becomes nil.
                var nsa = value is null ? null : NSArray.FromNSObjects<NSUuid>(value);
                if (IsDirectBinding)
                {
                    ApiDefinition.Messaging.void_objc_msgSend_NativeHandle(this.Handle, Selector.GetHandle("setUUIDs:"), nsa.GetHandle());
                }
                else
                {
                    ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle(this.SuperHandle, Selector.GetHandle("setUUIDs:"), nsa.GetHandle());
                }
                // Releases the temporary array once the native setter has taken its copy.
                nsa?.Dispose();
            }
        }

        /// <summary>
        /// Resolved once when the type is initialized, by looking up the native class by the same
        /// name used in Register. ClassHandle returns this value.
        /// </summary>
        [BindingImpl(ObjCRuntime.BindingImplOptions.GeneratedCode | ObjCRuntime.BindingImplOptions.Optimizable)]
        private static readonly NativeHandle class_ptr = Class.GetHandle("BLUBeaconFilter");
    }
}
