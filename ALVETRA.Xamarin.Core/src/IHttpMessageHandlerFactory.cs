/*
 * Supplies the HttpMessageHandler that HTTP clients are built on.
 */
using System.Net.Http;

namespace ALVETRA.Xamarin.Core
{
    public interface IHttpMessageHandlerFactory
    {
        HttpMessageHandler CreateHandler();
    }
}
