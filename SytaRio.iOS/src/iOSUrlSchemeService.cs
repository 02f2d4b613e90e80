/*
 * Turns an iOS NSUrl into a dictionary of query parameters by logging the URL and passing its
 * query string to the base ParseQuery.
 */
using System.Collections.Generic;
using Foundation;
using Microsoft.Extensions.Logging;
using MvvmCross;
using SytaRio.Core;

namespace SytaRio.iOS
{
    public class iOSUrlSchemeService : UrlSchemeService
    {
        public override Dictionary<string, string> ParseUrlParameters(object schemeData)
        {
            // Anything that is not an NSUrl, null included, returns null instead of an empty
            // dictionary.
            var uri = schemeData as NSUrl;

            if (uri == null)
            {
                return null;
            }
            
            Mvx.IoCProvider.Resolve<ILogger<iOSUrlSchemeService>>().LogTrace($"ParseUrlParameters - uri: {uri}");
            return ParseQuery(uri.Query);
        }
    }
}
