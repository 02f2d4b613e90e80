// Stand-in for Android.Net (Mono.Android): URIs and the connectivity manager. The manager knows
// the networks the host tells it of, none at first (offline).
namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        private readonly string _text;

        private Uri(string text)
        {
            _text = text;
        }

        public static Uri Parse(string uriString) => new Uri(uriString);

        /// <summary>The part before the first colon, or null when there is none.</summary>
        public string Scheme => _text.IndexOf(':') is var i && i > 0 ? _text.Substring(0, i) : null;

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

    public class ConnectivityManager : Java.Lang.Object
    {
        private readonly Dictionary<ConnectivityType, NetworkInfo> _networks = new();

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
