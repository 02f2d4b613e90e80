/*
 * Passes AltBeacon's ranging callback on to one delegate field. Each result is logged at trace
 * level, then the collection and region are handed on unchanged to RangeBeaconsInRegion if it is
 * set. The logger comes from the MvvmCross container at construction.
 */
using AltBeacon.Beacon;
using Microsoft.Extensions.Logging;
using MvvmCross;
using System.Collections.Generic;

namespace SytaRio.Droid
{
    // https://altbeacon.github.io/android-beacon-library/javadoc/org/altbeacon/beacon/RangeNotifier.html
    public class BeaconRangeNotifier : Java.Lang.Object, IRangeNotifier
    {
        protected ILogger Logger { get; } = Mvx.IoCProvider.Resolve<ILogger<BeaconRangeNotifier>>();

        public System.Action<ICollection<AltBeacon.Beacon.Beacon>, Region> RangeBeaconsInRegion;

        #region IRangeNotifier

        public void DidRangeBeaconsInRegion(ICollection<AltBeacon.Beacon.Beacon> beacons, Region region)
        {
            Logger.LogTrace($"DidRangeBeaconsInRegion. beacons: {beacons}; region: {region}");
            RangeBeaconsInRegion?.Invoke(beacons, region);
        }

        #endregion
    }
}
