// Stand-in for the Kotlin standard library binding (Kotlin.Coroutines) that bindings of Kotlin
// libraries call: a suspend function takes a continuation, which is resumed with its result, or with
// a failure (Kotlin.Result.Failure) holding the exception it ended with.
namespace Kotlin.Coroutines
{
    using Android.Runtime;

    public interface ICoroutineContext : IJavaObject
    {
    }

    public interface IContinuation : IJavaObject
    {
        ICoroutineContext Context { get; }

        void ResumeWith(Java.Lang.Object result);
    }

    /// <summary>The context with no elements.</summary>
    public sealed class EmptyCoroutineContext : Java.Lang.Object, ICoroutineContext
    {
        private EmptyCoroutineContext()
        {
        }

        public static EmptyCoroutineContext Instance { get; } = new EmptyCoroutineContext();
    }
}

namespace Kotlin
{
    public static class Result
    {
        /// <summary>The result of a call that failed: the exception it ended with.</summary>
        public sealed class Failure : Java.Lang.Object
        {
            public Failure(Java.Lang.Throwable exception)
            {
                Exception = exception;
            }

            public Java.Lang.Throwable Exception { get; }

            public override string ToString() => $"Failure({Exception.Message})";
        }
    }
}
