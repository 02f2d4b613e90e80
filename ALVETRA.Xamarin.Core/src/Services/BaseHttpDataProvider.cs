/*
 * Base for backend clients. ExecHttpRequest builds a URL from BackendUrl and an action, chooses a
 * query string or a body by HTTP method, and sends GET, POST or PUT through a fresh HttpClient. It
 * then passes the response to ValidateAndGetResponse, which returns null for EmptyResponse, throws
 * on missing content, a failure status or blank text, and otherwise returns the body as a string,
 * or as a stream when TResult is Stream. Handlers come from a factory resolved from the IoC
 * container or a default one, and every request is logged, reported to analytics and timed.
 */
namespace ALVETRA.Xamarin.Core.Services
{
    using System;
    using System.IO;
    using System.Net;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Threading;
    using System.Threading.Tasks;
    using Microsoft.Extensions.Logging;
    using MvvmCross;
    using Entities;
    using Interfaces;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Xamarin;

    public abstract class BaseHttpDataProvider
    {
        /// <summary>
        /// The field initializer resolves the analytics service when the object is constructed, so
        /// it must be registered before then.
        /// </summary>
        private readonly IAnalyticsService _analytics = Mvx.IoCProvider.Resolve<IAnalyticsService>();
        private IHttpClientHandlerFactory _httpClientHandlerFactory;

        protected BaseHttpDataProvider()
        {
        }

        protected IHttpClientHandlerFactory HttpClientHandlerFactory
        {
            get
            {
                // The factory is resolved once and cached. If the container has none registered,
                // the default factory is used and cached instead.
                if (_httpClientHandlerFactory == null)
                {
                    if (!Mvx.IoCProvider.TryResolve(out _httpClientHandlerFactory))
                    {
                        _httpClientHandlerFactory = new DefaultHttpClientHandlerFactory();
                    }
                }

                return _httpClientHandlerFactory;
            }
        }

        public abstract string BackendUrl { get; }
        public abstract string BackendAppToken { get; }
        public abstract JsonSerializerSettings JsonSettings { get; }

        protected abstract void ApplyAdditionalHeader(HttpClient client);

        protected virtual async Task<TResult> ExecHttpRequest<TResult>(string action, 
            string body = null, 
            string method = null,
            Stream streamContent = null,
            CancellationToken? cancellationToken = null)
            where TResult : class
        {
            using (var client = CreateHttpClient())
            {
                // A null method means POST.
                if (method == null)
                    method = "POST";

                // The comparison ignores case, and only POST and PUT carry a request body.
                bool contentRequired =
                    method.Equals("POST", StringComparison.InvariantCultureIgnoreCase) ||
                    method.Equals("PUT", StringComparison.InvariantCultureIgnoreCase);

                // For example, an action "items" produces "<BackendUrl>/items".
                string uri = BackendUrl + "/" + action;
                HttpContent content = null;

                // For methods without a body, the body text is read as a URL and its part after
                // '?' is appended. The body "x?a=1&b=2" gives "<BackendUrl>/items?a=1&b=2". With
                // no '?', or with more than one, Split does not return two parts and nothing is
                // appended.
                if (!string.IsNullOrEmpty(body) && !contentRequired)
                {
                    var urlParts = body.Split('?');
                    if (urlParts.Length == 2)
                        uri = string.Format("{0}?{1}", uri, urlParts[1]);
                }
                else
                {
                    if (contentRequired)
                    {
                        // A stream takes precedence over the body and is sent as octet-stream.
                        // Otherwise the body is sent as UTF-8 JSON, or as an empty string when it
                        // is null.
                        if (streamContent != null)
                        {
                            content = new StreamContent(streamContent);
                            content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                        }
                        else
                            content = new StringContent(body ?? string.Empty, System.Text.Encoding.UTF8, "application/json");
                    }
                }

                var request = string.Format("URL: '{0}', Method: '{1}'", uri, method);
                // The full body goes into the log and into the analytics entry below.
                Mvx.IoCProvider.Resolve<ILoggerFactory>().CreateLogger("BaseHttpDataProvider").LogInformation("{0} - Body: '{1}'", request, body);

                request += "; " + (body ?? "no content");
                _analytics.Log("Http request", request);

                var scope = HttpRequestsScope.CreateAndStart(action);

                using (var responseMessageMetric = new MeasureAndWriteToTrace("HTTP: " + request))
                {
                    HttpResponseMessage response;
                    // The name is upper-cased, so "get" also works. Any other method, such as
                    // DELETE, throws only after logging and analytics have already run. A null
                    // token becomes a default token, which never cancels.
                    switch (method.ToUpper())
                    {
                        case "GET":
                            // ResponseContentRead makes the call finish only after the whole body
                            // has been buffered.
                            response = await client.GetAsync(uri, HttpCompletionOption.ResponseContentRead, cancellationToken: cancellationToken ?? new CancellationToken());
                            break;
                        case "POST":
                            response = await client.PostAsync(uri, content, cancellationToken ?? new CancellationToken());
                            break;
                        case "PUT":
                            response = await client.PutAsync(uri, content, cancellationToken ?? new CancellationToken());
                            break;
                        default:
                            throw new NotImplementedException("Unsupported method: " + method);
                    }

                    // This second timer covers the time spent checking and reading the response,
                    // separately from the send.
                    using (var responseMeasure = new MeasureAndWriteToTrace("HTTP: " + request + "; response receive time"))
                    {
                        var resultValue = await ValidateAndGetResponse<TResult>(response);
                        return (TResult)resultValue;
                    }
                }
            }
        }

        protected virtual HttpClient CreateHttpClient()
        {
            HttpClientHandler handler = HttpClientHandlerFactory.CreateHandler();

            var result = new HttpClient(handler);

            // The gzip Accept-Encoding header is added only when the handler's
            // AutomaticDecompression includes GZip, so the handler decompresses what it asks for.
            if ((handler.AutomaticDecompression&DecompressionMethods.GZip) == DecompressionMethods.GZip)
            {
                result.DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("gzip"));
                Mvx.IoCProvider.Resolve<ILoggerFactory>().CreateLogger("BaseHttpDataProvider").LogInformation("automatic decompression enabled");
            }

            return result;
        }

        /// <summary>
        /// The checks run in this order: EmptyResponse, missing response, failure status, then
        /// reading the body.
        /// </summary>
        private async Task<object> ValidateAndGetResponse<TResult>(HttpResponseMessage response)
        {
            // For EmptyResponse the status code is never checked, so a failed call still returns
            // null.
            if (typeof(TResult) == typeof(EmptyResponse))
                return null;

            if ((response == null) || (response.Content == null))
            {
                throw new InvalidOperationException("null response wasn't expected");
            }

            if (!response.IsSuccessStatusCode)
            {
                // For a 500 response, at most 1000 characters of the body are logged, so a
                // 2500-character body logs its first 1000. Any error while reading is swallowed so
                // that the status exception below is still thrown.
                if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
                {
                    try
                    {
                        var responseText = response.Content.ReadAsStringAsync().Result;
                        if (string.IsNullOrEmpty(responseText))
                            responseText = "[empty response]";
                        else
                            responseText = responseText.Length > 1000 ? responseText.Substring(0, 1000) : responseText;
                        Mvx.IoCProvider.Resolve<ILoggerFactory>().CreateLogger("BaseHttpDataProvider").LogInformation("{0} HTTP500 response content [{1}]", response.RequestMessage.RequestUri, responseText);
                    }
                    catch
                    { }
                }

                // The message carries the numeric code, for example 404, along with the reason
                // phrase and the request URI.
                throw new InvalidOperationException(string.Format("Response failed with code [{0}]. Details: {1}, URL: {2}", (int)response.StatusCode,
                    response.ReasonPhrase, response.RequestMessage.RequestUri));
            }

            object result = null;
            if (typeof(TResult) == typeof(Stream))
            {
                // The stream is returned unread, and the caller consumes it.
                result = await response.Content.ReadAsStreamAsync();
            }
            else
            {
                var text = await response.Content.ReadAsStringAsync();
                // A success with a blank body still throws here, for example a 204 response with
                // no content.
                if (string.IsNullOrWhiteSpace(text))
                {
                    throw new InvalidOperationException("Empty response was not expected");
                }

                result = text;
            }

            return result;
        }
    }
}
