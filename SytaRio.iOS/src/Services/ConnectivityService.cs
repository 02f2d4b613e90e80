/*
 * Reads the device's network state through the Microsoft.Maui Connectivity API. IsOnline gives a
 * quick yes or no, and GetConnectivityInfo gives a map of strings that can be logged.
 */
using System;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.Networking;
using MvvmCross;
using SytaRio.Core;

namespace SytaRio.iOS.Services
{
    public class ConnectivityService : IConnectivityService
    {
        /// <summary>
        /// The logger is resolved when the service is built, so ILoggerFactory must already be
        /// registered in the container by then.
        /// </summary>
        private readonly ILogger _logger = Mvx.IoCProvider.Resolve<ILoggerFactory>().CreateLogger(typeof(ConnectivityService));

        /// <summary>
        /// Only full internet access counts; ConstrainedInternet, Local, None and Unknown all give
        /// false.
        /// </summary>
        public bool IsOnline => Connectivity.NetworkAccess == NetworkAccess.Internet;

        /// <summary>
        /// The network access and the kinds of connection; null when they can't be read.
        /// </summary>
        public Dictionary<string, object> GetConnectivityInfo()
        {
            try
            {
                // Profiles are joined with "|", for example "WiFi|Cellular"; a null profile list
                // gives an empty string.
                return new Dictionary<string, object>
                {
                    [nameof(Connectivity.NetworkAccess)] = Connectivity.NetworkAccess.ToString(),
                    [nameof(Connectivity.ConnectionProfiles)] = string.Join("|", Connectivity.ConnectionProfiles ?? new List<ConnectionProfile>()),
                };
            }
            catch (Exception e)
            {
                // The failure is logged as an error and swallowed, so callers never see the
                // exception.
                _logger.LogError(e, $"{nameof(GetConnectivityInfo)}: Failed with {e}");
            }

            return null;
        }
    }
}
