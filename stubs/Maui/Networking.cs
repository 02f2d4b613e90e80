// Stand-in for Microsoft.Maui.Networking (Microsoft.Maui.Essentials): the network access and
// connection kinds, and their changes, as the device player reports them.
namespace Microsoft.Maui.Networking
{
    /// <summary>
    /// Local and ConstrainedInternet are missing here, and Internet is 2, not MAUI's 4.
    /// </summary>
    public enum NetworkAccess
    {
        Unknown,
        None,
        Internet
    }

    /// <summary>
    /// MAUI also has Bluetooth and Ethernet.
    /// </summary>
    public enum ConnectionProfile
    {
        Unknown,
        Cellular,
        WiFi
    }

    public class ConnectivityChangedEventArgs : EventArgs
    {
        public ConnectivityChangedEventArgs(NetworkAccess access)
        {
            NetworkAccess = access;
        }

        public NetworkAccess NetworkAccess { get; }
    }

    public interface IConnectivity
    {
        NetworkAccess NetworkAccess { get; }
        IEnumerable<ConnectionProfile> ConnectionProfiles { get; }
        event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;
    }

    public static class Connectivity
    {
        public static IConnectivity Current { get; private set; }

        public static void SetCurrent(IConnectivity implementation) => Current = implementation;

        public static NetworkAccess NetworkAccess => Current.NetworkAccess;

        public static IEnumerable<ConnectionProfile> ConnectionProfiles => Current.ConnectionProfiles;

        public static event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged
        {
            add => Current.ConnectivityChanged += value;
            remove => Current.ConnectivityChanged -= value;
        }
    }
}
