/*
 * Contract for a factory that supplies HttpClientHandler instances to callers.
 */
using System.Net.Http;

namespace ALVETRA.Xamarin.Core
{
    public interface IHttpClientHandlerFactory
    {
        HttpClientHandler CreateHandler();
    }
}
