using System.Collections.Generic;
using System.Globalization;
using Microsoft.Extensions.Logging;
using MvvmCross;

namespace SytaRio.Core
{
    /// <summary>
    /// Keeps the trip asked for by the link that opened the app, until the map has used it.
    /// </summary>
    public interface IUrlSchemeService
    {
        UrlScheme UrlScheme { get; }

        void HandleUrlScheme(object schemeData);

        void ClearUrlScheme();
    }

    /// <summary>
    /// A trip asked for by a link: where to go, and where to start from if given.
    /// </summary>
    public class UrlScheme
    {
        public UrlSchemeLocation StartLocation { get; set; }
        public UrlSchemeLocation EndLocation { get; set; }
    }

    public class UrlSchemeLocation
    {
        public double? Lat { get; set; }
        public double? Lng { get; set; }
        public string Address { get; set; }
    }

    /// <summary>
    /// Reads the link's query (see UrlSchemeParameters); each platform says how to get the
    /// parameters out of its link type.
    /// </summary>
    public abstract class UrlSchemeService : IUrlSchemeService
    {
        private ILogger _logger;

        protected ILogger Logger => _logger ??= Mvx.IoCProvider.Resolve<ILoggerFactory>().CreateLogger(GetType().Name);

        public UrlScheme UrlScheme { get; private set; }

        /// <summary>
        /// Null when the link data is not of the platform's link type.
        /// </summary>
        public abstract Dictionary<string, string> ParseUrlParameters(object schemeData);

        /// <summary>
        /// A link without a destination leaves the current scheme as it is.
        /// </summary>
        public void HandleUrlScheme(object schemeData)
        {
            var parameters = ParseUrlParameters(schemeData);
            var end = ReadLocation(parameters, UrlSchemeParameters.DestinationLatitude, UrlSchemeParameters.DestinationLongitude, UrlSchemeParameters.DestinationAddress);
            if (end == null)
            {
                return;
            }

            UrlScheme = new UrlScheme
            {
                EndLocation = end,
                StartLocation = ReadLocation(parameters, UrlSchemeParameters.StartLatitude, UrlSchemeParameters.StartLongitude, UrlSchemeParameters.StartAddress)
            };
        }

        public void ClearUrlScheme()
        {
            UrlScheme = null;
        }

        protected Dictionary<string, string> ParseQuery(string query)
        {
            return HttpUtility.ParseQueryString(query ?? string.Empty);
        }

        private static UrlSchemeLocation ReadLocation(Dictionary<string, string> parameters, string latitudeKey, string longitudeKey, string addressKey)
        {
            if (parameters == null
                || !(parameters.ContainsKey(latitudeKey) || parameters.ContainsKey(longitudeKey) || parameters.ContainsKey(addressKey)))
            {
                return null;
            }

            parameters.TryGetValue(addressKey, out var address);
            return new UrlSchemeLocation
            {
                Lat = ReadDouble(parameters, latitudeKey),
                Lng = ReadDouble(parameters, longitudeKey),
                Address = address
            };
        }

        private static double? ReadDouble(Dictionary<string, string> parameters, string key)
        {
            return parameters.TryGetValue(key, out var text) && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var value)
                ? value
                : null;
        }
    }
}
