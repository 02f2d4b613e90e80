/*
 * Turns a request into a one-line curl command string. It writes the upper-cased method, then the
 * request headers, then the content headers and body for non-GET requests that have content, and
 * ends with the URI.
 */
#nullable enable
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

namespace ALVETRA.Xamarin.Core
{
    public static class HttpExtensions
    {
        public static string GetCurl(this HttpRequestMessage request)
        {
            var sb = new StringBuilder();

            sb.AppendFormat("curl -X {0}", request.Method.ToString().ToUpper());

            // A header with several values becomes one flag, for example Accept with two values
            // gives -H 'Accept: a,b'.
            foreach (var t in request.Headers)
                sb.AppendFormat(" -H '{0}: {1}'", t.Key, string.Join(",", t.Value));

            // A GET request gets no body or content headers, even when it has content.
            if (request.Method != HttpMethod.Get && request.Content != null)
            {
                foreach (var t in request.Content.Headers)
                    sb.AppendFormat(" -H '{0}: {1}'", t.Key, string.Join(",", t.Value));
                sb.AppendFormat(" -d '{0}'", request.Content.ReadAsStringAsync().Result);
            }

            sb.AppendFormat(" '{0}'", request.RequestUri);

            return sb.ToString();
        }
    }
}
