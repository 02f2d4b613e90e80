/*
 * Runs a timed Bluetooth scan with BLUBeaconManager and records each found BLUSBeacon's battery
 * voltage through ITrackingService. When the scan stops, the collected readings are submitted.
 * Start creates the manager and filter and schedules Stop after
 * Constants.Settings.BeaconHealthTrackingTimeout. Stop tears both down and calls
 * SubmitBeaconHealth. The single shared instance holds the manager, so a second Start during a
 * scan returns at once.
 */
using Melvitix.Ios;
using CoreBluetooth;
using Foundation;
using Microsoft.Extensions.Logging;
using MvvmCross;
using System;
using System.Threading.Tasks;
using SytaRio.Core;
using SytaRio.Core.Common;

namespace SytaRio.iOS
{
    /// <summary>
    /// Singleton that scans for a limited time for beacons via the Melvitix SDK, stores their
    /// battery voltage, then submits the results.
    /// </summary>
    public class BeaconHealthService : BLUBeaconManagerDelegate, IBeaconHealthService
    {
        private static BeaconHealthService? _instance;
        private BLUBeaconManager? _bluBeaconManager;
        private ITrackingService? _trackingService;
        private BLUBeaconFilter? _beaconFilter;
        protected ILogger Logger { get; } = Mvx.IoCProvider.Resolve<ILogger<BeaconHealthService>>();

        private bool IsServiceAllowed => _trackingService?.IsBeaconHealthScanAllowed ?? false;

        /// <summary>
        /// Created on first access, which is also when the constructor initializes the tracking
        /// service.
        /// </summary>
        public static BeaconHealthService Instance => _instance ??= new();

        private BeaconHealthService()
        {
            _trackingService = Mvx.IoCProvider.Resolve<ITrackingService>();
            _trackingService.Initialize();
        }

        public void Start()
        {
            Log("Start BeaconHealthService");
            if (!IsServiceAllowed)
            {
                Log("Return. !IsServiceAllowed");
                return;
            }

            // A non-null manager means a scan is already running.
            if (_bluBeaconManager != null)
            {
                return;
            }

            try
            {
                _bluBeaconManager = new BLUBeaconManager(this);
                _beaconFilter = new BLUBeaconFilter();
                _bluBeaconManager.AddFilter(_beaconFilter);       // BLUBeaconManager needs this "magic"
                _bluBeaconManager.StartScanningForBeacons();

                // After the delay the continuation calls Stop, which ends the scan and submits
                // results even if no beacon was found.
                Task.Delay(Constants.Settings.BeaconHealthTrackingTimeout).ContinueWith(t =>
                {
                    Stop();
                });
            }
            catch (Exception ex)
            {
                Log($"fail to start beacon scanning, ignore {ex}");
            }
        }

        public void Stop()
        {
            Log("Stop BeaconHealthService");
            if (_bluBeaconManager is null)
            {
                return;
            }

            try
            {
                _bluBeaconManager.StopScanning();
                _bluBeaconManager.RemoveFilter(_beaconFilter!);
                _bluBeaconManager.Delegate = null;
            }
            catch (Exception ex)
            {
                Logger.LogError($"Fail to stop beacon scanning, ignore {ex}");
            }

            // These are cleared outside the try, so a failed teardown still lets a new Start
            // create a fresh manager.
            _beaconFilter = null;
            _bluBeaconManager = null;

            // Submission happens on every Stop that found a running manager, after teardown.
            _trackingService!.SubmitBeaconHealth();
        }

        public override void CentralManagerDidChangeState(BLUBeaconManager manager, CBManagerState state)
        {
            Log($"CentralManagerDidChangeState: {state}");
        }

        public override void DidFailWithError(BLUBeaconManager manager, NSError error)
        {
            Log($"DidFailWithError: {error}");
        }

        public override void DidFindBeacon(BLUBeaconManager manager, BLUBeacon beacon)
        {
            Log($"DidFindBeacon: {beacon}");
            if (beacon is BLUSBeacon sBeacon)
            {
                var identifier = sBeacon.Identifier.UInt64Value;
                // Example: an identifier of 255 becomes "FF", uppercase hex with no leading zeros.
                var sBeaconId = identifier.ToString("X");
                // Missing battery data is stored as 0.
                var batteryVoltage = sBeacon.Battery?.Voltage ?? 0;
                _trackingService!.StoreBeaconHealth(sBeaconId, batteryVoltage);
            }
        }

        private void Log(string message)
        {
            Logger.LogTrace(message);
        }
    }
}
