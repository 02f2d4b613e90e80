/*
 * Reports whether the device has internet access and collects a diagnostic snapshot of the active
 * network. IsOnline counts only full internet access as online. GetConnectivityInfo merges MAUI's
 * network access and connection profiles with Android's NetworkCapabilities for the active
 * network, and logs any failure before returning null.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Net;
using Microsoft.Extensions.Logging;
using MvvmCross;
using SytaRio.Core;
using MauiConnectivity = Microsoft.Maui.Networking.Connectivity;

namespace SytaRio.Droid.Services
{
    public class ConnectivityService : IConnectivityService
    {
        private readonly ILogger _logger = Mvx.IoCProvider.Resolve<ILoggerFactory>().CreateLogger(typeof(ConnectivityService));
        public bool IsOnline => MauiConnectivity.NetworkAccess == Microsoft.Maui.Networking.NetworkAccess.Internet;

        public Dictionary<string, object> GetConnectivityInfo()
        {
            try
            {
                var connectivity = new Dictionary<string, object>();
                connectivity.Add(nameof(MauiConnectivity.NetworkAccess), MauiConnectivity.NetworkAccess.ToString());
                connectivity.Add(nameof(MauiConnectivity.ConnectionProfiles),
                    string.Join("|", MauiConnectivity.ConnectionProfiles ?? new List<Microsoft.Maui.Networking.ConnectionProfile>()));
                // capabilities is the same dictionary as connectivity, not a copy, so the Android
                // values land alongside the MAUI ones.
                var capabilities = connectivity;

                ConnectivityManager connectivityManager = (ConnectivityManager)Application.Context.GetSystemService(Application.ConnectivityService);
                var networkCapabilities = connectivityManager.GetNetworkCapabilities(connectivityManager.ActiveNetwork);
                // Any exception from the Android calls here or in the loop is caught below and
                // makes the method return null.
                capabilities[nameof(networkCapabilities.SignalStrength)] = networkCapabilities.SignalStrength;

                // Adds one boolean entry per NetCapability enum value, keyed by its name. The
                // indexer is used instead of Add, so a repeated name overwrites the entry rather
                // than throwing.
                foreach (var netCapability in Enum.GetValues(typeof(NetCapability)))
                {
                    capabilities[netCapability.ToString()] = networkCapabilities.HasCapability((NetCapability)netCapability);
                }

                return capabilities;
            }
            catch (Exception e)
            {
                _logger.LogError(e, $"{nameof(GetConnectivityInfo)}: Failed with {e}");
            }

            return null;
        }

    }
}
