/*
 * Hands out a new HttpClientHandler with default settings on every call.
 */
namespace ALVETRA.Xamarin.Core
{
    using System.Net.Http;

    public class DefaultHttpClientHandlerFactory : IHttpClientHandlerFactory
    {
        public HttpClientHandler CreateHandler()
        {
            return new HttpClientHandler();
        }
    }
}
