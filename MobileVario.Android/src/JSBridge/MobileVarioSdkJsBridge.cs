using Android.Content;

namespace MobileVario.Android.JSBridge;

public sealed partial class MobileVarioSdkJsBridge
{
}
