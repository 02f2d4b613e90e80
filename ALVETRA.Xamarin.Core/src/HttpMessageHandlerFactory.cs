/*
 * Each call builds a new SocketsHttpHandler with gzip/deflate decompression, a connect timeout,
 * connection-pool limits and keep-alive pings.
 */
#nullable enable
using System;
using System.Net;
using System.Net.Http;

namespace ALVETRA.Xamarin.Core
{
    public class HttpMessageHandlerFactory : IHttpMessageHandlerFactory
    {
        public HttpMessageHandler CreateHandler()
        {
            // Pooled connections close after 2 minutes idle and are replaced after 5 minutes even
            // when busy. While requests are active, a ping goes out after 30 seconds, and the
            // connection drops if no reply arrives within 10 seconds.
            var handler = new SocketsHttpHandler
            {
                AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate,
                ConnectTimeout = TimeSpan.FromSeconds(30),
                PooledConnectionIdleTimeout = TimeSpan.FromMinutes(2),
                PooledConnectionLifetime = TimeSpan.FromMinutes(5),
                KeepAlivePingDelay = TimeSpan.FromSeconds(30),
                KeepAlivePingTimeout = TimeSpan.FromSeconds(10),
                KeepAlivePingPolicy = HttpKeepAlivePingPolicy.WithActiveRequests
            };
            return handler;
        }
    }
}
