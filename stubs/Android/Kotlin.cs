// Stand-in for the Kotlin standard library binding (Kotlin.Coroutines) that bindings of Kotlin
// libraries call: a suspend function takes a continuation, which is resumed with its result.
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
