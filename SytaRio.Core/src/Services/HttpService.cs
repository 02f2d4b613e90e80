/*
 * Sends HTTP requests and returns the response body either as a string or as deserialized JSON.
 * Every Get/Post overload ends in DoRequest: Uri overloads convert to a string first, and typed
 * overloads pass the body through DeserializeObjectSafe. DoRequest builds a new client for each
 * call from the injected handler factory. It times the request, reports that time to the analytics
 * service, and turns a non-success status into an exception before reading the body. The logger is
 * resolved from the MvvmCross container the first time it is used.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using ALVETRA.Xamarin.Core;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Microsoft.Extensions.Logging;
using MvvmCross;
using Refit;
using static SytaRio.Core.Common.Constants;

namespace SytaRio.Core.Services
{
	/// <summary>
	/// HTTP service.
	/// </summary>
	public class HttpService : IHttpService
	{
		public const string JsonMediaType = "application/json";
		protected IHttpClientHandlerFactory _httpClientHandlerProvider;
		protected IAnalyticsService _analyticsService;
		protected HttpClient _httpClient;
		private ILogger _logger;

		/// <summary>
		/// Resolved lazily, so the container is consulted only when something is logged. It is
		/// named after the runtime type, so subclasses log under their own names.
		/// </summary>
		protected ILogger Logger => _logger ??= Mvx.IoCProvider.Resolve<ILoggerFactory>().CreateLogger(GetType().Name);
			
		public HttpService(IHttpClientHandlerFactory httpClientHandlerProvider, IAnalyticsService analyticsService)
		{
			_httpClientHandlerProvider = httpClientHandlerProvider;
			_analyticsService = analyticsService;
		}

		/// <summary>
		/// For services that keep one client for all their requests.
		/// </summary>
		protected HttpService(IHttpMessageHandlerFactory httpMessageHandlerFactory)
		{
			// This constructor creates one shared client from the message handler factory and
			// stores neither a handler provider nor an analytics service.
			_httpClient = new HttpClient(httpMessageHandlerFactory.CreateHandler())
			{
				Timeout = Settings.ApiRequestTimeout
			};
		}

		/// <summary>
		/// Each call yields a new client with a fresh handler and the configured timeout, and
		/// DoRequest disposes it when its request ends.
		/// </summary>
		protected HttpClient GetHttpClient()
		{
			var handler = _httpClientHandlerProvider.CreateHandler();
			var httpClient = new HttpClient(handler)
			{
				Timeout = Settings.ApiRequestTimeout
			};

			return httpClient;
		}

		/// <summary>
		/// Deserialization problems are absorbed here. The Error callback logs each member error at
		/// trace level and marks it handled, so Json.NET carries on. Any JsonException still thrown
		/// is logged and turned into default(T). Callers therefore get null or a partly filled
		/// object rather than an exception.
		/// </summary>
		private T DeserializeObjectSafe<T>(
			string json, 
			string url = null)
		{
			try
			{
				var deserializedObject = JsonConvert.DeserializeObject<T>(json, new JsonSerializerSettings()
					{
						Error = delegate(object o, Newtonsoft.Json.Serialization.ErrorEventArgs e) 
						{
							string errorMessage = e.ErrorContext.Error.Message; 

							Logger.LogTrace("JSON: Failed to deserialize {0} from {1}", errorMessage, url);
							e.ErrorContext.Handled = true;
						}
					});

				return deserializedObject;
			}
			catch(JsonException ex)
			{
				Logger.LogError("JSON: Could not deserialize response: {0}", ex);

				return default(T);
			}
		}

		public void HandleDeserializationError(object sender, Newtonsoft.Json.Serialization.ErrorEventArgs errorArgs)
		{
			var currentError = errorArgs.ErrorContext.Error.Message;
			errorArgs.ErrorContext.Handled = true;
		}

		public Task<string> PostAsync(string requestUri, string content, string mediaType)
		{
			return DoRequest(HttpMethod.Post, requestUri, content, mediaType);
		}

		public Task<string> GetAsync(string requestUri)
		{
			return DoRequest(HttpMethod.Get, requestUri);
		}

		public async Task<string> DoRequest(HttpMethod method, string requestUri, string content = null, string mediaType = null)
		{
			using (var httpClient = GetHttpClient())
			using (var request = new HttpRequestMessage(method, requestUri))
			{
				HttpResponseMessage httpResponseMessage;
				string responseContent;

				using (var alvetraMeasurement = new MeasureAndOutput(string.Format("{0} {1}", method, requestUri)))
				using (var trackable = _analyticsService.CreateTrackableEvent("API", "Http " + method, EventLabelFromRequestUri(requestUri)))
				{
					// Blank or whitespace-only content sends no body at all, and mediaType is then
					// ignored.
					if (!string.IsNullOrWhiteSpace(content))
					{
						StringContent httpContent = new StringContent(content, Encoding.UTF8, mediaType);

						request.Content = httpContent;
					}

					var requestStarted = DateTime.Now;

					httpResponseMessage = await httpClient
						.SendAsync(request)
						.ConfigureAwait(false);

					var timeElapsed = DateTime.Now.Subtract(requestStarted);
					
					string timeElapsedString = timeElapsed.ToString();
					// Cuts the formatted TimeSpan at its last colon and then at the one before it;
					// for example, 00:00:01.2500000 becomes 00:00 and then 00.
					int lastColon = timeElapsedString.LastIndexOf(':');
					if (lastColon > 0)
					{
						timeElapsedString = timeElapsedString.Remove(lastColon);
						lastColon = timeElapsedString.LastIndexOf(':');
						if (lastColon > 0)
						{
							timeElapsedString = timeElapsedString.Remove(lastColon);
						}
					}

					// The trackable event gets the full duration in milliseconds. The tracked
					// event below gets whole seconds, truncated by the int cast, so 1.9 s is sent
					// as 1.
					trackable.Value = (float)timeElapsed.TotalMilliseconds;

					var analyticsString = "ExecutionTime: " + timeElapsedString;
					_analyticsService.TrackEvent("TimeToLoadRouteScreen", "duration", analyticsString, 
						(int)timeElapsed.TotalSeconds);

					// An error status reaches callers as HttpServiceException with that status.
					if (!httpResponseMessage.IsSuccessStatusCode)
					{
						// Refit's ApiException.Create reads the request, method and response into
						// an exception, and wrapping it means callers see HttpServiceException.
						throw new HttpServiceException(await ApiException.Create(request, method, httpResponseMessage, new RefitSettings()).ConfigureAwait(false));
					}

					// The body is read only after the status check and before the measurement and
					// trackable objects are disposed, so reading it falls outside timeElapsed.
					responseContent = await httpResponseMessage
						.Content
						.ReadAsStringAsync()
						.ConfigureAwait(false);
				}

				return responseContent;
			}
		}

		/// <summary>
		/// Blank input is returned unchanged. Otherwise every occurrence of the fixed API base
		/// address is removed and "API: " is prefixed, so that base plus "routes/1" is labelled
		/// "API: routes/1".
		/// </summary>
		private static string EventLabelFromRequestUri(string requestUri)
		{
			if (string.IsNullOrWhiteSpace(requestUri))
			{
				return requestUri;
			}

			return "API: " + requestUri.Replace("https://api.service.example/", string.Empty);
		}

		/// <summary>
		/// Uri overloads call ToString on their argument, so a null Uri throws before any request
		/// is made.
		/// </summary>
		public async Task<string> PostAsync(Uri requestUri, string content, string mediaType)
		{
			return await PostAsync(requestUri.ToString(), content, mediaType);
		}

		public async Task<string> PostJsonAsync(string requestUri, object content)
		{
			// Serialized with Json.NET's default settings, not the error-tolerant settings used
			// for responses.
			var json = JsonConvert.SerializeObject(content);

			return await PostAsync(requestUri, json, JsonMediaType);
		}

		public async Task<string> PostJsonAsync(Uri requestUri, object content)
		{
			return await PostJsonAsync(requestUri.ToString(), content);
		}
		#region requestUri + content

		public async Task<string> PostJsonAsync(string requestUri, string json)
		{
			return await PostAsync(requestUri, json, JsonMediaType);
		}

		public async Task<string> PostJsonAsync(Uri requestUri, string json)
		{
			return await PostJsonAsync(requestUri.ToString(), json);
		}

		/// <summary>
		/// The typed result is built from the raw response string; requestUri is passed along only
		/// so deserialization errors can name the URL.
		/// </summary>
		public async Task<T> PostJsonAsync<T>(string requestUri, object content)
		{
			var responseContent = await PostJsonAsync(requestUri, content);

			return DeserializeObjectSafe<T>(responseContent, requestUri);
		}

		public async Task<T> PostJsonAsync<T>(Uri requestUri, object content)
		{
			return await PostJsonAsync<T>(requestUri.ToString(), content);
		}

		public async Task<T> PostJsonAsync<T>(string requestUri, string json)
		{
			var responseContent = await PostJsonAsync(requestUri, json);

			return DeserializeObjectSafe<T>(responseContent, requestUri);
		}

		public async Task<T> PostJsonAsync<T>(Uri requestUri, string json)
		{
			return await PostJsonAsync<T>(requestUri.ToString(), json);
		}

		#endregion

		public async Task<string> GetAsync(Uri requestUri)
		{
			return await GetAsync(requestUri.ToString());
		}

		public async Task<T> GetJsonAsync<T>(string requestUri)
		{
			var responseContent = await GetAsync(requestUri);

			return DeserializeObjectSafe<T>(responseContent, requestUri);
		}

		public async Task<T> GetJsonAsync<T>(Uri requestUri)
		{
			return await GetJsonAsync<T>(requestUri.ToString());
		}
	}
}
