/// <summary>
/// Delegate signatures taking a JNI environment and a class, returning a handle.
/// </summary>
internal delegate nint _JniMarshal_PPLILJL_L (nint jnienv, nint klass, nint p0, int p1, nint p2, long p3, nint p4);
internal delegate nint _JniMarshal_PPLILJ_L (nint jnienv, nint klass, nint p0, int p1, nint p2, long p3);
