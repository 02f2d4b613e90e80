/*
 * Turns an Android Uri into query parameters. Any other input yields null; otherwise the
 * still-encoded query string goes to the shared ParseQuery.
 */
namespace SytaRio.Droid;
using System;
using System.Collections.Generic;
using Android.Net;
using Microsoft.Extensions.Logging;
using SytaRio.Core;
public class AndroidUrlSchemeService : UrlSchemeService
{
    public override Dictionary<string, string> ParseUrlParameters(object schemeData)
    {
        if (schemeData is not Android.Net.Uri uri)
            return null;
        Logger.LogTrace("ParseUrlScheme - uri: {0}", uri.ToString());
        return ParseQuery(uri.EncodedQuery);
    }
}
