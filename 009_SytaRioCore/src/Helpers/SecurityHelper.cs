using System.Runtime.ConstrainedExecution;
using MvvmCross;
using SytaRio.Core.Common.Constants;
using SytaRio.Core.Common.Enums;
using SytaRio.Core.Platform;

namespace SytaRio.Core.Helpers;

/// <summary>
/// Entry point for security checks run by the app.
/// </summary>
public static class SecurityHelper
{
    /// <summary>
    /// Currently returns without doing any work.
    /// </summary>
    public static void RunSecurityChecks()
    {
    }
}
