// Stand-in for Android.Locations (Mono.Android): a location keeps its coordinates, accuracy and
// altitude; the location manager keeps the listeners asking for updates (asking again replaces a
// listener's request) and hands them each fix the host reports, and knows each provider's last
// fix; an app without the location permission is refused, as Android refuses it
// (SecurityException), so it gets nothing.
using Android.OS;
using Android.Runtime;

namespace Android.Locations
{
    public enum Availability
    {
        OutOfService = 0,
        TemporarilyUnavailable = 1,
        Available = 2,
    }

    public class Location : Java.Lang.Object
    {
        private float _accuracy;
        private double _altitude;

        public Location(string provider)
        {
            Provider = provider;
        }

        public string Provider { get; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public bool HasAccuracy { get; private set; }

        public float Accuracy
        {
            get => _accuracy;
            set
            {
                _accuracy = value;
                HasAccuracy = true;
            }
        }

        public bool HasAltitude { get; private set; }

        public double Altitude
        {
            get => _altitude;
            set
            {
                _altitude = value;
                HasAltitude = true;
            }
        }

        public override string ToString() => $"Location[{Provider} {Latitude},{Longitude}]";
    }

    public interface ILocationListener : IJavaObject
    {
        void OnLocationChanged(Location location);

        void OnProviderDisabled(string provider);

        void OnProviderEnabled(string provider);

        void OnStatusChanged(string provider, [GeneratedEnum] Availability status, Bundle extras);
    }

    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";
        public const string PassiveProvider = "passive";

        private readonly List<(string Provider, ILocationListener Listener)> _listeners = new();
        private readonly Dictionary<string, Location> _lastFixes = new();

        public void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener)
        {
            CheckPermission();
            lock (_listeners)
            {
                _listeners.RemoveAll(l => l.Listener == listener);
                _listeners.Add((provider, listener));
            }
        }

        /// <summary>The provider's last fix, null before its first.</summary>
        public Location GetLastKnownLocation(string provider)
        {
            CheckPermission();
            lock (_listeners)
                return _lastFixes.GetValueOrDefault(provider);
        }

        public void RemoveUpdates(ILocationListener listener)
        {
            lock (_listeners)
                _listeners.RemoveAll(l => l.Listener == listener);
        }

        /// <summary>A fix from a provider: each listener of that provider is told.</summary>
        public void ReportLocation(Location location)
        {
            List<ILocationListener> listeners;
            lock (_listeners)
            {
                _lastFixes[location.Provider] = location;
                listeners = _listeners.Where(l => l.Provider == location.Provider).Select(l => l.Listener).ToList();
            }
            foreach (var listener in listeners)
                listener.OnLocationChanged(location);
        }

        private static void CheckPermission()
        {
            if (Android.App.Application.Context.PackageManager.CheckPermission(Android.Manifest.Permission.AccessFineLocation) != Android.Content.PM.Permission.Granted)
                throw new Java.Lang.SecurityException();
        }
    }
}
