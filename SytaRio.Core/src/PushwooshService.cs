namespace SytaRio.Core
{
	using System.Collections.Generic;
	using System.Linq;
	using ALVETRA.Xamarin.Core.Services.Interfaces;
	using SytaRio.Core.ViewModels;
	using MvvmCross;

	/// <summary>
	/// Base push service that always reports push as disabled and leaves registration and route
	/// tagging to subclasses.
	/// </summary>
	public abstract class PushwooshService : IPushwooshService
	{
        public bool IsPushwooshEnabled => false;
        public abstract void RegisterForPushes();
        public abstract void SendRouteTag();

        /// <summary>
        /// Takes the three newest recent routes by DateUtc and then drops blank names, so one blank
        /// among them yields two names; returns null when settings hold no route map.
        /// </summary>
        public List<string> GetRouteListForTag()
        {
            var settingsService = Mvx.IoCProvider.Resolve<ISettingsService<AppSettings>>();

            var routes =
                settingsService.Settings.RecentViewedRoutes?.Select(r => r.Value)
                    .OrderByDescending(r => r.DateUtc)
                    .Take(3)
                    .ToList();


            return routes?.Where(r => !string.IsNullOrWhiteSpace(r.RouteName)).Select(r => r.RouteName).ToList();
        }

	}
}
