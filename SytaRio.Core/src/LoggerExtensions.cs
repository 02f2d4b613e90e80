/*
 * Logs authentication events as structured information entries, but only when Environments.IsQA is
 * true. The event name defaults to the calling member's name.
 */
using System.Runtime.CompilerServices;
using Microsoft.Extensions.Logging;
using static SytaRio.Core.Common.Constants;

namespace SytaRio.Core
{
    public static class LoggerExtensions
    {
        public static void LogAuthentication(this ILogger logger, string eventDetails, [CallerMemberName] string? eventName = null)
        {
            if (Environments.IsQA)
            {
                logger.LogInformation("{Type} {Event} {Details}", LocalLogType.Authentication, eventName, eventDetails);
            }
        }
    }
}
