/*
 * Passes AltBeacon's monitoring callbacks on to three delegate fields. Each Did* method logs the
 * event at trace level and then calls its matching delegate; if that delegate is unset, the method
 * only logs. The logger comes from the MvvmCross container when an instance is created, so that
 * container must already be set up.
 */
using AltBeacon.Beacon;
using Microsoft.Extensions.Logging;
using MvvmCross;
using System;

namespace SytaRio.Droid
{
    // https://altbeacon.github.io/android-beacon-library/javadoc/org/altbeacon/beacon/MonitorNotifier.html
    public class BeaconMonitorNotifier : Java.Lang.Object, IMonitorNotifier
    {
        protected ILogger Logger { get; } = Mvx.IoCProvider.Resolve<ILogger<BeaconMonitorNotifier>>();

        /// <summary>
        /// These are public fields, so the owner sets each handler by direct assignment.
        /// </summary>
        public Action<int, Region> DetermineStateForRegion;
        public Action<Region> EnterRegion;
        public Action<Region> ExitRegion;

        #region IMonitorNotifier

        public void DidDetermineStateForRegion(int state, Region region)
        {
            Logger.LogTrace($"DidDetermineStateForRegion: state: {state}; region: {region}");
            DetermineStateForRegion?.Invoke(state, region);
        }

        public void DidEnterRegion(Region region)
        {
            Logger.LogTrace($"DidEnterRegion: {region}");
            EnterRegion?.Invoke(region);
        }

        public void DidExitRegion(Region region)
        {
            Logger.LogTrace($"DidExitRegion: {region}");
            ExitRegion?.Invoke(region);
        }

        #endregion
    }
}
