/*
 * Declares the HTTP calls that the app's services build on. Every GET and POST has one overload
 * taking a string URI and one taking a Uri. The result is either the raw response body as text or
 * that body read from JSON as T. A POST body is given as text with a media type, as a ready JSON
 * string, or as an object.
 */
using System;
using System.Threading.Tasks;

namespace SytaRio.Core.Services
{
	/// <summary>
	/// Sends requests and returns the response body, as text or read from JSON.
	/// </summary>
	public interface IHttpService
	{
		Task<string> GetAsync(string requestUri);

		Task<string> GetAsync(Uri requestUri);

		Task<T> GetJsonAsync<T>(string requestUri);

		Task<T> GetJsonAsync<T>(Uri requestUri);

		Task<string> PostAsync(string requestUri, string content, string mediaType);

		Task<string> PostAsync(Uri requestUri, string content, string mediaType);

		Task<string> PostJsonAsync(string requestUri, object content);

		Task<string> PostJsonAsync(Uri requestUri, object content);

		Task<string> PostJsonAsync(string requestUri, string json);

		Task<string> PostJsonAsync(Uri requestUri, string json);

		Task<T> PostJsonAsync<T>(string requestUri, object content);

		Task<T> PostJsonAsync<T>(Uri requestUri, object content);

		Task<T> PostJsonAsync<T>(string requestUri, string json);

		Task<T> PostJsonAsync<T>(Uri requestUri, string json);
	}
}
