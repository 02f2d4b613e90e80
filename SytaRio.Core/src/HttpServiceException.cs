/*
 * Wraps a failed service call with a connectivity snapshot taken when the wrapper is built, and
 * with the HTTP status when the inner error is a Refit ApiException. It also serves as an equality
 * comparer over the inner error's type and message, the status and the connectivity dictionary.
 */
using System.Net;
using Refit;

namespace SytaRio.Core
{
    public class HttpServiceException : Exception, IEqualityComparer<HttpServiceException>
    {
        public HttpStatusCode? HttpStatusCode { get; set; }
        public Dictionary<string, object>? ConnectivityInfo { get; set; }

        /// <summary>
        /// The message comes from the inner exception, and an IConnectivityService must already be
        /// registered in the container.
        /// </summary>
        public HttpServiceException(Exception innerException) : base(innerException.Message, innerException)
        {
            var connectivityService = MvvmCross.Mvx.IoCProvider.Resolve<IConnectivityService>();
            ConnectivityInfo = connectivityService.GetConnectivityInfo();

            if (innerException is ApiException apiEx)
            {
                HttpStatusCode = apiEx.StatusCode;
            }
        }

        public bool Equals(HttpServiceException? x, HttpServiceException? y)
        {
            if (ReferenceEquals(x, y)) return true;
            if (x is null || y is null) return false;
            var inner = x.InnerException?.GetType() == y.InnerException?.GetType()
                && x.InnerException?.Message == y.InnerException?.Message;
            // ConnectivityInfo is compared by reference, so two snapshots with equal contents
            // count as equal only when they are the same dictionary.
            return inner
                && x.HttpStatusCode == y.HttpStatusCode
                && x.ConnectivityInfo == y.ConnectivityInfo;
        }
        public int GetHashCode(HttpServiceException obj)
        {
            return HashCode.Combine( obj.InnerException?.GetType(), obj.InnerException?.Message, obj.HttpStatusCode
                , obj.ConnectivityInfo);
        }
    }
}
