/*
 * Adapts a .NET action to Android's IValueCallback, as SetInitCookie uses it; with a null action,
 * OnReceiveValue does nothing.
 */
using Java.Lang;
using System;
using Object = Java.Lang.Object;

namespace SytaRio.Droid
{
    public class ValueCallback : Object, Android.Webkit.IValueCallback
    {
        private readonly Action<Object> _callback;

        public ValueCallback(Action<Object> callback)
        {
            _callback = callback;
        }

        public void OnReceiveValue(Object value)
        {
            _callback?.Invoke(value);
        }
    }
}
