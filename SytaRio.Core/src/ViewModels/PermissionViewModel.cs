/*
 * Walks the user through requesting device permissions one screen at a time. Initialize checks
 * Location, Notifications and Bluetooth in that order and keeps only those whose status is still
 * undetermined. Each Continue requests the current permission and advances. When no steps remain,
 * either at start or after the last request, it tells the permission orchestrator the flow is
 * complete and closes itself.
 */
using static SytaRio.Core.Common.Constants;

using System.Collections.Generic;
using System.Threading.Tasks;
using SytaRio.Core.Entities;
using SytaRio.Core.Services.Contracts;
using MvvmCross;
using MvvmCross.Commands;

namespace SytaRio.Core.ViewModels
{
    public class PermissionViewModel : BaseViewModel
    {
        public string PermissionTitle { get; private set; }
        public string PermissionMessage { get; private set; }
        public string IconName { get; private set; }
        /// <summary>
        /// One-based for display: with Location and Bluetooth pending, TotalSteps is 2 and
        /// StepNumber reads 1, then 2.
        /// </summary>
        public int StepNumber => _currentStepIndex + 1;
        public int TotalSteps => _steps.Count;
        public MvxAsyncCommand ContinueCommand { get; }

        private readonly IPermissionService _permissionService = Mvx.IoCProvider.Resolve<IPermissionService>();
        private readonly IPermissionOrchestrator _permissionOrchestrator = Mvx.IoCProvider.Resolve<IPermissionOrchestrator>();
        private readonly List<AppPermissionType> _steps = new List<AppPermissionType>();
        private int _currentStepIndex;

        public PermissionViewModel()
        {
            // Uses the default MvvmCross command settings, which disallow concurrent runs, so a
            // second tap while a request is pending does not start another one.
            ContinueCommand = new MvxAsyncCommand(OnContinue);
        }

        /// <summary>
        /// If nothing is pending, the flow is marked complete and the screen closes during
        /// initialization, before UpdateCurrentStep ever runs. Otherwise the first pending step is
        /// shown.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();
            await BuildSteps();
            if (_steps.Count == 0)
            {
                _permissionOrchestrator.MarkCompleted();
                await NavigationService.Close(this);
                return;
            }

            UpdateCurrentStep();
        }

        /// <summary>
        /// Checks are awaited one after another, so step order follows the fixed array. Types
        /// already granted or denied are skipped entirely.
        /// </summary>
        private async Task BuildSteps()
        {
            var allTypes = new[] { AppPermissionType.Location, AppPermissionType.Notifications, AppPermissionType.Bluetooth };
            foreach (var type in allTypes)
            {
                var status = await _permissionService.CheckAsync(type);
                if (status == AppPermissionStatus.NotDetermined)
                {
                    _steps.Add(type);
                }
            }
        }

        private void UpdateCurrentStep()
        {
            // Avoids indexing past the list when no step remains.
            if (_currentStepIndex >= _steps.Count)
            {
                return;
            }

            var type = _steps[_currentStepIndex];
            switch (type)
            {
                case AppPermissionType.Location:
                    PermissionTitle = SytaRio.Core.Localization.AppStrings.PermissionViewLocationTitle;
                    PermissionMessage = SytaRio.Core.Localization.AppStrings.PermissionViewLocationMessage;
                    IconName = "location";
                    break;
                case AppPermissionType.Notifications:
                    PermissionTitle = SytaRio.Core.Localization.AppStrings.PermissionViewNotificationsTitle;
                    PermissionMessage = SytaRio.Core.Localization.AppStrings.PermissionViewNotificationsMessage;
                    IconName = "notifications";
                    break;
                case AppPermissionType.Bluetooth:
                    PermissionTitle = SytaRio.Core.Localization.AppStrings.PermissionViewBluetoothTitle;
                    PermissionMessage = SytaRio.Core.Localization.AppStrings.PermissionViewBluetoothMessage;
                    IconName = "bluetooth";
                    break;
            }

            // Raises change notifications for every property, so the computed StepNumber and
            // TotalSteps refresh along with the title, message and icon.
            RaiseAllPropertiesChanged();
        }

        /// <summary>
        /// Relies on Initialize having left at least one step and the index within range.
        /// </summary>
        private async Task OnContinue()
        {
            var type = _steps[_currentStepIndex];
            var status = await _permissionService.RequestAsync(type);

            // A request that still returns undetermined keeps the user on the same step so
            // Continue can retry. Granted and denied both advance.
            if (status == AppPermissionStatus.NotDetermined)
            {
                return;
            }

            _currentStepIndex++;
            if (_currentStepIndex >= _steps.Count)
            {
                _permissionOrchestrator.MarkCompleted();
                await NavigationService.Close(this);
            }
            else
            {
                UpdateCurrentStep();
            }
        }
    }
}
