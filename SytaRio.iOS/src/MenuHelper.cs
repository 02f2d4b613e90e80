using System.Threading.Tasks;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using MvvmCross;
using MvvmCross.Navigation;
using SytaRio.Core;
using SytaRio.Core.Common;
using SytaRio.Core.Localization;
using SytaRio.Core.ViewModels;

namespace SytaRio.iOS
{
    /// <summary>
    /// The pages and links of the home tab bar and the "more" page: screens open through
    /// navigation, web pages in the in-app browser, agency pages in the browser with the app
    /// language (the core menu's addresses), feedback by mail.
    /// </summary>
    public static class MenuHelper
    {
        private static IMvxNavigationService Navigation => Mvx.IoCProvider.Resolve<IMvxNavigationService>();

        private static Task OpenUrl(string url) => Mvx.IoCProvider.Resolve<IWebNavigatorService>().Navigate(CultureManager.AppendLanguageParameterToUrl(url));

        private static Task OpenWebView(string url, string title)
            => Navigation.Navigate<object>(typeof(WebBrowserViewModel), new WebBrowserViewModel.Parameter { Url = url, Title = title });

        /// <summary>
        /// Arrivals near the user, for no particular stop, as Home's own command opens them.
        /// </summary>
        public static Task OpenNearbyArrivalsPage()
        {
            Mvx.IoCProvider.Resolve<IAppStateService<AppState>>().AppState.SelectedStop = null;
            return Navigation.Navigate<NextTransportViewModel>();
        }

        public static Task OpenRecentStopsPage() => Navigation.Navigate<RecentStopsViewModel>();

        public static Task OpenRouteSchedulesPage() => Navigation.Navigate<SchedulesViewModel>();

        public static Task OpenLearnHowToRideWebView() => OpenWebView(MenuViewModel.LearnHowToRideUrl, "Learn How to Ride");

        public static Task OpenTransitPartnersWebView() => OpenWebView(Branding.BrandCompanyWebsite, "Transit Partners");

        public static Task OpenSettingsPage() => Navigation.Navigate<SettingsViewModel>();

        public static Task OpenTutorialPage() => Navigation.Navigate<TutorialViewModel>();

        public static Task OpenAboutPage() => Navigation.Navigate<AboutViewModel>();

        public static Task OpenServiceAlertsUrl() => OpenUrl(MenuViewModel.ServiceAlertsUrl);

        public static Task OpenMobileFareUrl() => OpenUrl(MenuViewModel.BraneTixUrl);

        public static Task OpenFareCardRetailersUrl() => OpenUrl(MenuViewModel.FareCardRetailersUrl);

        public static Task OpenPoliceUrl() => OpenUrl(MenuViewModel.PoliceUrl);

        public static Task OpenCustomerServiceUrl() => OpenUrl(MenuViewModel.CustomerServiceUrl);

        public static Task OpenPrivacyPolicyUrl() => OpenUrl(Constants.AppBrand.PrivacyPolicyUrl);

        public static void SendAppFeedback()
        {
            var mailService = Mvx.IoCProvider.Resolve<IMailService>();
            mailService.ApplicationName = Branding.ApplicationName;
            mailService.ReportEmails = new[] { Branding.FeedbackEmail };
            mailService.SendFeedback();
        }
    }
}
