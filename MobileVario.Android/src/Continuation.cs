/*
 * Bridges Kotlin suspend-function completion to a .NET callback, passing each resumed result
 * straight through.
 */
using Java.Lang;
using Kotlin.Coroutines;
using Object = Java.Lang.Object;

namespace MobileVario.Android;

public class Continuation(Action<Java.Lang.Object> onComplete) : Java.Lang.Object, IContinuation
{
    private readonly Action<Java.Lang.Object> _onComplete = onComplete;
    /// <summary>
    /// Empty context: no dispatcher or job is supplied.
    /// </summary>
    public ICoroutineContext Context => EmptyCoroutineContext.Instance;

    public void ResumeWith(Java.Lang.Object result)
    {
        _onComplete(result);
    }
}
