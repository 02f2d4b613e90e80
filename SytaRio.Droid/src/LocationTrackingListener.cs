/*
 * Turns Android location-provider callbacks into a .NET event. A changed location is logged and
 * raised through OnLocationChangedEvent, while provider enable, disable and status changes are
 * only logged. The provider name given to the constructor is used only in a log line. The logger
 * is resolved from the MvvmCross container when an instance is created.
 */
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using Microsoft.Extensions.Logging;
using MvvmCross;
using System;

namespace SytaRio.Droid
{
    // LISTEN FOR LOCATION CHANGE
    public class LocationTrackingListener : Java.Lang.Object, ILocationListener
    {
        protected ILogger Logger { get; } = Mvx.IoCProvider.Resolve<ILogger<LocationTrackingListener>>();

        public LocationTrackingListener(string provider)
        {
            Logger.LogTrace("LocationListener: " + provider);
        }

        public void OnLocationChanged(Location location)
        {
            Logger.LogTrace($"LocationChanged: {location}");
            OnLocationChangedEvent?.Invoke(this, location);
        }

        /// <summary>
        /// Starts with an empty handler, so raising the event still works after every subscriber
        /// has detached.
        /// </summary>
        public event EventHandler<Location> OnLocationChangedEvent = delegate { };

        public void OnProviderDisabled(string provider)
        {
            Logger.LogTrace("Provider disabled: " + provider);
        }

        public void OnProviderEnabled(string provider)
        {
            Logger.LogTrace("Provider enabled: " + provider);
        }

        public void OnStatusChanged(string provider, [GeneratedEnum] Availability status, Bundle extras)
        {
            Logger.LogTrace($"Location provider {provider} status changed to {status} | Extras: {extras}");
        }
    }
}
