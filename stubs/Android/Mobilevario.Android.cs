// Stand-in for the Java side of the MobileVario SDK (mobilevario.android), which binding 006 binds and
// which can't be had here. It stands for a fare vendor's service, which is not rebuilt: it answers as
// that service does for an account with no virtual card. Asked whether the account has one, it
// answers false; asked for the card, to be created or transferred where needed, it refuses (a
// failure). Its suspend functions answer through the continuation they are handed. The JavaScript
// bridge object that the app hands its web pages is made; no page calls it here.
using Android.Content;
using Android.Runtime;
using Kotlin.Coroutines;

namespace Mobilevario.Android
{
    [Register("mobilevario/android/MobileVarioSdk")]
    public sealed class MobileVarioSdk
    {
        public MobileVarioSdk(Context context, string clientId, string apiUrl, string deviceId, string appBundleName)
        {
        }

        public object HasVirtualCard(string accessToken, IContinuation continuation)
        {
            continuation.ResumeWith(Java.Lang.Boolean.False);
            return null;
        }

        public object GetVirtualCard(string accessToken, bool transferOrCreateIfNeeded, int sizePx, int foregroundColor, int backgroundColor,
            global::Android.Graphics.Bitmap.Config config, IContinuation continuation)
        {
            continuation.ResumeWith(new Kotlin.Result.Failure(new Java.Lang.IllegalStateException("The account has no virtual card, and none can be created or transferred to it")));
            return null;
        }
    }

    [Register("mobilevario/android/jsbridge/MobileVarioSdkJsBridge")]
    public sealed class MobileVarioSdkJsBridge
    {
        public MobileVarioSdkJsBridge(Context context)
        {
        }
    }
}
