// Stand-in for Android.Net (Mono.Android): URIs and the connectivity manager. The manager knows
// the networks the host tells it of, none at first (offline), and their capabilities.
namespace Android.Net
{
    public class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
        private readonly string _text;

        private Uri(string text)
        {
            _text = text;
        }

        public static Uri Parse(string uriString) => new Uri(uriString);

        /// <summary>The part before the first colon, or null when there is none.</summary>
        public string Scheme => _text.IndexOf(':') is var i && i > 0 ? _text.Substring(0, i) : null;

        /// <summary>The encoded query after '?' and before any '#', or null when there is none.</summary>
        public string EncodedQuery
        {
            get
            {
                var start = _text.IndexOf('?');
                if (start < 0)
                    return null;
                var end = _text.IndexOf('#', start);
                return end < 0 ? _text.Substring(start + 1) : _text.Substring(start + 1, end - start - 1);
            }
        }

        public override string ToString() => _text;
    }

    public enum ConnectivityType
    {
        Mobile = 0,
        Wifi = 1,
    }

    public class NetworkInfo : Java.Lang.Object
    {
        private readonly State _state;

        public NetworkInfo(ConnectivityType type, State state)
        {
            Type = type;
            _state = state;
        }

        public ConnectivityType Type { get; }

        public bool IsConnected => _state == State.Connected;

        public State GetState() => _state;

        public enum State
        {
            Connected,
            Disconnected,
        }
    }

    public enum NetCapability
    {
        Mms = 0,
        Internet = 12,
        NotMetered = 11,
        Validated = 16,
    }

    /// <summary>A network the device is on.</summary>
    public class Network : Java.Lang.Object
    {
        public Network(ConnectivityType type)
        {
            Type = type;
        }

        public ConnectivityType Type { get; }
    }

    /// <summary>What a network can do, as the host tells it, and its signal strength.</summary>
    public class NetworkCapabilities : Java.Lang.Object
    {
        private readonly HashSet<NetCapability> _capabilities;

        public NetworkCapabilities(int signalStrength, params NetCapability[] capabilities)
        {
            SignalStrength = signalStrength;
            _capabilities = new HashSet<NetCapability>(capabilities);
        }

        public int SignalStrength { get; }

        public bool HasCapability(NetCapability capability) => _capabilities.Contains(capability);
    }

    public class ConnectivityManager : Java.Lang.Object
    {
        private readonly Dictionary<ConnectivityType, NetworkInfo> _networks = new();
        private readonly Dictionary<ConnectivityType, NetworkCapabilities> _capabilities = new();

        public void SetNetworkCapabilities(ConnectivityType type, NetworkCapabilities capabilities)
        {
            lock (_networks)
                _capabilities[type] = capabilities;
        }

        /// <summary>The network in use, Wi-Fi first; null when offline.</summary>
        public Network ActiveNetwork => ActiveNetworkInfo is { } info ? new Network(info.Type) : null;

        /// <summary>
        /// Null for no network; else the capabilities the host told for it, or those of a connected
        /// network of its type (on the internet, validated, Wi-Fi not metered; no signal strength given).
        /// </summary>
        public NetworkCapabilities GetNetworkCapabilities(Network network)
        {
            lock (_networks)
                return network == null ? null : _capabilities.TryGetValue(network.Type, out var capabilities) ? capabilities
                    : new NetworkCapabilities(int.MinValue, network.Type == ConnectivityType.Wifi ? new[] { NetCapability.Internet, NetCapability.Validated, NetCapability.NotMetered } : new[] { NetCapability.Internet, NetCapability.Validated });
        }

        public void SetNetworkInfo(NetworkInfo network)
        {
            lock (_networks)
                _networks[network.Type] = network;
        }

        /// <summary>A connected network, Wi-Fi first; null when offline.</summary>
        public NetworkInfo ActiveNetworkInfo
        {
            get
            {
                lock (_networks)
                    return _networks.Values.Where(n => n.IsConnected).OrderByDescending(n => n.Type == ConnectivityType.Wifi).FirstOrDefault();
            }
        }

        public NetworkInfo GetNetworkInfo(ConnectivityType networkType)
        {
            lock (_networks)
                return _networks.TryGetValue(networkType, out var network) ? network : null;
        }
    }
}
