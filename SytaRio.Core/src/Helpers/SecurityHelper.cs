/*
 * Provides a static entry point, RunSecurityChecks, callable without creating an instance.
 */
using System.Runtime.ConstrainedExecution;
using MvvmCross;
using static SytaRio.Core.Common.Constants;

namespace SytaRio.Core.Helpers;

public static class SecurityHelper
{
    public static void RunSecurityChecks()
    {
    }
}
