/*
 * Wraps continuation-based SDK calls in awaitable Tasks. Each public method creates a
 * TaskCompletionSource, hands the matching overload a Continuation that completes it, awaits the
 * raw result and type-checks it. A result of an unexpected type becomes an exception whose message
 * lists the Java object's fields, read by reflection.
 */
using System.Globalization;
using Android.Content;
using Android.Graphics;
using Java.Lang.Reflect;
using MobileVario.Android.Models;
using Object = Java.Lang.Object;

namespace MobileVario.Android;

public sealed partial class MobileVarioSdk
{
    /// <summary>
    /// With AllowHexSpecifier the string is read as a raw bit pattern, so a set top alpha byte
    /// gives a negative int, as Android's signed ARGB color ints expect.
    /// </summary>
    private readonly int _blackColorInt = int.Parse("FF000000", NumberStyles.AllowHexSpecifier);
    private readonly int _whiteColorInt = int.Parse("FFFFFFFF", NumberStyles.AllowHexSpecifier);

    private string JavaObjectToString(Object? javaObject)
    {
        if (javaObject == null) return null;
        var klass = javaObject.Class;
        // Only fields declared on the object's own class are listed, not inherited ones.
        var fields = klass.GetDeclaredFields();
        var stringBuilder = new System.Text.StringBuilder();
        foreach (var field in fields)
        {
            field.Accessible = true; // Access fields which are nonpublic (private/protected)
            var value = field.Get(javaObject);
            stringBuilder.AppendLine($"{klass.CanonicalName} field {field.Name}:{value}");
        }

        return stringBuilder.ToString();
    }

    public async Task<bool> HasVirtualCard(string accessToken)
    {
        var taskResult = new TaskCompletionSource<object>();
        // TrySetResult keeps a second ResumeWith from throwing; only the first result is kept.
        var continuation = new Continuation(o => { taskResult.TrySetResult(o); });
        HasVirtualCard(accessToken, continuation);
        var result = await taskResult.Task;
        // Any other result, null included, falls to the else branch and throws.
        if (result is Java.Lang.Boolean booleanResult)
        {
            return booleanResult.BooleanValue();
        }
        else
        {
            var jObject = result as Object;
            // A non-Java result falls back to ToString, or the text "null" when absent.
            var resultString = jObject == null
                ? result?.ToString() ?? "null"
                : JavaObjectToString(jObject);
            throw new Exception($"Unable to cast result to Boolean. Result: {resultString}");
        }
    }

    public async Task<VirtualCard> GetVirtualCard(string accessToken, bool transferOrCreateIfNeeded, int sizePx)
    {
        var taskResult = new TaskCompletionSource<object>();
        var continuation = new Continuation(result => { taskResult.TrySetResult(result); });
        // The colors and bitmap config are fixed here; callers choose only the token, transfer
        // flag and pixel size.
        GetVirtualCard(accessToken, transferOrCreateIfNeeded, sizePx, _blackColorInt, _whiteColorInt, Bitmap.Config.Argb8888, continuation);
        var result = await taskResult.Task;

        if (result is VirtualCard virtualCard)
        {
            return virtualCard;
        }
        else
        {
            var jObject = result as Object;
            var resultString = jObject == null
                ? result?.ToString() ?? "null"
                : JavaObjectToString(jObject);
            throw new Exception($"Unable to cast result to VirtualCard. Result: {resultString}");
        }
    }
}
