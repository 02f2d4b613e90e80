/*
 * Backs the settings screen: each switch reads and writes a field of the shared settings object
 * directly, and writes only when the value really changes. Nothing is saved as switches move;
 * Deactivate saves everything at once and, if a service provider switch was written, publishes
 * ChangeServiceItemProvidersMessage. Offline vibration also refreshes recent-stop tracking at
 * once, the trip order is picked from a dialog listing every TripMinimizeType, and clearing recent
 * stops asks for confirmation first.
 */
using MvvmCross.ViewModels;
using MvvmCross.Commands;
using ALVETRA.Xamarin.Core.Helpers;
using ALVETRA.Xamarin.Core.Services;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using System.Threading.Tasks;
using SytaRio.Core.Messenger;
using SytaRio.Core.Entities;
using SytaRio.Core.Localization;

namespace SytaRio.Core.ViewModels
{
	public class SettingsViewModel : BaseViewModel
	{
		private readonly ISettingsService<AppSettings> _settingsService;
		private readonly IDialogService _dialogService;
		private readonly ITrackingService _trackingService;
		/// <summary>
		/// Set by any of the four provider switches and never reset, so every later Deactivate of
		/// this instance publishes the change message.
		/// </summary>
		private bool _isServiceProvidersChanged;

		public SettingsViewModel(ISettingsService<AppSettings> settingsService, IDialogService dialogService, ITrackingService trackingService)
		{
			_settingsService = settingsService;
			_dialogService = dialogService;
			_trackingService = trackingService;

			ClearRecentStopsCommand = new MvxCommand(async () => await OnClearRecentStopsCommandExecute());
			UpdateTripOrderCommand = new MvxCommand(async () => await OnUpdateTripOrderCommandExecute());
		}

		public string Title => AppStrings.MenuViewSettings;

		public bool IsTrackingModeAvailable => _trackingService.IsTrackingModeAvailable;

		public bool IsPlatformForRecentStopTrackingSupported => _trackingService.IsPlatformForRecentStopTrackingSupported;

		public string OfflineVibrationDescription => AppStrings.SettingsViewOfflineVibrationDescription;

		public string TripMinimizeTitle => _settingsService.Settings.TripMinimize.GetStringValue();

		public bool IsPulseVibrationEnabled
		{
			get { return _settingsService.Settings.IsPulseVibrationEnabled; }
			set
			{
				// The early return keeps a write of the same value from raising a change; each
				// switch below has the same guard.
				if (_settingsService.Settings.IsPulseVibrationEnabled == value)
					return;

				_settingsService.Settings.IsPulseVibrationEnabled = value;
				RaisePropertyChanged(() => IsPulseVibrationEnabled);
			}
		}

		/// <summary>
		/// Recent stops are monitored only while offline vibration is on, so the monitoring follows
		/// the switch at once.
		/// </summary>
		public bool IsOfflineVibrationEnabled
		{
			get { return _settingsService.Settings.IsOfflineVibrationEnabled; }
			set
			{
				if (_settingsService.Settings.IsOfflineVibrationEnabled == value)
					return;

				_settingsService.Settings.IsOfflineVibrationEnabled = value;
				_trackingService.UpdateRecentStopsTracking();
				RaisePropertyChanged(() => IsOfflineVibrationEnabled);
			}
		}

		public bool IsZipCarsEnabled
		{
			get { return _settingsService.Settings.IsZipCarsEnabled; }
			set
			{
				if (_settingsService.Settings.IsZipCarsEnabled == value)
					return;

				_settingsService.Settings.IsZipCarsEnabled = value;
				// Provider switches only mark the change; subscribers are told once, in
				// Deactivate.
				_isServiceProvidersChanged = true;

				RaisePropertyChanged(() => IsZipCarsEnabled);
			}
		}

		public bool IsCapitalBikesEnabled
		{
			get { return _settingsService.Settings.IsCapitalBikesEnabled; }
			set
			{
				if (_settingsService.Settings.IsCapitalBikesEnabled == value)
					return;

				_settingsService.Settings.IsCapitalBikesEnabled = value;
				_isServiceProvidersChanged = true;

				RaisePropertyChanged(() => IsCapitalBikesEnabled);
			}
		}

		public bool IsCars2GoEnabled
		{
			get { return _settingsService.Settings.IsCars2GoEnabled; }
			set
			{
				if (_settingsService.Settings.IsCars2GoEnabled == value)
					return;

				_settingsService.Settings.IsCars2GoEnabled = value;
				_isServiceProvidersChanged = true;

				RaisePropertyChanged(() => IsCars2GoEnabled);
			}
		}

		public bool IsHertzCarsEnabled
		{
			get { return _settingsService.Settings.IsHertzCarsEnabled; }
			set
			{
				if (_settingsService.Settings.IsHertzCarsEnabled == value)
					return;

				_settingsService.Settings.IsHertzCarsEnabled = value;
				_isServiceProvidersChanged = true;

				RaisePropertyChanged(() => IsHertzCarsEnabled);
			}
		}

		#region Commands

		public MvxCommand ClearRecentStopsCommand { get; set; }

		public MvxCommand UpdateTripOrderCommand { get; set; }

		#endregion

		public override void Deactivate()
		{
			// This save also stores the trip order and cleared recents, which their commands
			// change without saving.
			_settingsService.Save();

			// Example: turning Zip cars on and then off leaves the value as it was, but the flag
			// stays set, so the message is still published.
			if (_isServiceProvidersChanged)
				MessengerService.Publish(new ChangeServiceItemProvidersMessage(this));

			base.Deactivate();
		}

		/// <summary>
		/// The trip planner orders the trips found by the order picked here.
		/// </summary>
		private async Task OnUpdateTripOrderCommandExecute()
		{
			// The dialog's buttons follow this array's order, so the returned index maps straight
			// back to the picked value; a negative index means cancelled.
			var orders = Enum.GetValues<TripMinimizeType>();
			var selected = await _dialogService.Select(string.Empty, string.Empty, true, orders.Select(o => o.GetStringValue()).ToArray());
			if (selected < 0)
				return;

			_settingsService.Settings.TripMinimize = orders[selected];
			RaisePropertyChanged(() => TripMinimizeTitle);
		}

		private async Task OnClearRecentStopsCommandExecute()
		{
			bool confirm = await _dialogService.Confirm("Do you want to clear all recent stops?", "Confirmation", null, null);

			// The else belongs to the inner if: declining does nothing, while on confirm a missing
			// list becomes an empty one and an existing list is emptied in place.
			if (confirm)
				if (_settingsService.Settings.Recent20Stops == null)
					_settingsService.Settings.Recent20Stops = new System.Collections.Generic.List<StopDetails>();
				else
					_settingsService.Settings.Recent20Stops.Clear();
		}
	}
}
