/*
 * Configures the MvvmCross container at startup and sets the first navigation. Initialize first
 * registers every creatable type whose name ends in "Service" as a lazy singleton under its
 * interfaces, then adds explicit registrations. RegisterType entries give a new instance on each
 * resolve, while RegisterSingleton entries share one object.
 */
using MvvmCross;
using MvvmCross.IoC;
using MvvmCross.ViewModels;
using SytaRio.Core.Data;


namespace SytaRio.Core
{
	public class App : MvxApplication
	{
		public App()
		{
        }

		public override void Initialize()
		{
			CreatableTypes()
				.EndingWith("Service")
				.AsInterfaces()
				.RegisterAsLazySingleton();

            Mvx.IoCProvider.RegisterType<ALVETRA.Xamarin.Core.IHttpClientHandlerFactory, ALVETRA.Xamarin.Core.DefaultHttpClientHandlerFactory>();
			Mvx.IoCProvider.RegisterType<IRoutingService, RoutingService>();
			Mvx.IoCProvider.RegisterType<ILandmarkAppActivationService, DefaultLandmarkAppActivationService>();
			// One ProxyLocationService object is registered under both ILocationService and its
			// own type, so either lookup returns the same instance and the same state.
			var locationService = new ProxyLocationService();
			Mvx.IoCProvider.RegisterSingleton<ILocationService>(locationService);
			Mvx.IoCProvider.RegisterSingleton<ProxyLocationService>(locationService);
			Mvx.IoCProvider.RegisterSingleton<ISQLiteConnectionFactory>(new SQLiteConnectionFactory());
			Mvx.IoCProvider.RegisterType<SytaRio.Core.Data.IFavouriteDirectionDataService, SytaRio.Core.Data.FavouriteDirectionDataService>();
			Mvx.IoCProvider.RegisterType<SytaRio.Core.Data.ILatestViewedDataService, SytaRio.Core.Data.LatestViewedDataService>();
			Mvx.IoCProvider.LazyConstructAndRegisterSingleton<NearbyArrivalsService, NearbyArrivalsService>();

			// register our start navigation
			RegisterCustomAppStart<AppStart>();
		}
	}
}
