// Stand-in for MvvmCross.Base: the main-thread dispatcher. There is no UI thread here, so the
// dispatcher runs the action on the calling thread, one action at a time, as one main thread would.
namespace MvvmCross.Base
{
    public interface IMvxMainThreadDispatcher
    {
        bool RequestMainThreadAction(Action action, bool maskExceptions = true);
    }

    public interface IMvxMainThreadAsyncDispatcher
    {
        Task ExecuteOnMainThreadAsync(Action action, bool maskExceptions = true);
        Task ExecuteOnMainThreadAsync(Func<Task> action, bool maskExceptions = true);
    }

    public class MvxMainThreadAsyncDispatcher : IMvxMainThreadDispatcher, IMvxMainThreadAsyncDispatcher
    {
        private static readonly object MainThread = new();

        public virtual bool RequestMainThreadAction(Action action, bool maskExceptions = true)
        {
            try
            {
                lock (MainThread)
                    action();
            }
            catch (Exception) when (maskExceptions)
            {
            }

            return true;
        }

        public Task ExecuteOnMainThreadAsync(Action action, bool maskExceptions = true)
        {
            RequestMainThreadAction(action, maskExceptions);
            return Task.CompletedTask;
        }

        /// <summary>
        /// The function is started and awaited on the calling thread without the lock taken above,
        /// so it can overlap actions run through RequestMainThreadAction; MvvmCross runs it on the
        /// UI thread.
        /// </summary>
        public async Task ExecuteOnMainThreadAsync(Func<Task> action, bool maskExceptions = true)
        {
            try
            {
                await action().ConfigureAwait(false);
            }
            catch (Exception) when (maskExceptions)
            {
            }
        }
    }

    public abstract class MvxMainThreadDispatchingObject
    {
        protected IMvxMainThreadAsyncDispatcher AsyncDispatcher
            => Mvx.IoCProvider.TryResolve<IMvxMainThreadAsyncDispatcher>(out var dispatcher) ? dispatcher : DefaultDispatcher;

        private static readonly MvxMainThreadAsyncDispatcher DefaultDispatcher = new();

        protected void InvokeOnMainThread(Action action, bool maskExceptions = true)
            => AsyncDispatcher.ExecuteOnMainThreadAsync(action, maskExceptions).GetAwaiter().GetResult();

        protected Task InvokeOnMainThreadAsync(Action action, bool maskExceptions = true)
            => AsyncDispatcher.ExecuteOnMainThreadAsync(action, maskExceptions);

        protected Task InvokeOnMainThreadAsync(Func<Task> action, bool maskExceptions = true)
            => AsyncDispatcher.ExecuteOnMainThreadAsync(action, maskExceptions);
    }
}
