namespace ALVETRA.Xamarin.Core.Helpers
{
    using System;
    using System.Threading.Tasks;
    using Microsoft.Extensions.Logging;
    using MvvmCross;

    /// <summary>
    /// Runs fire-and-forget work so that a failure is logged instead of lost.
    /// </summary>
    public static class ActionHelper
    {
        /// <summary>
        /// A failure is logged under the method name, then handed to the error handler if given.
        /// </summary>
        public static async Task SafeExecute(Func<Task> action, Action<Exception> errorHandler = null, string methodName = null)
        {
            try
            {
                await action();
            }
            catch (Exception ex)
            {
                HandleError(ex, methodName);
                errorHandler?.Invoke(ex);
            }
        }

        public static void HandleError(Exception ex, string methodName = null)
        {
            Mvx.IoCProvider.Resolve<ILoggerFactory>().CreateLogger(nameof(ActionHelper)).LogError(ex, "{0}: {1}", methodName, ex.Message);
        }
    }
}
