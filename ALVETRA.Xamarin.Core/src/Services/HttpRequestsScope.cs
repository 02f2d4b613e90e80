namespace ALVETRA.Xamarin.Core.Services
{
    /// <summary>
    /// A busy scope for one HTTP action, kept in the same job list as JobsScope.
    /// </summary>
    public class HttpRequestsScope : JobsScope
    {
        private HttpRequestsScope(string action) : base(action)
        {
        }

        public static HttpRequestsScope CreateAndStart(string action)
        {
            return new HttpRequestsScope(action);
        }
    }
}
