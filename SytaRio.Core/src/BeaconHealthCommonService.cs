/*
 * Keeps the latest battery reading for each beacon in one settings entry and uploads the collected
 * readings in the background. The constructor loads the stored entry. StoreBeaconHealth replaces a
 * beacon's record and saves it at once. SubmitBeaconHealth sends the collected records and clears
 * memory and storage only when the API reports success. The object in memory and the stored entry
 * share one settings key, so loading again returns whatever was last saved.
 */
using System;
using System.Collections.Generic;
using MvvmCross;
using SytaRio.Core.Services;
using Microsoft.Extensions.Logging;
using ALVETRA.Xamarin.Core.Services.Interfaces;

namespace SytaRio.Core
{
    public class BeaconHealthCommonService
    {
        private readonly ISytaRioApiService _apiService = Mvx.IoCProvider.Resolve<ISytaRioApiService>();
        private readonly ISettingsService<AppSettings> _settingsService = Mvx.IoCProvider.Resolve<ISettingsService<AppSettings>>();
        /// <summary>
        /// Not null once the constructor has run, because LoadBeaconHealthInfo falls back to an
        /// empty instance.
        /// </summary>
        private BeaconHealthInfo? _beaconHealthInfo;
        private readonly ILogger _logger;

        public BeaconHealthCommonService(ILogger logger)
        {
            _logger = logger;
            LoadBeaconHealthInfo();
        }


        public void LoadBeaconHealthInfo()
        {

            var health = _settingsService.GetSetting<BeaconHealthInfo>("becons_health.v1.0.json");
            _beaconHealthInfo = health ?? new BeaconHealthInfo();
        }

        public void StoreBeaconHealth(string sBeaconId, float battery)
        {
            // A fresh or reset entry has no dictionary, so the first store creates it.
            _beaconHealthInfo.HealthInfo ??= new Dictionary<string, BeaconHealth>();
            var health = new BeaconHealth
            {
                SBeaconId = sBeaconId,
                UpdatedUtc = DateTime.UtcNow,
                Battery = battery
            };
            // The indexer overwrites an existing record, so storing beacon A at 80 and then at 75
            // keeps one record, with 75 and the newer time.
            _beaconHealthInfo.HealthInfo[sBeaconId] = health;
            _settingsService.SetSetting<BeaconHealthInfo>("becons_health.v1.0.json", _beaconHealthInfo);
        }

        public void SubmitBeaconHealth()
        {
            if (_beaconHealthInfo?.HealthInfo == null || _beaconHealthInfo.HealthInfo.Count == 0)
            {
                return;
            }

            // The task works on this captured dictionary even if the field is replaced while it
            // runs.
            var healthInfo = _beaconHealthInfo.HealthInfo;

            Task.Run(async () =>
            {
                bool isSubmitted = false;
                try
                {
                    var healthInfoList = healthInfo.Select(r => r.Value).ToList();
                    isSubmitted = await _apiService.SubmitBeaconHealthInfo("Ho414", healthInfoList);
                }
                catch (Exception e)
                {
                    // A failure is only traced, and the records stay stored for the next submit.
                    _logger.LogTrace($"{nameof(SubmitBeaconHealth)} fail to submit beacon health info, ignore {e}");
                }

                if (isSubmitted)
                {
                    // Replacing the entry in memory and in storage keeps the same readings from
                    // being sent again.
                    _beaconHealthInfo = new BeaconHealthInfo();
                    _settingsService.SetSetting<BeaconHealthInfo>("becons_health.v1.0.json", _beaconHealthInfo);
                }
            });
        }
    }
}
