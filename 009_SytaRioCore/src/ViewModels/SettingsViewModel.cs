using MvvmCross.ViewModels;
using MvvmCross.Commands;
using ALVETRA.Xamarin.Core.Helpers;
using ALVETRA.Xamarin.Core.Services;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using System.Threading.Tasks;
using SytaRio.Core.Messenger;
using SytaRio.Core.Entities;

namespace SytaRio.Core.ViewModels
{
	public class SettingsViewModel : BaseViewModel
	{
		private readonly ISettingsService<AppSettings> _settingsService;
		private readonly IDialogService _dialogService;
		/// <summary>
		/// Set only when a provider toggle actually changes value, so just reopening settings sends
		/// no message.
		/// </summary>
		private bool _isServiceProvidersChanged;

		public SettingsViewModel(ISettingsService<AppSettings> settingsService, IDialogService dialogService)
		{
			_settingsService = settingsService;
			_dialogService = dialogService;

			ClearRecentStopsCommand = new MvxCommand(async () => await OnClearRecentStopsCommandExecute());
		}

		public bool IsZipCarsEnabled
		{
			get { return _settingsService.Settings.IsZipCarsEnabled; }
			set
			{
				// Assigning the same value returns early, so binding echoes neither set the change
				// flag nor raise notifications.
				if (_settingsService.Settings.IsZipCarsEnabled == value)
					return;

				_settingsService.Settings.IsZipCarsEnabled = value;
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

		#endregion

		/// <summary>
		/// Settings are saved every time the screen deactivates, whether or not anything changed.
		/// </summary>
		public override void Deactivate()
		{
			_settingsService.Save();

			// Only sent after the save above, so listeners reading the providers see the stored
			// values.
			if (_isServiceProvidersChanged)
				MessengerService.Publish(new ChangeServiceItemProvidersMessage(this));

			base.Deactivate();
		}

		private async Task OnClearRecentStopsCommandExecute()
		{
			bool confirm = await _dialogService.Confirm("Do you want to clear all recent stops?", "Confirmation", null, null);

			// A null recent-stops list is swapped for an empty one so later code can add to it;
			// the clear is stored only when Deactivate saves.
			if (confirm)
				if (_settingsService.Settings.Recent20Stops == null)
					_settingsService.Settings.Recent20Stops = new System.Collections.Generic.List<StopDetails>();
				else
					_settingsService.Settings.Recent20Stops.Clear();
		}
	}
}
