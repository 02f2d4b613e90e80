internal delegate double _JniMarshal_PPD_D(nint jnienv, nint klass, double p0);
internal delegate void _JniMarshal_PPD_V(nint jnienv, nint klass, double p0);
internal delegate double _JniMarshal_PPID_D(nint jnienv, nint klass, int p0, double p1);
internal delegate void _JniMarshal_PPIL_V(nint jnienv, nint klass, int p0, nint p1);
internal delegate int _JniMarshal_PPI_I(nint jnienv, nint klass, int p0);
internal delegate nint _JniMarshal_PPI_L(nint jnienv, nint klass, int p0);
internal delegate void _JniMarshal_PPI_V(nint jnienv, nint klass, int p0);
internal delegate void _JniMarshal_PPJ_V(nint jnienv, nint klass, long p0);
internal delegate nint _JniMarshal_PPLIL_L(nint jnienv, nint klass, nint p0, int p1, nint p2);
/// <summary>
/// Has the shape of onNonBeaconLeScan, whose byte array travels as an nint handle like any other
/// object.
/// </summary>
internal delegate void _JniMarshal_PPLIL_V(nint jnienv, nint klass, nint p0, int p1, nint p2);
internal delegate void _JniMarshal_PPLI_V(nint jnienv, nint klass, nint p0, int p1);
/// <summary>
/// Has the shape of bindService's (Intent, ServiceConnection, int) returning boolean.
/// </summary>
internal delegate bool _JniMarshal_PPLLI_Z(nint jnienv, nint klass, nint p0, nint p1, int p2);
internal delegate void _JniMarshal_PPLLL_V(nint jnienv, nint klass, nint p0, nint p1, nint p2);
internal delegate void _JniMarshal_PPLL_V(nint jnienv, nint klass, nint p0, nint p1);
internal delegate int _JniMarshal_PPL_I(nint jnienv, nint klass, nint p0);
internal delegate nint _JniMarshal_PPL_L(nint jnienv, nint klass, nint p0);
internal delegate void _JniMarshal_PPL_V(nint jnienv, nint klass, nint p0);
internal delegate bool _JniMarshal_PPL_Z(nint jnienv, nint klass, nint p0);
internal delegate nint _JniMarshal_PPZ_L(nint jnienv, nint klass, bool p0);
internal delegate void _JniMarshal_PPZ_V(nint jnienv, nint klass, bool p0);
internal delegate double _JniMarshal_PP_D(nint jnienv, nint klass);
internal delegate int _JniMarshal_PP_I(nint jnienv, nint klass);
internal delegate long _JniMarshal_PP_J(nint jnienv, nint klass);
internal delegate nint _JniMarshal_PP_L(nint jnienv, nint klass);
internal delegate void _JniMarshal_PP_V(nint jnienv, nint klass);
internal delegate bool _JniMarshal_PP_Z(nint jnienv, nint klass);
