/*
 * Supplies a new ModernHttpClient NativeMessageHandler on each call, so HTTP requests use
 * Android's native networking stack.
 */
using ALVETRA.Xamarin.Core;
using ModernHttpClient;
using System.Net.Http;

namespace ALVETRA.Xamarin.Android
{
    public class PlatformHttpClientHandlerFactory : IHttpClientHandlerFactory
    {
        public HttpClientHandler CreateHandler()
        {
            return new NativeMessageHandler();
        }
    }
}
