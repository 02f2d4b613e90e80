using System.Threading.Tasks;
using SytaRio.Core.Services.Contracts;

namespace SytaRio.Core.Services
{
    /// <summary>
    /// Singleton coordinator for startup permission prompts. Callers that must wait
    /// until the permission sequence has been resolved await
    /// <see cref="WaitForCompletionAsync"/>; the page hosting the sequence signals the
    /// end through <see cref="MarkCompleted"/>.
    /// </summary>
    public class PermissionOrchestrator : IPermissionOrchestrator
    {
        /// <summary>
        /// One source for the instance's lifetime, so every waiter, early or late, observes the
        /// same single completion.
        /// </summary>
        private readonly TaskCompletionSource<bool> _completionSource = new();

        /// <summary>
        /// Gets a value indicating whether permission orchestration has already completed.
        /// Once true, <see cref="WaitForCompletionAsync"/> returns a completed task and
        /// <see cref="MarkCompleted"/> becomes a no-op.
        /// </summary>
        public bool HasCompleted { get; private set; } = false;

        /// <summary>
        /// Marks permission orchestration as complete, unblocking any caller of
        /// <see cref="WaitForCompletionAsync"/>. Safe to call multiple times;
        /// subsequent calls are no-ops once completion has been recorded.
        /// </summary>
        public void MarkCompleted()
        {
            // The flag check skips the completion call on repeat calls; TrySetResult would also
            // ignore a second completion without throwing.
            if (HasCompleted)
            {
                return;
            }

            HasCompleted = true;

            // Waiters resume here; continuations may run synchronously on this caller's thread.
            _completionSource.TrySetResult(true);
        }

        /// <summary>
        /// Async wait that resolves once <see cref="MarkCompleted"/> has been called.
        /// </summary>
        public Task WaitForCompletionAsync() => _completionSource.Task;
    }
}
