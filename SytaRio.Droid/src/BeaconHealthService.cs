/*
 * Checks the health of nearby beacons on Android by scanning with the beacon SDK for a fixed time
 * and passing each found beacon's identifier and battery voltage to BeaconHealthCommonService.
 * Start runs on the main thread and goes through a brand check, then a combined permission and
 * Bluetooth-enable flow, then a once-per-instance guard, and only then starts scanning. After
 * Constants.Settings.BeaconHealthTrackingTimeout it calls Stop, which submits the collected health
 * data. The permission and enable prompts finish through TaskCompletionSource fields, which
 * SetBluetoothPermissionsResult and SetBluetoothEnableResult complete. Each prompt is abandoned
 * after 10 seconds.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Bluetooth;
using Android.Content;
using Android.Runtime;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using Com.Melvitix.Sdk.Beacons;
using Com.Melvitix.Sdk.Constants;
using Com.Melvitix.Sdk.Utilities;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.ApplicationModel;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Platforms.Android;
using SytaRio.Core;
using SytaRio.Core.Common;

namespace SytaRio.Droid
{
    public class BeaconHealthService : Java.Lang.Object, IBeaconHealthService, BeaconManager.IBeaconListener
    {
        /// <summary>
        /// Public request codes, so permission and activity result handlers can match them to the
        /// two prompts below.
        /// </summary>
        public const int BluetoothRequestCode = 348756;
        public const int BluetoothPermissionsRequest = 348757;

        /// <summary>
        /// Static, so only one permission and enable flow runs at a time across all instances;
        /// released in the finally block on every return path.
        /// </summary>
        static readonly SemaphoreSlim _requestBluetoothPermissionsSemaphore =
            new SemaphoreSlim(1, 1);

        readonly ILogger _logger = Mvx.IoCProvider!.Resolve<ILogger<BeaconHealthService>>();
        readonly IMvxMainThreadAsyncDispatcher _mainThreadDispatcher = Mvx.IoCProvider!.Resolve<IMvxMainThreadAsyncDispatcher>();
        /// <summary>
        /// One-shot guard. It is set only after permissions succeed, so a failed or denied attempt
        /// leaves later Start calls free to try again.
        /// </summary>
        bool _hasExecuted = false;
        BeaconHealthCommonService _beaconHealthCommonService;

        BeaconManager? _beaconManager;

        TaskCompletionSource<bool>? _bluetoothPermissionsCallback;
        TaskCompletionSource<bool>? _bluetoothEnableCallback;

        public BeaconHealthService()
        {
            _beaconHealthCommonService = new BeaconHealthCommonService(_logger);
        }

        /// <summary>
        /// Builds the trace text from the message and caller name: "Start: Completed" when both are
        /// present, only the message when there is no caller, only the caller name when there is no
        /// message (Log() in Start writes "Start"), and nothing when both are empty. Inside a
        /// lambda the caller name is the enclosing method's name.
        /// </summary>
        void Log(string? message = null, [CallerMemberName] string callerName = "")
        {
            string? messageToLog = !string.IsNullOrEmpty(message) && !string.IsNullOrEmpty(callerName) ? $"{callerName}: {message}" :
                                   !string.IsNullOrEmpty(message) ? message :
                                   callerName;

            if (!string.IsNullOrEmpty(messageToLog))
            {
                _logger.LogTrace(messageToLog);
            }
        }

        /// <summary>
        /// Returns true only when a Bluetooth adapter exists, it is enabled and the device-specific
        /// permission set is granted. It may first show the system permission prompt and then the
        /// Bluetooth enable prompt, and each prompt is awaited for at most 10 seconds.
        /// </summary>
        async Task<bool> RequestBluetoothPermissions()
        {
            await _requestBluetoothPermissionsSemaphore.WaitAsync();

            try
            {
                // Prefers the foreground activity and falls back to the application context, so
                // the permission check still works when no activity is current.
                var context = Platform.CurrentActivity ?? global::Android.App.Application.Context;

                if (context == null)
                {
                    Log("Сurrent context is null - return false");
                    return false;
                }

                var permissions = PermissionUtils.GetBluetoothPermissionsBasedOnDevice();

                if (!PermissionUtils.HasBluetoothPermissions(context))
                {
                    var activity = Mvx.IoCProvider!.Resolve<IMvxAndroidCurrentTopActivity>().Activity;

                    if (activity == null)
                    {
                        Log("Сurrent activity is null - return false");
                        return false;
                    }

                    // Only logs whether a rationale should be shown for each permission; it does
                    // not change the flow.
                    foreach (var permission in permissions)
                    {
                        var isRationaleNeeded = ActivityCompat.ShouldShowRequestPermissionRationale(activity, permission);
                        Log($"Permission {permission}: {isRationaleNeeded}");
                    }

                    // A new source is created for each request so that a result from an earlier,
                    // timed-out request cannot complete this one.
                    _bluetoothPermissionsCallback = new TaskCompletionSource<bool>();
                    var resultTask = _bluetoothPermissionsCallback.Task;
                    var delayTask = Task.Delay(10000);

                    ActivityCompat.RequestPermissions(activity, permissions, BluetoothPermissionsRequest);

                    // On success the boolean from the callback is not read. Whether the
                    // permissions were granted is checked again below with HasPermissions.
                    if (await Task.WhenAny(resultTask, delayTask) == delayTask)
                    {
                        Log("Bluetooth permissions request has timed out - return false");
                        return false;
                    }
                }

                var bluetoothManager = context.GetSystemService(Context.BluetoothService) as BluetoothManager;
                var bluetoothAdapter = bluetoothManager?.Adapter;

                if (bluetoothAdapter == null)
                {
                    Log("Bluetooth is not available on this device - return false");
                    return false;
                }
                else if (bluetoothAdapter.IsEnabled && PermissionUtils.HasPermissions(context, permissions))
                {
                    Log("Bluetooth is enabled - return true");
                    return true;
                }
                else
                {
                    // Bluetooth is present but disabled. The enable prompt is shown only when the
                    // permissions are held; otherwise the method returns false.
                    if (PermissionUtils.HasPermissions(context, permissions))
                    {
                        var activity = Mvx.IoCProvider!.Resolve<IMvxAndroidCurrentTopActivity>().Activity;

                        if (activity is null)
                        {
                            Log("Сurrent activity is null - return false");
                            return false;
                        }

                        var intent = new Intent(BluetoothAdapter.ActionRequestEnable);

                        _bluetoothEnableCallback = new TaskCompletionSource<bool>();
                        var resultTask = _bluetoothEnableCallback.Task;
                        var delayTask = Task.Delay(10000);

                        activity.StartActivityForResult(intent, BluetoothRequestCode);

                        if (await Task.WhenAny(resultTask, delayTask) == delayTask)
                        {
                            Log("Bluetooth enable request has timed out - return false");
                            return false;
                        }

                        // Safe to read synchronously, because WhenAny has just shown that
                        // resultTask is complete.
                        var result = resultTask.Result;

                        Log($"The bluetooth enable request result is {result} - return {result}");
                        return result;
                    }
                    else
                    {
                        Log("Bluetooth permissions were not granted - return false");
                        return false;
                    }
                }
            }
            finally
            {
                _requestBluetoothPermissionsSemaphore.Release();
            }
        }

        /// <summary>
        /// Completes the pending permission request. It does nothing when no request has been made,
        /// and TrySetResult ignores any result after the first.
        /// </summary>
        public void SetBluetoothPermissionsResult(bool result)
        {
            _bluetoothPermissionsCallback?.TrySetResult(result);
        }

        /// <summary>
        /// Same as above for the Bluetooth enable prompt. Its value becomes the return value of
        /// RequestBluetoothPermissions.
        /// </summary>
        public void SetBluetoothEnableResult(bool result)
        {
            _bluetoothEnableCallback?.TrySetResult(result);
        }

        public void Start()
        {
            Log();

            // Fire-and-forget, because the returned task is discarded. Every exception is
            // therefore caught and logged inside the lambda so that none goes unobserved.
            _ = _mainThreadDispatcher.ExecuteOnMainThreadAsync(
            async () =>
            {
                try
                {
                    if (!Constants.AppBrand.IsHouston)
                    {
                        Log("Beacon health monitoring is unavailable");
                        return;
                    }

                    if (!await RequestBluetoothPermissions())
                    {
                        Log("Bluetooth permissions were not granted");
                        return;
                    }

                    // Checked after the permission flow, so a repeat Start call can still show the
                    // prompts before it exits here.
                    if (_hasExecuted)
                    {
                        Log("Beacon health monitoring has already run once");
                        return;
                    }

                    _hasExecuted = true;
                    _beaconManager = new BeaconManager(global::Android.App.Application.Context, this);
                    _beaconManager.StartScanning();
                    // The scan runs for this delay and then stops on its own through Stop, which
                    // submits the results.
                    await Task.Delay(Constants.Settings.BeaconHealthTrackingTimeout);
                    Stop();
                }
                catch (Java.Util.ConcurrentModificationException ex)
                {
                    Log($"Skip issue com.melvitix.beeks.sdk.util.BeaconScanService.isBluetoothAvailable, ignore {ex}");
                }
                catch (Exception ex)
                {
                    Log($"Fail to start beacon scanning, ignore {ex}");
                }
                finally
                {
                    Log("Completed");
                }
            });
        }

        /// <summary>
        /// Does nothing unless a scan was started. Clearing _beaconManager before submitting means
        /// a second Stop call does not submit twice. The submit still happens if StopScanning
        /// throws, because those exceptions are only logged.
        /// </summary>
        public void Stop()
        {
            Log();

            if (_beaconManager != null)
            {
                try
                {
                    _beaconManager.StopScanning();
                }
                catch (Java.Util.ConcurrentModificationException ex)
                {
                    Log($"Skip issue com.melvitix.beeks.sdk.util.BeaconScanService.isBluetoothAvailable, ignore {ex}");
                }
                catch (Exception ex)
                {
                    Log($"Fail to stop beacon scanning, ignore {ex}");
                }
                finally
                {
                    Log("Completed");
                }

                _beaconManager = null;
                _beaconHealthCommonService.SubmitBeaconHealth();
            }
        }

        /// <summary>
        /// Only SBeacon instances whose identifier parses as a decimal long are stored; other
        /// beacons and non-numeric identifiers are skipped. The identifier is stored as uppercase
        /// hex, for example 255 becomes "FF". A missing battery reading is stored as voltage 0.
        /// </summary>
        public void OnFound(Beacon? beacon)
        {
            Log($"{beacon} BeaconType: {beacon?.TypeString}");

            try
            {
                if (beacon is SBeacon sBeacon)
                {
                    if (long.TryParse(sBeacon.Identifier?.ToString(), out var beaconIdentifier))
                    {
                        var beaconIdentifierHex = beaconIdentifier.ToString("X");
                        var batteryLevel = (float?)sBeacon.Battery?.Voltage ?? 0;

                        _beaconHealthCommonService.StoreBeaconHealth(beaconIdentifierHex, batteryLevel);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogError($"{nameof(OnFound)}: Failed with {ex}");
            }
        }

        /// <summary>
        /// The remaining listener callbacks only trace the event.
        /// </summary>
        public void OnChange(Beacon? beacon, Distance? distance)
        {
            Log($"Beacon: {beacon}, Distance: {distance}");
        }

        public void OnLost(Beacon? beacon)
        {
            Log($"Beacon: {beacon}");
        }

        public void OnScanningFail(int errorCode)
        {
            Log($"with {errorCode}");
        }
    }
}
