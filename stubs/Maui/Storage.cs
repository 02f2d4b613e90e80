// Stand-in for Microsoft.Maui.Storage (Microsoft.Maui.Essentials): the secure key store the
// device player provides.
namespace Microsoft.Maui.Storage
{
    public interface ISecureStorage
    {
        Task<string> GetAsync(string key);
        Task SetAsync(string key, string value);
        bool Remove(string key);
    }

    public static class SecureStorage
    {
        public static ISecureStorage Default { get; private set; }

        public static void SetDefault(ISecureStorage implementation) => Default = implementation;
    }
}
