/*
 * Renders an HttpRequestMessage as one curl command string, writing method, request headers,
 * content headers, body and URI in that order.
 */
using System.Linq;
using System.Net.Http;
using System.Text;

namespace SytaRio.Core.Common
{
    public static class HttpExtensions
    {
        public static string GetCurl(this HttpRequestMessage request)
        {
            var sb = new StringBuilder();
            sb.AppendFormat("curl -X {0}", request.Method.ToString().ToUpper());
            foreach (var header in request.Headers)
                sb.AppendFormat(" -H '{0}: {1}'", header.Key, string.Join(",", header.Value));
            // Content headers and body are written only for non-GET requests that carry content,
            // so any GET content is left out.
            if (request.Method != HttpMethod.Get && request.Content != null)
            {
                foreach (var header in request.Content.Headers)
                    sb.AppendFormat(" -H '{0}: {1}'", header.Key, string.Join(",", header.Value));
                sb.AppendFormat(" -d '{0}'", request.Content.ReadAsStringAsync().Result);
            }
            sb.AppendFormat(" '{0}'", request.RequestUri);
            return sb.ToString();
        }
    }
}
