using Cirrious.CrossCore.IoC;
using Cirrious.MvvmCross.ViewModels;


namespace SytaRio.Core
{
	public class App : MvxApplication
	{
		public App()
		{
        }

		public override void Initialize()
		{
			// Registers every creatable type whose name ends in "Service" against its interfaces
			// as a lazy singleton. The explicit registrations below then replace some of these.
			CreatableTypes()
				.EndingWith("Service")
				.AsInterfaces()
				.RegisterAsLazySingleton();

            Cirrious.CrossCore.Mvx.RegisterType<ALVETRA.Xamarin.Core.IHttpClientHandlerFactory, ALVETRA.Xamarin.Core.DefaultHttpClientHandlerFactory>();
			Cirrious.CrossCore.Mvx.RegisterType<IRoutingService, RoutingService>();
			Cirrious.CrossCore.Mvx.RegisterType<ILandmarkAppActivationService, DefaultLandmarkAppActivationService>();
			// One instance is registered under both the interface and the concrete type, so both
			// resolve to the same object.
			var locationService = new ProxyLocationService();
			Cirrious.CrossCore.Mvx.RegisterSingleton<ILocationService>(locationService);
			Cirrious.CrossCore.Mvx.RegisterSingleton<ProxyLocationService>(locationService);
			// RegisterType creates a new instance on each resolve, and each one runs CreateTable
			// and opens its own connection.
			Cirrious.CrossCore.Mvx.RegisterType<SytaRio.Core.Data.IFavouriteDirectionDataService, SytaRio.Core.Data.FavouriteDirectionDataService>();
			Cirrious.CrossCore.Mvx.RegisterType<SytaRio.Core.Data.ILatestViewedDataService, SytaRio.Core.Data.LatestViewedDataService>();
			Cirrious.CrossCore.Mvx.LazyConstructAndRegisterSingleton<NearbyArrivalsService, NearbyArrivalsService>();

			// register our start navigation
			Cirrious.CrossCore.Mvx.LazyConstructAndRegisterSingleton<IMvxAppStart, SytaRio.Core.ViewModels.AppStart>();
		}
	}
}
