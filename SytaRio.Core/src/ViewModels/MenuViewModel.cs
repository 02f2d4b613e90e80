/*
 * Backs the side menu, where each entry pairs a localized label property with a command. Every
 * command except the diagnostic and tips-reset ones records a click through the tracking service
 * exposed by the base class before it acts. External links go through OpenUrl, which may append a
 * language parameter and then hands the address to the web navigator service. In-app pages go
 * through the private ShowViewModel overload, which logs the target type name and then defers to
 * the base navigation.
 */
using System.Threading.Tasks;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using SytaRio.Core.Entities;
using SytaRio.Core.Localization;

namespace SytaRio.Core.ViewModels
{
    public class MenuViewModel : BaseViewModel
    {
        /// <summary>
        /// Reads the environment flag on each access; ShowDiagnostic does not check it, so that
        /// command runs whatever this returns.
        /// </summary>
        public bool IsDiagnosticEnabled => SytaRio.Core.Common.Constants.Environments.IsQA;
        /// <summary>
        /// Fixed addresses for the external entries. All but the feedback one get a language
        /// parameter appended in OpenUrl, and LearnHowToRideUrl is opened in the in-app browser
        /// instead of the navigator.
        /// </summary>
        public const string FeedbackUrl = "https://transit-redirect.example/?id=24";
        public const string ServiceAlertsUrl = "https://transit-redirect.example/?id=5";
        public const string FareCardRetailersUrl = "https://transit-redirect.example/?id=21";
        public const string PoliceUrl = "https://transit-redirect.example/?id=4";
        public const string CustomerServiceUrl = "https://transit-redirect.example/?id=3";
        public const string LearnHowToRideUrl = "https://transit-redirect.example/?id=19";
        public const string BraneTixUrl = "https://transit-redirect.example/?id=23";
        public const string FareFaqsUrl = "https://transit-redirect.example/?id=27";
        public const string TermsAndConditionsUrl = "https://transit-redirect.example/?id=37";

        // Localized header strings
        public string MyAccountHeader => SytaRio.Core.Localization.AppStrings.MenuViewMyAccount;
        public string RiderResourcesHeader => SytaRio.Core.Localization.AppStrings.MenuViewRiderResourcesHeader;
        public string ContactUsHeader => SytaRio.Core.Localization.AppStrings.MenuViewContactUsHeader;
        public string MoreInformationHeader => SytaRio.Core.Localization.AppStrings.MenuViewMoreInformationHeader;

        // Localized item strings
        public string RouteSchedules => SytaRio.Core.Localization.AppStrings.MenuViewRouteSchedules;
        /// <summary>
        /// Each label is re-read from AppStrings on every access, and the same text is passed as
        /// the tracked menu item name, so tracked names follow the language in use at tap time.
        /// </summary>
        public string ServiceAlerts => SytaRio.Core.Localization.AppStrings.MenuViewServiceAlerts;
        public string FareCardRetailers => SytaRio.Core.Localization.AppStrings.MenuViewFareCardRetailers;
        public string LearnHowToRide => SytaRio.Core.Localization.AppStrings.MenuViewLearnHowToRide;
        public string BraneTix => SytaRio.Core.Localization.AppStrings.MenuViewBraneTix;
        public string Police => SytaRio.Core.Localization.AppStrings.MenuViewPolice;
        public string CustomerService => SytaRio.Core.Localization.AppStrings.MenuViewCustomerService;
        public string Feedback => SytaRio.Core.Localization.AppStrings.MenuViewFeedback;
        public string TermsAndConditions => SytaRio.Core.Localization.AppStrings.MenuViewTermsAndConditions;
        public string PrivacyPolicy => SytaRio.Core.Localization.AppStrings.MenuViewPrivacyPolicy;
        public string Settings => SytaRio.Core.Localization.AppStrings.MenuViewSettings;
        public string ResetTips => SytaRio.Core.Localization.AppStrings.MenuViewResetTips;
        public string AboutApp => SytaRio.Core.Localization.AppStrings.MenuViewAboutApp;

        // Account item strings
        public string Account => SytaRio.Core.Localization.AppStrings.MenuViewAccount;
        public string Payments => SytaRio.Core.Localization.AppStrings.MenuViewPayments;
        public string FareFaqs => SytaRio.Core.Localization.AppStrings.MenuViewFareFaqs;

        /// <summary>
        /// Resolved from the MvvmCross container when the instance is created, so
        /// IWebNavigatorService must be registered before any MenuViewModel is constructed.
        /// </summary>
        private readonly IWebNavigatorService _webService = Mvx.IoCProvider.Resolve<IWebNavigatorService>();

        public MvxAsyncCommand OpenFeedbackUrl { get; }
        public MvxAsyncCommand OpenServiceAlertsUrl { get; }
        public MvxAsyncCommand OpenTermsAndConditionsUrl { get; }
        public MvxAsyncCommand OpenPrivacyPolicyUrl { get; }
        public MvxAsyncCommand OpenFareCardRetailersUrl { get; }
        public MvxAsyncCommand OpenPoliceUrl { get; }
        public MvxAsyncCommand OpenCustomerServiceUrl { get; }
        public MvxAsyncCommand OpenBraneTixUrl { get; }
        public MvxAsyncCommand ShowSchedules { get; }
        public MvxAsyncCommand ShowSettings { get; }
        public MvxAsyncCommand ResetAndShowTips { get; }
        public MvxAsyncCommand ShowAbout { get; }
        public MvxAsyncCommand ShowHowToRide { get; }
        public MvxAsyncCommand ShowAccount { get; }
        public MvxAsyncCommand ShowPayments { get; }
        public MvxAsyncCommand ShowFareFaqs { get; }
        public MvxAsyncCommand ShowDiagnostic { get; }

        public MenuViewModel()
        {
            // Every command passes a null can-execute and allows concurrent executions. Each
            // command is therefore always enabled, and a second tap can start another open or
            // navigation while the first is still awaiting.
            OpenFeedbackUrl = new MvxAsyncCommand(OnOpenFeedbackUrl, null, true);
            OpenServiceAlertsUrl = new MvxAsyncCommand(OnOpenServiceAlertsUrl, null, true);
            OpenTermsAndConditionsUrl = new MvxAsyncCommand(OnOpenTermsAndConditionsUrl, null, true);
            OpenPrivacyPolicyUrl = new MvxAsyncCommand(OnOpenPrivacyPolicyUrl, null, true);
            OpenFareCardRetailersUrl = new MvxAsyncCommand(OnOpenFareCardRetailersUrl, null, true);
            OpenPoliceUrl = new MvxAsyncCommand(OnOpenPoliceUrl, null, true);
            OpenCustomerServiceUrl = new MvxAsyncCommand(OnOpenCustomerServiceUrl, null, true);
            OpenBraneTixUrl = new MvxAsyncCommand(OnOpenBraneTixUrl, null, true);
            ShowSchedules = new MvxAsyncCommand(OnShowSchedules, null, true);
            ShowSettings = new MvxAsyncCommand(OnShowSettings, null, true);
            ResetAndShowTips = new MvxAsyncCommand(OnResetAndShowTips, null, true);
            ShowAbout = new MvxAsyncCommand(OnShowAbout, null, true);
            ShowHowToRide = new MvxAsyncCommand(OnShowHowToRide, null, true);
            ShowAccount = new MvxAsyncCommand(OnShowAccount, null, true);
            ShowPayments = new MvxAsyncCommand(OnShowPayments, null, true);
            ShowFareFaqs = new MvxAsyncCommand(OnShowFareFaqs, null, true);
            // Goes straight to the base navigation, so unlike the other in-app entries this one
            // records no menu click.
            ShowDiagnostic = new MvxAsyncCommand(async () => await base.ShowViewModel<DiagnosticViewModel>(), null, true);
        }

        /// <summary>
        /// The value is whatever the caller actually used: the final address for links, or an "In
        /// app." marker for pages.
        /// </summary>
        private void TrackMenuItemClick(string menuItemName, string menuItemValue)
        {
            FirebaseService.TrackMenuItemClick(menuItemName, menuItemValue);
        }

        /// <summary>
        /// Applies the language parameter unless told not to, logs the click with the resulting
        /// address, then awaits the web navigator. Because logging comes first, the click is
        /// recorded even if navigation throws.
        /// </summary>
        private async Task OpenUrl(string menuItemName, string targetUrl, bool shouldApplyLocale = true)
        {
            var urlToOpen = shouldApplyLocale ? CultureManager.AppendLanguageParameterToUrl(targetUrl) : targetUrl;
            TrackMenuItemClick(menuItemName, urlToOpen);
            await _webService.Navigate(urlToOpen);
        }

        /// <summary>
        /// Logs "In app. " plus the type name, for example "In app. SettingsViewModel" for
        /// OnShowSettings. It then forwards the parameter, null when omitted, to the base
        /// ShowViewModel.
        /// </summary>
        private async Task ShowViewModel<T>(string menuItemName, object parameter = null) where T : MvxViewModel
        {
            TrackMenuItemClick(menuItemName, $"In app. {typeof(T).Name}");
            await base.ShowViewModel<T>(parameter);
        }

        /// <summary>
        /// The feedback address is opened exactly as declared, without the language parameter.
        /// </summary>
        private async Task OnOpenFeedbackUrl() => await OpenUrl(Feedback, FeedbackUrl, false);

        private async Task OnOpenServiceAlertsUrl() => await OpenUrl(ServiceAlerts, ServiceAlertsUrl);

        private async Task OnOpenTermsAndConditionsUrl() => await OpenUrl(TermsAndConditions, TermsAndConditionsUrl);

        /// <summary>
        /// The privacy address comes from the brand constants rather than this class, but still
        /// receives the language parameter.
        /// </summary>
        private async Task OnOpenPrivacyPolicyUrl() => await OpenUrl(PrivacyPolicy, SytaRio.Core.Common.Constants.AppBrand.PrivacyPolicyUrl);

        private async Task OnOpenFareCardRetailersUrl() => await OpenUrl(FareCardRetailers, FareCardRetailersUrl);

        private async Task OnOpenPoliceUrl() => await OpenUrl(Police, PoliceUrl);

        private async Task OnOpenCustomerServiceUrl() => await OpenUrl(CustomerService, CustomerServiceUrl);

        private async Task OnOpenBraneTixUrl() => await OpenUrl(BraneTix, BraneTixUrl);

        private async Task OnShowSchedules() => await ShowViewModel<SchedulesViewModel>(RouteSchedules);

        private async Task OnShowSettings() => await ShowViewModel<SettingsViewModel>(Settings);

        /// <summary>
        /// Clears and saves the persisted list of shown tips, empties the tips held for this
        /// session, then selects the home tab; no click is logged for this entry.
        /// </summary>
        private async Task OnResetAndShowTips()
        {
            // Assigns a fresh empty list rather than clearing in place, then Save persists it
            // through the base settings interface.
            SettingsService.Settings.ShownTips = new System.Collections.Generic.List<TipType>();
            ((IBaseSettingsService)SettingsService).Save();
            TipService.SessionTips.Clear();
            DataService.SelectedTabIndex = TabsViewModel.HomeViewIndex;
        }

        private async Task OnShowAbout() => await ShowViewModel<AboutViewModel>(AboutApp);

        /// <summary>
        /// Opens the how-to-ride address inside the app's web browser view with the localized label
        /// as page title, so the address gets no language parameter.
        /// </summary>
        private async Task OnShowHowToRide()
        {
            await ShowViewModel<WebBrowserViewModel>(LearnHowToRide, new WebBrowserViewModel.Parameter
            {
                Url = LearnHowToRideUrl,
                Title = LearnHowToRide
            });
        }

        private async Task OnShowAccount() => await ShowViewModel<AccountViewModel>(Account);

        /// <summary>
        /// Opens the payments page in the init web view with WithInitAuthentication set; the
        /// tracked value is "In app. InitWebViewModel".
        /// </summary>
        private async Task OnShowPayments()
        {
            await ShowViewModel<InitWebViewModel>(Payments, new InitBaseViewModel.Parameter
            {
                WithInitAuthentication = true,
                Url = SytaRio.Core.Common.Constants.Init.PaymentsUrl,
                Title = Payments
            });
        }

        /// <summary>
        /// Despite the Show prefix, fare FAQs open as an external link with the language parameter.
        /// </summary>
        private async Task OnShowFareFaqs() => await OpenUrl(FareFaqs, FareFaqsUrl);
    }
}
