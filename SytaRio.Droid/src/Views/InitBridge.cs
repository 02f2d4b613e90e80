/*
 * Exposes a method to page JavaScript. When a script calls nativeMethodCalled(message) on the
 * registered object, the string is handed to the delegate supplied at construction.
 */
using Android.Webkit;
using Java.Interop;
using System;

namespace SytaRio.Droid.Views
{
    public class InitBridge : Java.Lang.Object
    {
        readonly Action<string> _onMessageReceived;

        public InitBridge(Action<string> onMessageReceived)
        {
            _onMessageReceived = onMessageReceived;
        }

        [Export("nativeMethodCalled")]
        [JavascriptInterface]
        public void DidReceiveScriptMessage(string message)
        {
            // A null delegate simply drops the message.
            _onMessageReceived?.Invoke(message);
        }
    }
}
