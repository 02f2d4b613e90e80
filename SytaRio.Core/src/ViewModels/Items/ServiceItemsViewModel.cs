/*
 * Loads the service items (rental cars, shared cars and bikes) from every provider enabled in the
 * app settings and publishes them as one tagged list. A single load queries the four providers at
 * the same time, joins their results and sends a DisplayServiceItemsMessage. The _isLoading flag
 * shapes the flow: while a load runs, both Activate and provider-change messages do nothing. A
 * change message only clears ServiceItems, and the next Activate then reloads.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Plugin.Messenger;
using ALVETRA.Xamarin.Core.Helpers;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;
using SytaRio.Core.Helpers;
using SytaRio.Core.Messenger;
using SytaRio.Core.Entities;
using SytaRio.Core.Services;

namespace SytaRio.Core.ViewModels.Items
{
	public class ServiceItemsViewModel : BaseItemViewModel
	{
		#region  Data members

		 private ISytaRioApiService _apiService;

        private ISettingsService<AppSettings> _settingsService;

        private IMvxMessenger _messengerService;

        /// <summary>
        /// Holding the token keeps the subscription alive, because MvvmCross drops a subscription
        /// once its token is garbage collected.
        /// </summary>
        private MvxSubscriptionToken _changeServiceItemProvidersToken;

		/// <summary>
		/// This is true from the start of LoadServiceItems until just after the publish, so
		/// Activate and change messages are ignored for that whole span.
		/// </summary>
		private bool _isLoading;

		#endregion

		#region  Constructors

		public ServiceItemsViewModel(
			ISytaRioApiService apiService
            , ISettingsService<AppSettings> settingsService
            , IMvxMessenger messengerService)
        {
            _apiService = apiService;
            _settingsService = settingsService;
            _messengerService = messengerService;

            _changeServiceItemProvidersToken = _messengerService.SubscribeOnMainThread<ChangeServiceItemProvidersMessage>(OnChangeServiceItemProvidersMessage);
		}

		#endregion

		#region  Properties

        public bool NeedReloadServiceItems { get; set; }
        public List<ServiceItem> ServiceItems { get; set;}

		#endregion

		#region  Methods

        /// <summary>
        /// Loads only when there is no list yet, either on first use or after a change message has
        /// set ServiceItems to null.
        /// </summary>
        public void Activate()
        {
			if (_isLoading)
				return;
			
            if (ServiceItems == null)
            {
                LoadServiceItems();
            }
        }

        private void OnChangeServiceItemProvidersMessage(ChangeServiceItemProvidersMessage message)
        {
			if (_isLoading)
				return;
			
            // Setting the list to null marks it stale. Nothing is fetched here; the reload waits
            // for the next Activate.
            ServiceItems = null;
        }

        public void LoadServiceItems()
        {
            ActionHelper.SafeExecute(async () => {

				_isLoading = true;
				
				// All four calls start before the first await, so the provider requests run at the
				// same time and WhenAll waits for the slowest one.
				var loadZipCarsTask = LoadZipCarsAsync();
				var loadHertzCarsTask = LoadHertzCarsAsync();
				var loadCars2GoTask = LoadCars2GoAsync();
				var loadCapitalBikesTask = LoadCapitalBikesAsync();

                await Task.WhenAll(loadZipCarsTask, loadHertzCarsTask, loadCars2GoTask, loadCapitalBikesTask);

                // A new list replaces the old one, and a provider whose result is null adds
                // nothing. For example, if only Hertz is enabled and returns 5 cars, the list
                // holds those 5, each typed Hertz.
                ServiceItems = new List<ServiceItem>();

				if (loadZipCarsTask.Result != null)
					AddServiceItems(loadZipCarsTask.Result, ServiceItemType.ZipCars);
				
				if (loadHertzCarsTask.Result != null)
					AddServiceItems(loadHertzCarsTask.Result, ServiceItemType.Hertz);

				if (loadCars2GoTask.Result != null)
					AddServiceItems(loadCars2GoTask.Result, ServiceItemType.Car2Go);

				if (loadCapitalBikesTask.Result != null)
					AddServiceItems(loadCapitalBikesTask.Result, ServiceItemType.CapitalBike);
				
                // The publish happens at least 3000 ms after the loads finish, and _isLoading
                // stays true during that wait.
                await Task.Delay(3000);

                _messengerService.Publish(new DisplayServiceItemsMessage(this) { ServiceItems = ServiceItems });

				_isLoading = false;
			}, null, "LoadServiceItems");
        }

		private void AddServiceItems(IEnumerable<ServiceItem> items, ServiceItemType type)
		{
			// List<T> is invariant, so a List<RentalCarItem> passed here does not cast to
			// List<ServiceItem>. ToList then builds a new list holding the same objects, which
			// means setting Type still changes the callers' items.
			var listItems = items as List<ServiceItem> ?? items.ToList();
			foreach (var item in listItems)
			{
				item.Type = type;
			}

			ServiceItems.AddRange(listItems);
		}

        /// <summary>
        /// Each loader returns null without calling the API when its provider is switched off in
        /// settings; otherwise it returns what ProcessApiRequest gives back.
        /// </summary>
        private async Task<List<RentalCarItem>> LoadZipCarsAsync()
        {
            return _settingsService.Settings.IsZipCarsEnabled
                ? await ApiHelpers.ProcessApiRequest(() => _apiService.GetZipCars())
                : null;
        }

        private async Task<List<RentalCarItem>> LoadHertzCarsAsync()
        {
            return _settingsService.Settings.IsHertzCarsEnabled
                ? await ApiHelpers.ProcessApiRequest(() => _apiService.GetHertzCars())
                : null;
        }

        private async Task<List<Car2GoItem>> LoadCars2GoAsync()
        {
            return _settingsService.Settings.IsCars2GoEnabled
                ? await ApiHelpers.ProcessApiRequest(() => _apiService.GetCars2Go())
                : null;
        }

        private async Task<List<CapitalBikeItem>> LoadCapitalBikesAsync()
        {
            return _settingsService.Settings.IsCapitalBikesEnabled
                ? await ApiHelpers.ProcessApiRequest(() => _apiService.GetCapitalBikes())
                : null;
        }

		#endregion
	}
}
