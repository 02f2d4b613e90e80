/*
 * Backs the about screen: the constructor sets up the injected mail service with the app name and
 * feedback address, builds the version string, and wires commands that open the two web sites,
 * send feedback and copy the device's installation id. The mail service is kept in a field because
 * SendFeedbackCommand calls it later, so its ApplicationName and ReportEmails have to be set
 * before any feedback is sent.
 */
using MvvmCross.ViewModels;
using MvvmCross.Commands;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using SytaRio.Core.Localization;

namespace SytaRio.Core.ViewModels
{
    public class AboutViewModel : BaseViewModel
    {
        private readonly IMailService _mailService;

        public AboutViewModel(IPlatformService platformService, IWebNavigatorService navigatorService, IMailService mailService, IClipboardService clipboardService)
        {
            _mailService = mailService;
            _mailService.ApplicationName = "Downtown Shuttle";
            _mailService.ReportEmails = new[] {"feedback@transit-app.example"};

            // Joins app version and build number with a dot, so version "2.3" and build "41" give
            // "2.3.41".
            ApplicationVersion = platformService.AppVersion + "." + platformService.BuildNumber;
            OpenSytaRioSiteCommand = new MvxCommand(()=>
                navigatorService.Navigate("http://transit-app.example/", "SytaRio"));
            OpenBrandCompanySiteCommand = new MvxCommand(()=>
                navigatorService.Navigate("http://city-mobility.example/", "Municipal Mobility Office"));
            SendFeedbackCommand = new MvxCommand(OnSendFeedbackCommandExecute);
            // Copies the installation id the settings keep for this device.
            CopyInstallationInfo = new MvxAsyncCommand(() => clipboardService.CopyText(SettingsService.Settings.InstallationId));
        }

        public string Title => AppStrings.MenuViewAboutApp;

        public string ApplicationVersion { get; set; }

        public bool IsFenbedexBrand => Common.Constants.AppBrand.IsFenbedex;

        public MvxCommand OpenSytaRioSiteCommand { get; set; }

        public MvxCommand OpenBrandCompanySiteCommand { get; set; }

        public MvxCommand SendFeedbackCommand { get; set; }

        public MvxAsyncCommand CopyInstallationInfo { get; }

        /// <summary>
        /// Fixed name shown for the brand, the same title that is passed when its site is opened.
        /// </summary>
        public string BrandCompanyName
        {
            get { return "Municipal Mobility Office"; }
        }

        private void OnSendFeedbackCommandExecute()
        {
            _mailService.SendFeedback();
        }
    }
}
