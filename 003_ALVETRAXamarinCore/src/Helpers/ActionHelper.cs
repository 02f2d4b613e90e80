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
        public static async Task SafeExecute(Func<Task> action)
        {
            try
            {
                await action();
            }
            catch (Exception ex)
            {
                HandleError(ex);
            }
        }

        public static void HandleError(Exception ex)
        {
            Mvx.IoCProvider.Resolve<ILoggerFactory>().CreateLogger(nameof(ActionHelper)).LogError(ex, ex.Message);
        }
    }
}
